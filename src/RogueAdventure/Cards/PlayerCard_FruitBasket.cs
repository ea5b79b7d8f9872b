/*
 * While active, spawns the experienceOrbDropper prefab where each enemy dies, through the static
 * EnemyHealth.OnEnemyDeath event. The handler is attached on activation and detached on disable.
 */
using RogueAdventure.Enemies;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_FruitBasket : PlayerCard
    {
        public GameObject experienceOrbDropper;

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.FruitBasket;
        }

        protected override void OnCardActivation()
        {
            base.OnCardActivation();

            EnemyHealth.OnEnemyDeath += HandleEnemyDeath;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            EnemyHealth.OnEnemyDeath -= HandleEnemyDeath;
        }

        /// <summary>
        /// obj is the death position carried by the event, and the prefab spawns there with no
        /// rotation.
        /// </summary>
        private void HandleEnemyDeath(Vector3 obj)
        {
            Instantiate(experienceOrbDropper, obj, Quaternion.identity);
        }
    }
}
