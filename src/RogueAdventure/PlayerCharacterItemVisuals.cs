/*
 * Shows item models on the player character for activated cards. Awake hides every slot and Start
 * shows those whose card is already activated. Later activations from either card event show the
 * matching slots. Slots are never hidden again after Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueAdventure.Cards;
using System;

namespace RogueAdventure
{
    [Serializable]
    public class PlayerCharacterItemVisuals : MonoBehaviour
    {
        [SerializeField]
        public List<VisualsData> playerVisuals;

        void Awake()
        {
            if (playerVisuals == null) return;
            for (int i = 0; i < playerVisuals.Count; i++)
            {
                playerVisuals[i].itemSlot.gameObject.SetActive(false);
            }
        }

        void Start()
        {
            for (int i = 0; i < playerVisuals.Count; i++)
            {
                if (CardMaster.Instance.GetCard(playerVisuals[i].type).IsActivated)
                {
                    if (playerVisuals[i].itemSlot.gameObject.activeSelf == false)
                    {
                        playerVisuals[i].itemSlot.gameObject.SetActive(true);
                    }
                }
            }
        }

        void OnEnable()
        {
            PlayerCard.OnCardActivated += HandleCardActivation;
            // The two events pass different arguments: PlayerCard's passes a type and Card's
            // passes a card, which HandleCardActivationOnPickUp turns into its type.
            Card.OnCardActivated += HandleCardActivationOnPickUp;
        }

        void OnDisable()
        {
            PlayerCard.OnCardActivated -= HandleCardActivation;
            Card.OnCardActivated -= HandleCardActivationOnPickUp;
        }

        void HandleCardActivationOnPickUp(Card card)
        {
            HandleCardActivation(card.GetCardType());
        }

        void HandleCardActivation(Card.CardType cardType)
        {
            if (playerVisuals == null) return;
            // Every entry with a matching type is shown, so one card can light up several slots.
            for (int i = 0; i < playerVisuals.Count; i++)
            {
                if (playerVisuals[i].type == cardType)
                { 
                    if (playerVisuals[i].itemSlot.gameObject.activeSelf == false)
                    {
                        playerVisuals[i].itemSlot.gameObject.SetActive(true);
                    }
                }
            }
        }

        [Serializable]
        public class VisualsData
        {
            [SerializeField]
            public Transform itemSlot;
            [SerializeField]
            public Card.CardType type;
        }
    }
}
