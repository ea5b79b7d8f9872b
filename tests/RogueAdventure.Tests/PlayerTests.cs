using NORTEZA.IO;
using RogueAdventure.Example;
using UnityEngine;
using Xunit;

namespace RogueAdventure.Tests
{
	// The player at home: character select, the inhaler, moving.
	public class PlayerTests
	{
		// Boots into home with the inhaler already taken (or not) and the player settled.
		public static GameObject AtHome(bool inhaler = true)
		{
			Game.Boot();
			if (inhaler)
			{
				Game.Master.Player.inhalerObtained = true;
				Game.Master.EnterHome();
			}
			Host.Seconds(1);
			return Game.Master.CurrentPlayer;
		}

		// A trigger box of the game's own script T where the player stands, removed after one hit.
		internal static void TriggerAtPlayer<T>() where T : Component
		{
			GameObject go = World.Make(typeof(T).Name, null, Game.Master.CurrentPlayer.transform.position);
			World.Box(go, Vector3.one, true);
			go.AddComponent<T>().Set("destroyOnEnter", true);
			Host.Frame();
		}

		static Vector3 Position
		{
			get { return Game.Master.CurrentPlayer.transform.position; }
		}

		// Interact in Billy's seat keeps Bob while Billy is locked; once unlocked it switches.
		[Fact]
		public void InteractInBillysSeatSwitchesOnlyOnceBillyIsUnlocked()
		{
			GameObject player = AtHome(false);
			var seats = Object.FindObjectOfType<ChangeCharacterSystem>();
			Assert.Equal("COMLETE GAME ONCE TO UNLOCK CHARACTER", seats.panelBill.textBottomInfo.text);
			Game.Move(1, 0, 25);
			Host.Seconds(0.5f);
			Assert.InRange(Position.x, 5f, 7f);

			Game.Press("Interact");
			Assert.Equal(GameMaster.PlayerCharacters.Bob, Game.Master.CurrentPlayerCharacter);
			Assert.Equal(4, Game.Master.CurrentSessionAttributes.PowerCapacity);

			Game.Master.UnlockCharacter(GameMaster.PlayerCharacters.Billy, true);
			Game.Press("Interact");
			Assert.Equal(GameMaster.PlayerCharacters.Billy, Game.Master.CurrentPlayerCharacter);
			Assert.Equal(6, Game.Master.CurrentSessionAttributes.PowerCapacity);
			Assert.Equal(4, Game.Master.CurrentSessionAttributes.CurrentHealth);
			Host.Frame();
			Transform holder = player.GetComponent<PlayerCharacter>().CharacterHolder;
			Assert.Equal(1, holder.childCount);
			Assert.Equal("Billy", holder.GetChild(0).name.Replace("(Clone)", ""));
			Assert.Null(GameObject.Find("FigureBilly"));
			Assert.NotNull(GameObject.Find("FigureBob"));
			Assert.Empty(Host.Exceptions);
		}

		// Walking into the inhaler shows the weapon and opens the way out; the next visit
		// finds it taken.
		[Fact]
		public void TheInhalerShowsTheWeaponAndIsRememberedOnTheNextVisit()
		{
			GameObject player = AtHome(false);
			Transform weapon = player.GetComponent<PlayerCharacter>().CharacterHolder.GetChild(0).GetComponent<PlayerCharacterWeapon>().weaponHolder;
			Assert.False(weapon.gameObject.activeSelf);
			Game.Press("AttackUp");
			Assert.Empty(Object.FindObjectsOfType<PlayerProjectile>());

			Game.Move(0, 1, 30);
			Assert.True(Game.Master.Player.inhalerObtained);
			Assert.True(weapon.gameObject.activeSelf);
			Host.Seconds(0.5f);
			Game.Press("AttackUp");
			Assert.Single(Object.FindObjectsOfType<PlayerProjectile>());

			Game.Master.EnterHome();
			Host.Seconds(1);
			Assert.True(FileHelper.LoadData<PlayerData>("_playerdata").inhalerObtained);
			Assert.Null(GameObject.Find("InhalerPickup"));
			Assert.NotNull(GameObject.Find("EffectDoor"));
			Assert.True(GameObject.Find("ExitToYard").GetComponent<Collider>().enabled);
			weapon = Game.Master.CurrentPlayer.GetComponent<PlayerCharacter>().CharacterHolder.GetChild(0).GetComponent<PlayerCharacterWeapon>().weaponHolder;
			Assert.True(weapon.gameObject.activeSelf);
		}

		// The move axes move the player (stick right is +x, up is +z).
		[Fact]
		public void HoldingTheMoveAxesMovesThePlayer()
		{
			AtHome();
			Game.Move(1, 0, 15);
			Assert.True(Position.x > 1.5f);
			Assert.Equal(0f, Position.z, 1);

			Host.Seconds(1);
			Vector3 before = Position;
			Game.Move(0, 1, 15);
			Assert.True(Position.z - before.z > 1.5f);
			Assert.Equal(before.x, Position.x, 1);
		}

		// A lock holds the player for its time; a SlowDownTrigger halves the speed (down to
		// the floor of 4.5) for 5 s; Disoriented reverses the axes for its 5 s.
		[Fact]
		public void LocksSlowsAndDisorientationChangeTheMoveAndWearOff()
		{
			GameObject player = AtHome();
			player.GetComponent<PlayerMovement>().LockMovement(0.5f);
			Game.Move(1, 0, 12);
			Assert.Equal(0f, Position.x, 3);
			Game.Move(1, 0, 6);
			Assert.True(Position.x > 0.1f);

			Host.Seconds(1);
			TriggerAtPlayer<SlowDownTrigger>();
			Assert.Equal(4.5f, Game.Master.CurrentSessionAttributes.MovementSpeed);
			Host.Seconds(5.5f);
			Assert.Equal(6f, Game.Master.CurrentSessionAttributes.MovementSpeed);

			TriggerAtPlayer<DisorientPlayerTrigger>();
			Assert.Contains(Object.FindObjectsOfType<UIWorldSpaceIndicator>(), i => i.textIndicator.text == "DISORIENTED!");
			float x = Position.x;
			Game.Move(1, 0, 15);
			Assert.True(Position.x < x - 1.5f);
			Host.Seconds(5.5f);
			x = Position.x;
			Game.Move(1, 0, 15);
			Assert.True(Position.x > x + 1.5f);
			Assert.Empty(Host.Exceptions);
		}
	}
}
