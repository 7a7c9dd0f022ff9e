/*
 * Drives the menu panels through Host actions and reads their components and the saved values to
 * check the role strip, unlocking, the shop box, the gift timer and the test buttons. Each test
 * starts from cleared saved data and a fresh boot. Most reach the End screen with Start then End
 * before clicking Role or Gift. Saver keeps coins, owned roles, the selected role and the gift
 * timer, and the assertions compare it with GameModel and the visible texts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The role strip, unlock, shop, gift and test buttons, and the rules they rest on.
public class MenuTests {
	/// <summary>
	/// Each call looks the panel up again under the object tagged UI rather than keeping a
	/// reference.
	/// </summary>
	static Transform Ui(string name) {
		return GameObject.FindGameObjectWithTag("UI").transform.FindChild(name);
	}

	static UIRole Role() { return Ui("Role").GetComponent<UIRole>(); }
	static UIGift Gift() { return Ui("End").FindChild("Gift").GetComponent<UIGift>(); }
	static GameModel Model() { return MVC.GetModel<GameModel>(); }

	/// <summary>
	/// Host.Do returns an empty string when an action succeeds and a message otherwise, as the
	/// second Gift click in the gift test shows. Asserting empty stops the test at the first action
	/// that could not be done.
	/// </summary>
	static void Run(params string[] actions) {
		foreach (string a in actions) Assert.Equal("", Host.Do(a));
	}

	// The strip's sprites left to right; the scaled-up button is marked with *.
	static string Strip() {
		// Buttons are ordered by local x rather than child order, and only the centre one is
		// scaled past 1.2.
		return string.Join(" ", Role().transContent.Cast<Transform>().OrderBy(t => t.localPosition.x)
			.Select(t => t.GetComponent<Image>().sprite.name + (t.localScale.x > 1.2f ? "*" : "")));
	}

	/// <summary>
	/// The run is expected to end within six seconds of steering left for six frames. The assertion
	/// stops tests that need the End screen from going on without it.
	/// </summary>
	static void Crash() {
		Run("click Start", "key Left 6", "wait 6");
		Assert.Equal(GameState.End, Game.Instance.state);
	}

	[Fact]
	public void RoleStripOpensOnTheSavedRoleMovesOneRolePerDragAndCloses() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		// Roles 2, 6 and 8 are owned and 8 is selected; role 1, Taxi, shows as owned without being
		// set here.
		Saver.SetRoleOwn(2, "Police");
		Saver.SetRoleOwn(6, "Van");
		Saver.SetRoleOwn(8, "Ambulance");
		Saver.SetRole(8);
		Run("click Start", "click End");
		// The coins are set after the End screen is up, and the strip still shows 7, so the panel
		// reads the saved coins when it opens.
		Saver.SetCoin(7);
		Run("click Role", "wait 0.5");
		UIRole role = Role();

		Assert.Equal(11, role.transContent.childCount);
		// Eleven buttons: the selected role 8 in the centre, roles 1, 2, 3 ... to its right
		// wrapping past 8, roles 7, 6, 5 ... to its left. Unowned roles show the Lock sprite.
		Assert.Equal("Lock Lock Lock Van Lock Ambulance* Taxi Police Lock Lock Lock", Strip());
		Assert.Equal("Ambulance", role.texName.text);
		Assert.Equal("7", role.texCoin.text);
		Assert.True(role.btnPlay.activeSelf);
		Assert.False(role.btnBuy.activeSelf);

		// A 50-pixel drag is too short to move the strip.
		Run("drag 50");
		Assert.Equal(8, role.CurRoleIndex);
		// A drag of -70 moves one role right, to Taxi, and saves it because it is owned.
		Run("drag -70");
		Assert.Equal("Lock Lock Van Lock Ambulance Taxi* Police Lock Lock Lock Van", Strip());
		Assert.Equal("Taxi", role.texName.text);
		Assert.Equal(1, Saver.GetRole());
		// Dragging back twice goes 1, 8, 7. Role 7 is shown by name but locked, so the saved role
		// stays 8 and Buy replaces Play.
		Run("drag 70", "drag 70");
		Assert.Equal("Police Lock Lock Lock Van Lock* Ambulance Taxi Police Lock Lock", Strip());
		Assert.Equal("Racer", role.texName.text);
		Assert.Equal(8, Saver.GetRole());
		Assert.True(role.btnBuy.activeSelf);
		Assert.False(role.btnPlay.activeSelf);

		Run("click RoleBack");
		// Halfway through the closing fade the mask alpha lies between the bounds.
		Assert.InRange(role.mask.color.a, 0.01f, 0.59f);
		Run("wait 0.5");
		Assert.False(role.gameObject.activeSelf);
		Assert.Equal(0, role.transContent.childCount);
		// The strip was emptied on close and is rebuilt on reopening, centred on the saved role 8
		// rather than the locked role 7 shown last.
		Run("click Role");
		Assert.True(role.gameObject.activeSelf);
		Assert.Equal(11, role.transContent.childCount);
		Assert.Equal(8, role.CurRoleIndex);
	}

	[Fact]
	public void UnlockSpendsTenCoinsOwnsAndSelectsTheCentreRole() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		// The gift supplies the coins. One drag of -70 from the saved role 1 centres Police, role
		// 2, which is not owned.
		Run("click Start", "click End", "click Gift", "click Role", "drag -70");
		int coins = Model().Coin;
		UIRole role = Role();
		Assert.True(role.btnBuy.activeSelf);

		Run("click Unlock");
		// Ten coins come off the model and the saved value, and both the role panel and the End
		// panel show the new total.
		Assert.Equal(coins - 10, Model().Coin);
		Assert.Equal(coins - 10, Saver.GetCoin());
		Assert.Equal((coins - 10).ToString(), role.texCoin.text);
		Assert.Equal((coins - 10).ToString(), Ui("End").GetComponent<UIEnd>().texCoin.text);
		Assert.True(Saver.GetRoleOwn(2, "Police"));
		Assert.Equal(2, Saver.GetRole());
		Assert.False(role.btnBuy.activeSelf);
		Assert.True(role.btnPlay.activeSelf);
		UIUnlock unlock = Ui("Unlock").GetComponent<UIUnlock>();
		Assert.True(unlock.gameObject.activeSelf);

		Image newRole = unlock.transBtnNewRole.GetComponent<Image>();
		// The new role's sprite is still empty 1.5 s after UnlockGet and is set by 2.1 s.
		Run("click UnlockGet", "wait 1.5");
		Assert.Null(newRole.sprite);
		Run("wait 0.6");
		Assert.Equal("Police", newRole.sprite.name);
		Run("click UnlockPlay");
		Assert.False(unlock.gameObject.activeSelf);
	}

	[Fact]
	public void UnlockWithNineCoinsOnlyPulsesTheCoinIcon() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Model().Coin = 9;
		Run("click Start", "click End", "click Role", "drag -70", "click Unlock");
		UIRole role = Role();

		// With fewer than ten coins the coin icon is scaled up and nothing else changes: coins,
		// ownership and the selected role stay, and no Unlock panel opens.
		Assert.True(role.transCoin.localScale.x > 1.01f);
		Assert.Equal(9, Model().Coin);
		Assert.Equal(9, Saver.GetCoin());
		Assert.Equal("9", role.texCoin.text);
		Assert.False(Saver.GetRoleOwn(2, "Police"));
		Assert.Equal(1, Saver.GetRole());
		Assert.True(role.btnBuy.activeSelf);
		Assert.False(Ui("Unlock").gameObject.activeSelf);
	}

	[Fact]
	public void ShopBoxItemsScaleInOneAfterAnotherAndShrinkOnBack() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Transform shop = Ui("Shop");
		Transform box = shop.GetComponent<UIShop>().box;
		System.Func<string> scales = () => string.Join(" ", box.Cast<Transform>().Select(t => t.localScale.x.ToString("0.0")));

		Run("click Shop", "wait 0.15");
		Assert.True(shop.gameObject.activeSelf);
		// After 0.15 s only the first two of the four box items have begun to grow, so they scale
		// in one after another.
		string started = string.Join(" ", box.Cast<Transform>().Select(t => t.localScale.x > 0.01f ? "+" : "0"));
		Assert.Equal("+ + 0 0", started);
		Run("wait 1");
		Assert.Equal("1.0 1.0 1.0 1.0", scales());

		// Going back shrinks every item to zero and hides the panel, and reopening grows them all
		// again.
		Run("click ShopBack", "wait 1");
		Assert.False(shop.gameObject.activeSelf);
		Assert.Equal("0.0 0.0 0.0 0.0", scales());
		Run("click Shop", "wait 1");
		Assert.Equal("1.0 1.0 1.0 1.0", scales());
	}

	[Fact]
	public void GiftGivesCoinsOnceThenCountsDownToTheNextGift() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Crash();
		Assert.True(Gift().imgBtnGift.gameObject.activeInHierarchy);
		Assert.False(Gift().texGift.gameObject.activeSelf);

		Run("click Gift");
		int coins = Model().Coin;
		// A fresh save may take the gift at once, and it pays between 100 and 149 coins.
		Assert.InRange(coins, 100, 149);
		Assert.Equal(coins, Saver.GetCoin());
		Assert.Equal(coins.ToString(), Ui("End").GetComponent<UIEnd>().texCoin.text);
		Assert.Equal("+" + coins, Gift().texGift.text);
		// The gift button is gone after use, and sending EB_Gift directly pays nothing more
		// either.
		Assert.Equal("no Gift button on the screen\n", Host.Do("click Gift"));
		MVC.SendEvent("EB_Gift");
		Assert.Equal(coins, Model().Coin);
		Assert.Equal(coins, Saver.GetCoin());

		Run("click Restart", "click Start", "key Left 6");
		UIGift gift = Gift();
		// The wait is cut to one minute. It is set before the run ends so the End screen counts
		// down from it, and the seconds since the gift was taken are already gone.
		gift.GiftNeedMin = 1;
		Run("wait 6");
		Assert.Equal(GameState.End, Game.Instance.state);
		int left = gift.RemainSec;
		Assert.InRange(left, 40, 59);
		Assert.Equal(left + "s", gift.texGift.text);
		Assert.False(gift.imgBtnGift.gameObject.activeSelf);
		Run("wait 10");
		Assert.Equal(left - 10, gift.RemainSec);
		Assert.Equal((left - 10) + "s", gift.texGift.text);
		// RemainSec drops one per second of host time; the button stays hidden at 1 s and comes
		// back when the count reaches zero.
		Run("wait " + (left - 11));
		Assert.Equal(1, gift.RemainSec);
		Assert.False(gift.imgBtnGift.gameObject.activeSelf);
		Run("wait 1");
		Assert.True(gift.imgBtnGift.gameObject.activeSelf);
	}

	[Fact]
	public void TestButtonsAddScoreCoinAndABlockThatReturnsAfterOneSecond() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		UIRun run = Ui("Run").GetComponent<UIRun>();
		Run("click AddScore", "click AddCoin");
		Assert.Equal(1, Model().Score);
		Assert.Equal("1", run.texScore.text);
		Assert.Equal(1, Model().Coin);
		Assert.Equal("1", run.texCoin.text);
		Assert.Equal(1f, run.transCoin.localScale.x);

		run.m_isGetCoinScaleUp = true;
		Run("click AddCoin");
		Assert.Equal("2", run.texCoin.text);
		Assert.True(run.transCoin.localScale.x > 1.01f);

		Transform items = GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>().m_itemMgr;
		Run("click AddBlock");
		Transform block = Assert.Single(items.Cast<Transform>());
		Assert.Matches("^Block[0-4]$", block.gameObject.name);
		Run("wait 0.9");
		Assert.Same(items, block.parent);
		Assert.True(block.gameObject.activeSelf);
		Run("wait 0.2");
		Assert.False(block.gameObject.activeSelf);
		Assert.Same(Game.Instance.ObjectPool.transform, block.parent);
	}

	[Fact]
	public void CurRoleIndexWrapsRoundBothWays() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		Run("click Start", "click End", "click Role");
		UIRole role = Role();
		role.CurRoleIndex = 0;
		// Role indexes run 1 to 8: setting 0 gives 8, and 9 gives 1.
		Assert.Equal(8, role.CurRoleIndex);
		role.CurRoleIndex = 9;
		Assert.Equal(1, role.CurRoleIndex);
	}

	[Fact]
	public void HaveEnoughCoinSpendsTenCoinsOnEachRead() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		GameModel m = Model();
		m.Coin = 25;
		Assert.True(m.HaveEnoughCoin);
		Assert.Equal(15, m.Coin);
		Assert.Equal(15, Saver.GetCoin());
		Assert.True(m.HaveEnoughCoin);
		Assert.Equal(5, m.Coin);
		Assert.False(m.HaveEnoughCoin);
		Assert.Equal(5, m.Coin);
		Assert.Equal(5, Saver.GetCoin());
	}

	[Fact]
	public void GiftCountdownTextAndAvailabilityFromTheSavedTimer() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		UIGift gift = Gift();
		gift.RemainSec = 125;
		// Sixty seconds or more are shown as minutes and seconds: 125 gives 2min 5s and 60 gives
		// 1min 0s.
		Assert.Equal("2min 5s", gift.texGift.text);
		gift.RemainSec = 60;
		Assert.Equal("1min 0s", gift.texGift.text);
		gift.RemainSec = 59;
		Assert.Equal("59s", gift.texGift.text);

		Saver.SetTimer();
		Assert.False(gift.IsGiftAvailable);
		// Right after the timer is saved, the remaining time is the full wait, with two seconds of
		// slack for the clock.
		Assert.InRange(gift.RemainSec, gift.GiftNeedMin * 60 - 2, gift.GiftNeedMin * 60);
		PlayerPrefs.DeleteAll();
		// With no saved timer the gift is available.
		Assert.True(gift.IsGiftAvailable);

		// Saved on the last day of last month at this time of day: days, not weeks, have passed.
		gift.IsGiftAvailable = false;
		Saver.SetTimer();
		// On the 15th, AddDays(-15) lands on the last day of the previous month, so Timer_D is set
		// to that day's number.
		PlayerPrefs.SetInt("Timer_D", System.DateTime.Now.AddDays(-System.DateTime.Now.Day).Day);
		Assert.True(gift.IsGiftAvailable);
	}

	[Fact]
	public void RandomUnlockPicksOnlyRolesNotYetOwned() {
		PlayerPrefs.DeleteAll();
		Host.Boot();
		// Eighty coins pay for the seven roles not owned at the start, leaving ten.
		Model().Coin = 80;
		Run("click Start", "click End", "click Role", "drag -70");
		Role().isRandom = true;
		// OnClickUnlock is called directly on the UI's Notification component instead of through a
		// Host click.
		Notification buttons = GameObject.FindGameObjectWithTag("UI").GetComponent<Notification>();
		var owned = new HashSet<int> { 1 };
		for (int i = 0; i < 7; i++) {
			buttons.OnClickUnlock();
			// Each draw selects a role, and HashSet.Add fails if that role was drawn before or is
			// Taxi, which is owned from the start.
			Assert.True(owned.Add(Saver.GetRole()));
		}
		Assert.Equal(10, Model().Coin);
		Assert.All(Game.Instance.StaticData.PlayerInfo.Values, p => Assert.True(Saver.GetRoleOwn(p.id, p.name)));
		Assert.True(Saver.GetOwnAllRoles());
		// Nothing is left to draw: no coins are spent.
		buttons.OnClickUnlock();
		Assert.Equal(10, Model().Coin);
	}
}
