using RogueAdventure.Cards;
using RogueAdventure.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RogueAdventure.Tests
{
	// The HUD follows the player.
	public class HudTests
	{
		// The power row: o for a charge left, x for one used.
		static string Row(UIHUDPowerCapcity power)
		{
			string row = "";
			for (int i = 0; i < power.powerHolder.childCount; i++)
			{
				row += power.powerHolder.GetChild(i).GetComponent<Image>().color == power.powerColorAvailable ? "o" : "x";
			}
			return row;
		}

		// The power row shows the charges left, also right after the capacity grows; a reload
		// swaps it for the slider and shows the radial draining, and both go back when it ends.
		[Fact]
		public void ThePowerRowAndTheReloadWidgetsFollowTheCharges()
		{
			PlayerTests.AtHome();
			var power = Object.FindObjectOfType<UIHUDPowerCapcity>();
			var radial = Object.FindObjectOfType<UIPlayerReloadingSlider>();
			Assert.Equal("oooo", Row(power));
			Game.Press("AttackDown");
			Assert.Equal("ooox", Row(power));
			CardMaster.Instance.GetCard(Card.CardType.ValueSizeCanister).ActivateCard();
			Assert.Equal("3/8", UIHUDCanvas.Instance.currentRechargeText.text);
			Host.Frame();
			Assert.Equal("oooxxxxx", Row(power));

			Game.Press("Reload");
			Assert.False(power.powerHolder.gameObject.activeSelf);
			Assert.True(power.sliderReload.gameObject.activeSelf);
			Assert.True(radial.imageReload.gameObject.activeSelf);
			Host.Seconds(0.5f);
			Assert.InRange(radial.imageReload.fillAmount, 0.4f, 0.6f);
			Host.Seconds(0.6f);
			Assert.True(power.powerHolder.gameObject.activeSelf);
			Assert.False(power.sliderReload.gameObject.activeSelf);
			Assert.False(radial.imageReload.gameObject.activeSelf);
			Assert.Equal("oooooooo", Row(power));
		}

		// A new character's window pauses the game until Continue.
		[Fact]
		public void TheCharacterUnlockWindowPausesTimeUntilContinue()
		{
			PlayerTests.AtHome();
			UIHUDCanvas hud = UIHUDCanvas.Instance;
			Game.Master.UnlockCharacter(GameMaster.PlayerCharacters.Spoopy);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("New character unlocked!", hud.textUnlockTitle.text);
			Assert.Equal("Spoopy", hud.textUnlockItemName.text);
			Assert.Same(hud.iconSpoopy, hud.imageUnlockItemIcon.sprite);
			Host.Seconds(1);
			Assert.Equal(hud.itemUnlockVisiblePosition, hud.rtItemUnlockWindow.anchoredPosition);
			Vector3 position = Game.Master.CurrentPlayer.transform.position;
			Game.Move(1, 0, 15);
			Assert.Equal(position, Game.Master.CurrentPlayer.transform.position);

			hud.buttonUnlockContinue.onClick.Invoke();
			Assert.Equal(1f, Time.timeScale);
			Host.Seconds(1);
			Assert.Equal(hud.itemUnlockHiddenPosition, hud.rtItemUnlockWindow.anchoredPosition);
			Assert.False(hud.blackBackground.gameObject.activeSelf);
		}
	}
}
