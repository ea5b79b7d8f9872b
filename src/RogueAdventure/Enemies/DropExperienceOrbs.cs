/*
 * Spawns a random number of copies of an orb prefab at this object's position as soon as it
 * starts, one every 0.1 seconds, then destroys this object.
 */
using System.Collections;
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class DropExperienceOrbs : MonoBehaviour
    {
        public GameObject experienceOrb;
        public int minOrbs;
        public int maxOrbs;

        void Start()
        {
            StartCoroutine(DropOrbs());
        }

        IEnumerator DropOrbs()
        {
            // Random.Range on ints excludes its upper bound, so the +1 makes maxOrbs reachable:
            // with minOrbs 2 and maxOrbs 4 the count is 2, 3 or 4.
            var randomOrbs = Random.Range(minOrbs, maxOrbs + 1);
            for (int i = 0; i < randomOrbs; ++i)
            {
                Instantiate(experienceOrb, transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.1f);
            }
            Destroy(gameObject);
        }
    }
}
