// "Main Menu": the title with Play, the wealth bar, the menu buttons with their badges, the package and offer buttons, and the
// daily reward, settings, about, quit, achievement and lottery dialogs; the prefabs those dialogs create.
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Builds the main menu under one UI root; the dialog managers share one Managers object, and
	/// the buttons and dialogs made later are wired to these managers by field or by method name.
	/// </summary>
	static partial void MainMenu()
	{
		Transform r = Build.UiRoot("UI Root").transform;
		GameObject managers = Build.Obj(r, "Managers");
		MenuDialogManager menu = Build.Add<MenuDialogManager>(managers);
		AchieveDialogManager achieve = Build.Add<AchieveDialogManager>(managers);
		LotteryDialogManager lottery = Build.Add<LotteryDialogManager>(managers);
		ButtonEvents events = Build.Add<ButtonEvents>(managers);
		Build.Add<KeyBoardInput>(managers);

		// The title: Play drops in, the menu buttons pop or slide in.
		Build.Label(r, "Title", "Title").transform.localPosition = new Vector3(0, 180, 0);
		GameObject play = Build.Button(r, "Play_Button", null, null);
		play.transform.localPosition = new Vector3(0, -60, 0);
		Build.Label(play.transform, "Label", "Play");
		Build.Add<Animator>(play);
		Build.Add<PlayButton>(play);
		// Play comes in from 300 below its place, passing a point 20 above it, after a 0.3 second
		// delay.
		TitleBtnAnimation drop = Build.Add<TitleBtnAnimation>(play);
		drop.mStartOffset = new Vector3(0, -300, 0);
		drop.mMidOffset = new Vector3(0, 20, 0);
		drop.mDelay = 0.3f;

		// TipButton returns the clickable object, so the scale tween and its delay go on that
		// object.
		Build.Add<TweenButtonScale>(TipButton<AchieveButton>(r, "Achieve_Button", BaseButtonWithTip.ButtonType.Achieve, "ShowAchievementDialog", -560, 120));
		// The 0.1 delay staggers Lottery behind Achieve.
		Build.Add<TweenButtonScale>(TipButton<LotteryButton>(r, "Lottery_Button", BaseButtonWithTip.ButtonType.Lottery, "ShowLotteryDialog", -560, 0)).delay = 0.1f;
		// Through SlideIn, Store ends at (560, -120) and starts 200 further out, at x 760.
		SlideIn(TipButton<StoreButton>(r, "Store_Button", BaseButtonWithTip.ButtonType.Store, "LoadStoreScene", 0, 0), 560, -120, 0.1f);
		// Map has no click target; its UIButtonCtrl of type ToMap handles the click.
		GameObject map = SoundButton(r, "Map_Button", null, null);
		Build.Add<UIButtonCtrl>(map).buttonType = UIButtonCtrl.ButtonType.ToMap;
		SlideIn(map, 560, -240, 0.2f);
		// For a negative x, SlideIn starts further left: this button comes in from x -760 and
		// stops at -560.
		SlideIn(SoundButton(r, "Setting_Button", menu, "ShowSettingDialog"), -560, -240, 0.3f);
		string[] packages = { "Package_1_Button", "Package_3_Button", "Package_4_Button" };
		for (int i = 0; i < packages.Length; i++)
		{
			GameObject pkg = Build.Button(r, packages[i], null, null);
			// The packages stack at x 560 from the top: y 220, 120 and 20.
			pkg.transform.localPosition = new Vector3(560, 220 - 100 * i, 0);
			Build.Obj(pkg.transform, "AnimateTarget");
			EventDeleButton eb = Build.Add<EventDeleButton>(pkg);
			// Enum arithmetic gives BenefitPackage_1_2 and the two values after it, so this
			// depends on the order of ButtonType's members.
			eb.type = EventDeleButton.ButtonType.BenefitPackage_1_2 + i;
			eb.fx_obj = Build.Obj(pkg.transform, "FX");
		}
		MessageSender offers = Build.Add<MessageSender>(managers);
		string[] offerDialogs = { "TimeLimit", "NewPlayer", "FirstCharge" };
		for (int i = 0; i < offerDialogs.Length; i++)
			Build.Button(r, offerDialogs[i] + "_Button", offers, "Show" + offerDialogs[i] + "Dialog").transform.localPosition = new Vector3(440, 220 - 100 * i, 0);

		// The menu's wealth bar sits at x -400.
		WealthBar(r, -400);

		// Daily reward: seven cards; Receive shows the result and gives way to Close, which chains the next offer.
		GameObject daily = Build.Obj(r, "DailyReward");
		Build.Add<DailyRewardManager>(daily);
		// Close and Receive share the point (0, -200); only one is meant to show at a time.
		GameObject close = SoundButton(daily.transform, "Close_Button", menu, "HideDailyRewardDialog");
		close.transform.localPosition = new Vector3(0, -200, 0);
		// The trigger marks this close as Login_Off.
		Build.Add<DialogButtonTrigger>(close).btn_type = DialogButtonTrigger.ButtonType.Login_Off;
		GameObject receive = SoundButton(daily.transform, "Receive_Button", daily.GetComponent<DailyRewardManager>(), "CheckToReceive");
		receive.transform.localPosition = new Vector3(0, -200, 0);
		// Clicking Receive activates Close and deactivates Receive, so the two swap places on the
		// same spot.
		ToggleObjectsOnClick toggle = Build.Add<ToggleObjectsOnClick>(receive);
		toggle.actives = new List<GameObject> { close };
		toggle.deactives = new List<GameObject> { receive };
		for (int n = 1; n <= 7; n++)
		{
			// The seven cards are spread 150 apart: day 1 at x -450, day 7 at x 450.
			GameObject card = Build.Obj(daily.transform, "Rewards/Reward_" + n, -450 + 150 * (n - 1), 0);
			Build.Add<UISprite>(card);
			Build.Sprite(card.transform, "icon");
			Build.Label(card.transform, "amount");
			Build.Label(card.transform, "day", "Day " + n);
			Build.Label(card.transform, "received_tag");
			Build.Sprite(card.transform, "mask");
			Build.Add<DailyRewardCard>(card);
		}
		menu.dailyRewardDialog = daily;

		// Settings, About and Quit.
		GameObject setting = Build.Obj(r, "Setting");
		menu.settingDialog = setting;
		// The Developer panel goes into the menu's developerPanel field, so MenuDialogManager gets
		// hold of it.
		menu.developerPanel = Build.Add<UIPanel>(setting.transform, "Developer");
		Build.Label(setting.transform, "Developer/Label", "Developers");
		// The sprite and the button use the same path Music_Button, so SettingMusic and the click
		// handling meet on one object; the Sound button below is made the same way.
		Build.Add<SettingMusic>(Build.Sprite(setting.transform, "Music_Button").gameObject);
		SoundButton(setting.transform, "Music_Button", null, null).transform.localPosition = new Vector3(-100, 60, 0);
		Build.Add<SettingSound>(Build.Sprite(setting.transform, "Sound_Button").gameObject);
		SoundButton(setting.transform, "Sound_Button", null, null).transform.localPosition = new Vector3(100, 60, 0);
		SoundButton(setting.transform, "About_Button", menu, "ShowAboutDialog").transform.localPosition = new Vector3(-100, -60, 0);
		// Build.Add returns the HyperLinkButton component, and its transform places the button.
		Build.Add<HyperLinkButton>(SoundButton(setting.transform, "MoreGames_Button", null, null)).transform.localPosition = new Vector3(100, -60, 0);
		SoundButton(setting.transform, "Close_Button", menu, "HideSettingDialog").transform.localPosition = new Vector3(0, -160, 0);
		GameObject about = Build.Obj(r, "About");
		menu.aboutDialog = about;
		Build.Label(about.transform, "Text", "About");
		SoundButton(about.transform, "Close_Button", menu, "HideAboutDialog").transform.localPosition = new Vector3(0, -160, 0);
		GameObject quit = Build.Obj(r, "Quit");
		menu.quitDialog = quit;
		Build.Label(quit.transform, "Text", "Quit?");
		// Confirming the quit calls QuitGame on ButtonEvents, while Cancel only hides the dialog
		// through the menu manager.
		SoundButton(quit.transform, "Confirm_Button", events, "QuitGame").transform.localPosition = new Vector3(-100, -100, 0);
		SoundButton(quit.transform, "Cancel_Button", menu, "HideQuitDialog").transform.localPosition = new Vector3(100, -100, 0);

		// Achievements: the cards are made in a scrolled grid the first time the dialog opens.
		GameObject list = Build.Obj(r, "Achievement");
		achieve.achieveDialog = list;
		achieve.finish_tag = Build.Label(list.transform, "Head/finish_tag");
		achieve.finish_amount_lab = Build.Label(list.transform, "Head/finish_amount");
		achieve.contentPanel = Build.Add<UIPanel>(list.transform, "Scroll");
		// The reset component is given the same Scroll panel that the achievement manager fills.
		Build.Add<ResetScrollViewPosOnDisable>(list).scrollViewPanel = achieve.contentPanel;
		// A vertical grid with rows 110 high that starts 150 above centre; AchieveCardCreator gets
		// its transform as the parent for the cards.
		UIGrid grid = Build.Add<UIGrid>(list.transform, "Scroll/Grid");
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 110;
		grid.transform.localPosition = new Vector3(0, 150, 0);
		Build.Add<AchieveCardCreator>(list).achieveGrid = grid.transform;
		SoundButton(list.transform, "Close_Button", achieve, "HideAchievementDialog").transform.localPosition = new Vector3(400, 250, 0);

		// Lottery: the board of 12 items around the Spin and New prizes buttons.
		GameObject wheel = Build.Obj(r, "Lottery");
		lottery.lotteryDialog = wheel;
		LotteryController ctl = Build.Add<LotteryController>(wheel);
		Transform content = Build.Obj(wheel.transform, "AnimateTarget/Content_Panel").transform;
		Build.Obj(content, "Items/Current_Item/Lottery_Idle_Tweener");
		GameObject spin = SoundButton(content, "Lottery_Button", ctl, "CheckToStart");
		spin.transform.localPosition = new Vector3(-80, 0, 0);
		Build.Add<Animator>(spin);
		// The spin button's price group has no Animator of its own, while the refresh button's
		// group below gets one.
		PriceInfos(spin.transform, "lottery_infos", "lottery_tag");
		GameObject renew = SoundButton(content, "Refresher_Button", ctl, "CheckToRefreshItems");
		renew.transform.localPosition = new Vector3(80, 0, 0);
		Build.Add<Animator>(PriceInfos(renew.transform, "refresh_Infos", "refresh_tip"));
		SoundButton(content, "Close_Button", lottery, "HideLotteryDialog").transform.localPosition = new Vector3(450, 250, 0);

		// All six dialogs are hidden only after every field and button is wired, so the menu opens
		// with just the title, buttons and bars showing.
		foreach (GameObject d in new[] { daily, setting, about, quit, list, wheel }) d.SetActive(false);
	}

	/// <summary>A menu button with a badge (BaseButtonWithTip) whose click calls METHOD on it.</summary>
	static GameObject TipButton<T>(Transform r, string name, BaseButtonWithTip.ButtonType type, string method, float x, float y) where T : BaseButtonWithTip
	{
		// The object is made and placed at (x, y) first, and the badge component goes on it;
		// SoundButton is then given the same name, so the click is wired to that object, and the
		// returned object is the one SoundButton gives back.
		GameObject go = Build.Obj(r, name, x, y);
		T b = Build.Add<T>(go);
		b.btnType = type;
		return SoundButton(r, name, b, method);
	}

	/// <summary>
	/// A button wired to call method on target, plus a click sound.
	/// </summary>
	static GameObject SoundButton(Transform parent, string path, MonoBehaviour target, string method)
	{
		GameObject go = Build.Button(parent, path, target, method);
		Build.Add<PlaySoundOnClick>(go);
		return go;
	}

	static GameObject SlideIn(GameObject go, float x, float y, float delay)
	{
		TweenButtonPosition tp = Build.Add<TweenButtonPosition>(go);
		// The start point is 200 further from centre on the side x lies on: x 560 starts at 760, x
		// -560 at -760.
		tp.initPos = new Vector3(x + (x > 0 ? 200 : -200), y, 0);
		tp.targetPos = new Vector3(x, y, 0);
		tp.delay = delay;
		// The object is put at its final place now, so the layout is right before the tween runs;
		// the same object is returned for chaining.
		go.transform.localPosition = tp.targetPos;
		return go;
	}

	/// <summary>A lottery button's price group: background, tag, price and currency icon.</summary>
	static GameObject PriceInfos(Transform button, string name, string tag)
	{
		// The group is a UIWidget holding the background, the given tag label, the price and its
		// icon, and it is returned so the caller can add more to it.
		GameObject infos = Build.Obj(button, name);
		Build.Add<UIWidget>(infos);
		Build.Sprite(infos.transform, "btn_bg");
		Build.Label(infos.transform, tag);
		Build.Label(infos.transform, "price");
		Build.Sprite(infos.transform, "price_icon");
		return infos;
	}

	static partial void MenuAssets()
	{
		Build.Prefab("GUI/Prefabs/Shared/Achievement_", () =>
		{
			GameObject go = new GameObject("Achievement_");
			AchieveCard card = go.AddComponent<AchieveCard>();
			Build.Sprite(go.transform, "left/icon");
			Build.Label(go.transform, "center/name");
			Build.Label(go.transform, "center/achieve_tip");
			Build.Add<UIProgressBar>(go.transform, "right/progress");
			Build.Label(go.transform, "right/progress/progress_label");
			Build.Label(go.transform, "right/prize/prize_amount");
			Build.Sprite(go.transform, "right/prize/prize_icon");
			Build.Label(go.transform, "right/prize/prize_tag", "Bonus");
			// The card's Receive button calls CheckToReceiveBonus on the card's own AchieveCard.
			SoundButton(go.transform, "right/Receive_Button", card, "CheckToReceiveBonus");
			Build.Label(go.transform, "right/Receive_Button/receive_tag");
			Build.Label(go.transform, "right/finish_label", "Completed");
			Build.Sprite(go.transform, "right/finish_sign");
			return go;
		});
		Build.Prefab("GUI/Prefabs/Shared/lottery_item_", () =>
		{
			GameObject go = new GameObject("lottery_item_");
			Build.Sprite(go.transform, "icon");
			Build.Label(go.transform, "amount");
			Build.Label(go.transform, "name");
			return go;
		});
		Build.Prefab("FX/FX_Lottery_Result", () =>
		{
			GameObject go = new GameObject("FX_Lottery_Result");
			// The result effect holds one clip, lottery_result, one second long and played once,
			// because of Clip's default wrap mode.
			go.AddComponent<SpriteAnimation>().animations = new[] { Clip("lottery_result", 1f) };
			return go;
		});
	}
}
