/*
 * Makes an enemy blink when it is damaged: while enabled it subscribes to the OnDamage event of
 * the IDamageable on the same object, and each hit starts a coroutine that swaps the renderer's
 * shared material on and off. A flag keeps a second hit from starting an overlapping flash.
 */
using System.Collections;
using UnityEngine;

namespace RogueAdventure.Enemies
{
    public class EnemyFlashOnHit : MonoBehaviour {

        public int timesToFlash;
        public float timeBetweenFlashes;
        public Renderer rendererToFlash;
        public Material materialToFlash;
        
        bool m_IsFlashing;
        
        void OnEnable()
        {
            GetComponent<IDamageable>().OnDamage += HandleTakeDamage;
        }
    
        void OnDisable()
        {
            GetComponent<IDamageable>().OnDamage -= HandleTakeDamage;
        }
        
        void HandleTakeDamage()
        {
            if (!m_IsFlashing)
            {
                StartCoroutine(FlashOnHit());            
            }
        }    

        IEnumerator FlashOnHit()
        {
            m_IsFlashing = true;
            // The material in place before the flash is saved so it can be restored after each
            // blink and at the end; with timesToFlash 3 and timeBetweenFlashes 0.1 the effect
            // lasts 0.6 seconds.
            Material defaultMaterial = rendererToFlash.sharedMaterial;

            for (int i = 0; i < timesToFlash; i++)
            {
                rendererToFlash.sharedMaterial = materialToFlash;
                yield return new WaitForSeconds(timeBetweenFlashes);
                rendererToFlash.sharedMaterial = defaultMaterial;
                yield return new WaitForSeconds(timeBetweenFlashes);
            }
            
            rendererToFlash.sharedMaterial = defaultMaterial;
            m_IsFlashing = false;
        }
    }
}
