using Rewired;
using RogueAdventure.Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace RogueAdventure.Tests
{
	public class TouchTests
	{
		static Rewired.Player Input
		{
			get { return ReInput.players.GetPlayer(0); }
		}

		static void Drag(BobMobileJoystick joystick, float x, float y)
		{
			var pointer = new PointerEventData(EventSystem.current);
			pointer.position = World.JoystickRest + new Vector3(x, y, 0);
			joystick.OnDrag(pointer);
			Host.Frame();
		}

		// The knob dragged 50 right and 100 up with range 100 gives 0.5 and 1 on the move
		// axes and the player walks that way; past the range it stays at 1; let go, it gives 0.
		[Fact]
		public void DraggingTheJoystickMovesThePlayer()
		{
			Game.Boot();
			Host.Seconds(1);
			var joystick = GameObject.Find("Joystick").GetComponent<BobMobileJoystick>();
			Vector3 start = Game.Master.CurrentPlayer.transform.position;

			Drag(joystick, 50, 100);
			Assert.Equal(0.5f, Input.GetAxisRaw("MoveHorizontal"));
			Assert.Equal(1f, Input.GetAxisRaw("MoveVertical"));
			Host.Seconds(1);
			Vector3 moved = Game.Master.CurrentPlayer.transform.position - start;
			Assert.True(moved.z > 2f);
			Assert.Equal(0.5f, moved.x / moved.z, 1);

			Drag(joystick, -300, 0);
			Assert.Equal(-1f, Input.GetAxisRaw("MoveHorizontal"));
			Assert.Equal(0f, Input.GetAxisRaw("MoveVertical"));

			joystick.OnPointerUp(new PointerEventData(EventSystem.current));
			Host.Frame();
			Assert.Equal(World.JoystickRest, joystick.transform.position);
			Assert.Equal(0f, Input.GetAxisRaw("MoveHorizontal"));
		}

		// The Interact touch button, shown at a seat, presses and releases Interact: an unlocked
		// character is taken.
		[Fact]
		public void TheInteractButtonPressesAndReleasesInteract()
		{
			Game.Boot();
			Game.Master.UnlockCharacter(GameMaster.PlayerCharacters.Billy, true);
			Host.Seconds(1);
			GameObject button = Game.Master.touchButtonInteract;
			Assert.False(button.activeInHierarchy);
			Game.Move(1, 0, 35);
			Assert.True(button.activeInHierarchy);

			button.GetComponent<BobMobileButton>().SetDownState();
			Host.Frame();
			Assert.True(Input.GetButton("Interact"));
			Assert.Equal(GameMaster.PlayerCharacters.Billy, Game.Master.CurrentPlayerCharacter);
			button.GetComponent<BobMobileButton>().SetUpState();
			Host.Frame();
			Assert.False(Input.GetButton("Interact"));
		}
	}
}
