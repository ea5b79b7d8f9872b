/*
 * Grants one random buff on initialisation: one health, one extra power capacity, or a vaccine or
 * item pickup spawned at the player. Each of the four Buffs values has an equal chance.
 */
using NORTEZA;
using NORTEZA.Helpers;
using UnityEngine;

namespace RogueAdventure.Cards
{
    public class PlayerCard_Present : PlayerCard
    {
        public GameObject vaccineDrop;
        public GameObject itemDrop;

        /// <summary>
        /// The roll draws from every member, so a new member becomes a possible roll that does
        /// nothing until the switch gets a case for it.
        /// </summary>
        private enum Buffs
        {
            Health,
            Capacity,
            Vaccine,
            ItemDrop
        }

        protected override Card.CardType DoGetCardType()
        {
            return Card.CardType.Present;
        }

        protected override void OnCardInitialization()
        {
            base.OnCardInitialization();

            System.Array values = System.Enum.GetValues(typeof(Buffs));
            // A fresh System.Random is made on every call, separate from the state of
            // UnityEngine.Random.
            System.Random random = new System.Random();
            // Next with the member count (4) returns 0 to 3, which indexes the enum values in the
            // order they are declared.
            Buffs randomBuff = (Buffs)values.GetValue(random.Next(values.Length));

            switch (randomBuff)
            {
                case Buffs.Health:
                    GetComponent<PlayerHealth>().AddHealth(1);
                    break;
                case Buffs.Capacity:
                    Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity++;
                    break;
                case Buffs.Vaccine:
                    Instantiate(vaccineDrop, transform.position, Quaternion.identity);
                    break;
                case Buffs.ItemDrop:
                    Instantiate(itemDrop, transform.position, Quaternion.identity);
                    break;
            }
        }
    }
}
