// The payment root's jobs: the payment dialog, jewel exchange, real-money purchases through the billing stand-in,
// the offer dialogs and the automatic offers; then the purchase rules they rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own Menu host. The helpers below stand in for scene buttons and for billing
/// callbacks.
/// </summary>
public class PaymentTests
{
	/// <summary>A host in the Main Menu on a save past the story with today's reward taken; PREPARE edits the save first.</summary>
	static HostApp Menu(Action prepare = null)
	{
		// The six-second wait passes the moment (about five seconds in StartTests) when the start
		// scene moves on.
		return TestGame.Start(TestGame.Device(prepare, "TitleStory"), "wait 6");
	}

	/// <summary>A scene button with a MessageSender sending METHOD, placed as the menu's buttons are, then clicked.</summary>
	static void Send(HostApp app, string method)
	{
		// The name includes METHOD, so the click command can find this button by name.
		GameObject go = new GameObject("Sender_" + method);
		// The click calls METHOD on the MessageSender through the button's onClick list.
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(go.AddComponent<MessageSender>(), method));
		// The half-second wait gives the opened dialog time to appear before anything is read.
		TestGame.Run(app, "click Sender_" + method + "\nwait 0.5");
	}

	/// <summary>A navigation button of the current scene, clicked, and the time to load.</summary>
	static void Go(HostApp app, UIButtonCtrl.ButtonType to)
	{
		GameObject go = new GameObject("Go_" + to);
		// The button type is set before the click, because it chooses where the button leads.
		go.AddComponent<UIButtonCtrl>().buttonType = to;
		// Eight seconds covers the Game Loading scene, which StartTests shows takes about five
		// seconds.
		TestGame.Run(app, "click Go_" + to + "\nwait 8");
	}


	/// <summary>What the store's billing SDK may do on its own: tell the payment root that GOODS were paid.</summary>
	static void Paid(HostApp app, string goods)
	{
		// The message goes straight to the payment root with no buy button in between.
		// DontRequireReceiver keeps Unity from reporting an error if nothing handles it.
		GameObject.Find("Payment Root").SendMessage("OnBuySucceed", goods, SendMessageOptions.DontRequireReceiver);
		app.Run("wait 0.5");
	}

	[Fact]
	public void PaymentDialogOpensOnItsTabSwitchesTabsAndCloses()
	{
		HostApp app = Menu();
		Send(app, "ShowPaymentDialogWithGold");
		string s = app.Shown("PaymentDialog");
		// ShowPaymentDialogWithGold opens on the gold tab, and only one tab's panel is built at a
		// time.
		Assert.Contains("1 Gold_Tab (440,520) toggle=on", s);
		Assert.Contains("sprite=pay_gold_5", s);
		Assert.DoesNotContain("Oil_Panel", s);
		TestGame.Run(app, "click PaymentDialog/Tabs/2 Oil_Tab\nwait 0.5");
		s = app.Shown("PaymentDialog");
		Assert.Contains("2 Oil_Tab (640,520) toggle=on", s);
		Assert.Contains("sprite=pay_oil_5", s);
		Assert.DoesNotContain("Gold_Panel", s);
		Time.timeScale = 0f; // opened from a paused battle
		TestGame.Run(app, "click PaymentDialog/Close_Button\nwait 0.5");
		Assert.Null(GameObject.Find("PaymentDialog"));
		// Closing the dialog sets the time scale back to 1, even after a pause.
		Assert.Equal(1f, Time.timeScale);
		// A negated wealth type picks the tab to open on: here -Oil opens the oil tab.
		PaymentDialogManager.Instance.CheckToShowDialog(-(int)WealthType.Oil); // a stage the player has no oil for
		app.Run("wait 0.5");
		Assert.Contains("2 Oil_Tab (640,520) toggle=on", app.Shown("PaymentDialog"));
	}

	[Fact]
	public void JewelsExchangeForGoldUntilTooFewThenTheJewelTabOpens()
	{
		HostApp app = Menu();
		Send(app, "ShowPaymentDialogWithGold");
		TestGame.Run(app, "click Goods_Item_1\nwait 0.5");
		// The fresh save's 10 jewels are all spent, and gold rises by the x1000 shown, to 1500.
		Assert.Equal(0, Saver.Instance.MyTotal_Jewel);
		Assert.Equal(1500, Saver.Instance.MyTotal_Gold);
		Assert.Contains("label=\"x1000\"", app.Shown("ResultDialog"));
		TestGame.Run(app, "click ResultDialog/Close_Button\nclick Goods_Item_1");
		// Once the jewels are gone, the same goods show a tip and switch to the jewel tab, and
		// gold does not change.
		Assert.Contains("label=\"Not enough jewels!\"", app.Shown("SysTip"));
		Assert.Contains("3 Jewel_Tab (840,520) toggle=on", app.Shown("Tabs"));
		Assert.Equal(1500, Saver.Instance.MyTotal_Gold);
	}

	[Fact]
	public void RealMoneyPurchaseAnsweredUnpaidGrantsNothing()
	{
		HostApp app = Menu();
		Send(app, "ShowPaymentDialogWithJewel");
		TestGame.Run(app, "click Goods_Item_1\nwait 0.5\nclick btn_buy_3\nwait 0.5");
		// BillingService.Answer is false by default, so every purchase comes back unpaid.
		Assert.True(app.Saw("[Billing] Pay_Jewel_1: unpaid"));
		Assert.True(app.Saw("Failed in buying goods: Package_Benefit_3"));
		// A failed purchase removes the Buy_Mask, and jewels, package flag and charge total all
		// stay as they were.
		Assert.Null(GameObject.Find("Buy_Mask"));
		Assert.Equal(10, Saver.Instance.MyTotal_Jewel);
		Assert.False(Saver.Instance.IfBoughtBenefitPackage(3));
		Assert.Equal(0f, Saver.Instance.GetTotalChargeAmount());
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void OfferDialogsOpenAndShowTheirContentsAndBoughtState()
	{
		// Package 2 is marked bought before the menu opens, so its button reads "Claimed" while
		// the other reads "2 yuan Buy".
		HostApp app = Menu(() => Saver.Instance.AddBoughtBenefitPackage(2));
		Send(app, "ShowBenefitPackageDialog_2");
		string s = app.Shown("BenefitPackage_1");
		Assert.Contains("btn_tag (490,120) label=\"2 yuan Buy\"", s);
		Assert.Contains("btn_tag (790,120) label=\"Claimed\"", s);
		GameObject button = new GameObject("Pkg4_Button");
		button.AddComponent<EventDeleButton>().type = EventDeleButton.ButtonType.BenefitPackage_4;
		TestGame.Run(app, "click Pkg4_Button\nwait 0.5");
		Assert.Contains("label=\"30 yuan Buy\"", app.Shown("BenefitPackage_4"));
		TestGame.Run(app, "click NewPlayer_Button\nwait 0.5");
		s = app.Shown("NewPlayer");
		Assert.Contains("label=\"5000\"", s);
		Assert.Contains("sprite=" + GlobalVar.GetObjectIconName(203), s);
		Assert.Contains("label=\"Claim now\"", s);
		TestGame.Run(app, "click TimeLimit_Button\nwait 0.5");
		s = app.Shown("TimeLimit");
		Assert.Contains("sprite=" + GlobalVar.GetObjectIconName(207), s);
		// The pattern also accepts up to about ten seconds of countdown, in case time passes
		// before the dialog is read.
		Assert.Matches("time \\(640,320\\) label=\"(02:00:00|01:59:5\\d)\"", s);
		TestGame.Run(app, "click FirstCharge_Button\nwait 0.5");
		Assert.Contains("sprite=" + GlobalVar.GetObjectIconName(101), app.Shown("FirstCharge"));
		TestGame.Run(app, "click btn_charge\nwait 0.5");
		// The charge button closes the first-charge offer and opens the payment dialog on the
		// jewel tab.
		Assert.Null(GameObject.Find("FirstCharge"));
		Assert.Contains("3 Jewel_Tab (840,520) toggle=on", app.Shown("Tabs"));
	}

	[Fact]
	public void UnsoldPackagesAreOfferedInMenuBeforePayingInMapAndStore()
	{
		// With Tutorial_106 passed, the menu offers package 3 and then package 4, each one once
		// the one before it is closed.
		HostApp app = Menu(() => Saver.Instance.AddNewTutorial("Tutorial_106"));
		Assert.NotNull(GameObject.Find("BenefitPackage_3"));
		TestGame.Run(app, "click BenefitPackage_3/Close_Button\nwait 1");
		Assert.NotNull(GameObject.Find("BenefitPackage_4"));
		TestGame.Run(app, "click BenefitPackage_4/Close_Button\nwait 1");
		Assert.Null(GameObject.Find("BenefitPackage_3"));
		// Asking to pay with oil shows both unsold packages again before the payment dialog opens
		// on the oil tab.
		Send(app, "TryToShowPayDialogWithOil");
		TestGame.Run(app, "click BenefitPackage_3/Close_Button\nwait 1\nclick BenefitPackage_4/Close_Button\nwait 1");
		Assert.Contains("2 Oil_Tab (640,520) toggle=on", app.Shown("Tabs"));
		app.Run("click PaymentDialog/Close_Button");
		Go(app, UIButtonCtrl.ButtonType.ToMap);
		// The first visit to the map offers package 1, and the second visit offers nothing.
		Assert.NotNull(GameObject.Find("BenefitPackage_1"));
		TestGame.Run(app, "click BenefitPackage_1/Close_Button\nwait 1");
		Go(app, UIButtonCtrl.ButtonType.ToMap);
		Assert.Equal("Map Scene", Application.loadedLevelName);
		Assert.Null(GameObject.Find("BenefitPackage_1"));
		Assert.Null(GameObject.Find("BenefitPackage_3"));
		Go(app, UIButtonCtrl.ButtonType.ToStore);
		// The store offers package 3 again.
		Assert.NotNull(GameObject.Find("BenefitPackage_3"));
	}

	[Fact]
	public void PaidPurchasesAreRoutedByPrefixAndPackagesGrantedOnce()
	{
		HostApp app = Menu();
		GameObject button = new GameObject("Pkg3_Button");
		button.AddComponent<EventDeleButton>().fx_obj = new GameObject("fx");
		button.GetComponent<EventDeleButton>().type = EventDeleButton.ButtonType.BenefitPackage_3;
		Send(app, "ShowPaymentDialogWithJewel");
		int bombs = Saver.Instance.GetItemSave(207).Amount; // item tables are cached across tests: count the change
		// The finally block sets the answer back to unpaid, so later tests do not get paid
		// purchases.
		BillingService.Answer = goods => true;
		// btn_buy_3 is clicked twice, but only one paid line may appear.
		try { TestGame.Run(app, "click Goods_Item_2\nwait 0.5\nclick btn_buy_3\nwait 0.5\nclick btn_buy_3\nwait 0.5"); }
		finally { BillingService.Answer = goods => false; }
		Assert.Equal(1, app.Output.Count(l => l.Contains("[Billing] Package_Benefit_3: paid")));
		// 10 jewels plus the package's 66 gives 76, and achievement 6 counts the same 66.
		Assert.Equal(76, Saver.Instance.MyTotal_Jewel);
		Assert.Equal(66, Saver.Instance.GetAchievementSave(6).FinishCount);
		Assert.Equal(3, Saver.Instance.GetItemSlotCount());
		Assert.Equal(bombs + 5, Saver.Instance.GetItemSave(207).Amount);
		Assert.Equal(18f, Saver.Instance.GetTotalChargeAmount());
		Assert.Contains("label=\"Claimed\"", app.Shown("btn_buy_3"));
		// Buying the package destroys the button's fx object.
		Assert.Null(GameObject.Find("fx"));
		Paid(app, "Package_Benefit_3");
		// Delivering the paid message again for package 3 does not add the bombs a second time.
		Assert.Equal(bombs + 5, Saver.Instance.GetItemSave(207).Amount);
		TestGame.Run(app, "click NewPlayer_Button\nwait 0.5");
		Paid(app, "Package_NewPlayer");
		Paid(app, "Package_NewPlayer");
		Assert.True(app.Saw("You have bought the package yet."));
		// The first new-player delivery adds the 5000 gold shown, so 500 becomes 5500. The second
		// delivery only logs that it was already bought.
		Assert.Equal(5500, Saver.Instance.MyTotal_Gold);
		Assert.Contains("label=\"Claimed\"", app.Shown("NewPlayer/btn_buy"));
		Paid(app, "Pay_Gold_1");
		// Pay_Gold_1 adds 1000, so 5500 becomes 6500.
		Assert.Equal(6500, Saver.Instance.MyTotal_Gold);
		Paid(app, "Refund_1");
		// Goods whose name matches no known prefix are only logged.
		Assert.True(app.Saw("Unknown Type: Refund_1"));
		TestGame.Run(app, "click FirstCharge_Button\nwait 0.5");
		// After these charges, the first-charge offer shows as claimed.
		Assert.Contains("label=\"Claimed\"", app.Shown("FirstCharge/btn_charge"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void TimeLimitWindowCountsFromTheDaysFirstOpeningAndStartsAgainNextDay()
	{
		HostApp app = Menu();
		TestGame.Run(app, "click TimeLimit_Button\nwait 0.5");
		// The countdown follows real time, so the test sleeps on the thread instead of only
		// running game time.
		System.Threading.Thread.Sleep(1500);
		app.Run("wait 1");
		Assert.DoesNotContain("label=\"02:00:00\"", app.Shown("TimeLimit/time"));
		// The first login is set to yesterday and the package is marked bought, so opening the
		// game today must offer a fresh two-hour window.
		app = Menu(() => { Saver.Instance.SetFirstLoginTimeOfToday(DateTime.Now.AddDays(-1)); Saver.Instance.BuyTimeLimitPackage(); });
		TestGame.Run(app, "click TimeLimit_Button\nwait 0.5");
		string s = app.Shown("TimeLimit");
		Assert.Matches("time \\(640,320\\) label=\"(02:00:00|01:59:5\\d)\"", s);
		Assert.Contains("label=\"Claim now\"", s);
		int bombs = Saver.Instance.GetItemSave(207).Amount;
		BillingService.Answer = goods => true;
		// The button is clicked twice, but it is paid once and adds 10 bombs, then shows "Not
		// available".
		try { TestGame.Run(app, "click TimeLimit/btn_buy\nwait 1.5\nclick TimeLimit/btn_buy\nwait 0.5"); }
		finally { BillingService.Answer = goods => false; }
		Assert.Equal(1, app.Output.Count(l => l.Contains("[Billing] Package_TimeLimit: paid")));
		Assert.Equal(bombs + 10, Saver.Instance.GetItemSave(207).Amount);
		Assert.Contains("label=\"Not available\"", app.Shown("TimeLimit"));
		// The first-login time is moved to today.
		Assert.Equal(DateTime.Now.Date, Saver.Instance.GetFirstLoginTimeOfToday().Date);
	}
}
