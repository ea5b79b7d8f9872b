/*
 * "home_inside" (the seats, the inhaler and the way out) and "home_yard" (the way back in). In the
 * original the inhaler's pickup animation opens the way out; PickupAnimation plays that part.
 */
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.UI;

namespace RogueAdventure.Example
{
	public static partial class World
	{
		static void RegisterHome()
		{
			Host.RegisterScene("home_inside", () =>
			{
				Floor();
				Make("PlayerSpawn");
				GameObject exit = Make("ExitToYard", null, new Vector3(-10, 1, 0));
				exit.AddComponent<LoadStartLevelScript>();
				// The way out's box starts disabled; PickupAnimation enables it through
				// enterStartSceneTrigger.
				Box(exit, new Vector3(2, 2, 20), true).enabled = false;

				GameObject pickup = Make("InhalerPickup", null, new Vector3(0, 1, 6));
				Box(pickup, Vector3.one, true);
				var inhaler = pickup.AddComponent<InhalerTrigger>();
				// The effect door starts hidden at the way out's position.
				inhaler.effectDoor = Inactive(Make("EffectDoor", null, exit.transform.position));
				inhaler.enterStartSceneTrigger = exit.GetComponent<Collider>();
				inhaler.pickableObject = pickup;
				// PickupAnimation shares the pickup's trigger box with InhalerTrigger.
				pickup.AddComponent<PickupAnimation>().inhaler = inhaler;

				var seats = Add<ChangeCharacterSystem>("CharacterSelect");
				seats.panelBob = Panel("PanelBob", seats.transform);
				seats.panelBill = Panel("PanelBill", seats.transform);
				seats.panelSpoopy = Panel("PanelSpoopy", seats.transform);
				seats.panelCatly = Panel("PanelCatly", seats.transform);
				// Three seats along x 6 at z -6, 0 and 6.
				Seat(seats, GameMaster.PlayerCharacters.Bob, new Vector3(6, 1, -6));
				Seat(seats, GameMaster.PlayerCharacters.Billy, new Vector3(6, 1, 0));
				Seat(seats, GameMaster.PlayerCharacters.Spoopy, new Vector3(6, 1, 6));
				var figures = Add<HomeCharacterVisibility>("SeatFigures");
				figures.Bob = Make("FigureBob", figures.transform);
				figures.Billy = Make("FigureBilly", figures.transform);
				figures.Spoopy = Make("FigureSpoopy", figures.transform);
			});

			Host.RegisterScene("home_yard", () =>
			{
				Floor();
				Make("PlayerSpawn");
				GameObject home = Make("DoorHome", null, new Vector3(10, 1, 0));
				home.AddComponent<LoadHomeScript>();
				Box(home, new Vector3(2, 2, 20), true);
				BuildYard();
				DecorateYard();
			});
		}

		static UIInteractionPanel Panel(string name, Transform parent)
		{
			var panel = Ui<UIInteractionPanel>(name, parent);
			panel.gameObject.AddComponent<Animator>();
			panel.textTitle = Ui<Text>("Title", panel.transform);
			panel.textBottomInfo = Ui<Text>("Info", panel.transform);
			panel.imageIcon = Ui<Image>("Icon", panel.transform);
			return panel;
		}

		static void Seat(ChangeCharacterSystem seats, GameMaster.PlayerCharacters character, Vector3 position)
		{
			// The seat's name is "Seat" plus the enum value's name, for example SeatBob.
			GameObject seat = Make("Seat" + character, null, position);
			Box(seat, new Vector3(2, 2, 2), true);
			var trigger = seat.AddComponent<HomeChangeCharacterTrigger>();
			trigger.changeCharacterSystem = seats;
			trigger.characterToChange = character;
		}
	}

	// The inhaler's pickup animation: once the player has taken it, the effect door shows, the way
	// out opens and the pickup goes.
	public class PickupAnimation : MonoBehaviour
	{
		public InhalerTrigger inhaler;

		void OnTriggerEnter(Collider col)
		{
			if (col.tag == "Player")
			{
				inhaler.effectDoor.SetActive(true);
				// Enabling this collider opens the way out to the yard.
				inhaler.enterStartSceneTrigger.enabled = true;
				// Hiding the pickup also stops its trigger from firing again.
				inhaler.pickableObject.SetActive(false);
			}
		}
	}
}
