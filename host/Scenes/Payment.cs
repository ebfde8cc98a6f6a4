// The payment UI root, made in "First Loading" and kept in the UI scenes: the payment dialog (Gold/Oil/Jewel tabs of
// goods cards), the buy mask, tips and the result dialog, the offer dialogs, and the goods card prefab.
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Builds the payment UI root: its managers sit on the root object, and the payment dialog, buy
	/// mask, tips, result dialog and offer dialogs are made under it and handed to those managers
	/// by field; FirstLoading calls this after its own root.
	/// </summary>
	static partial void PaymentRoot()
	{
		GameObject root = Build.UiRoot("Payment Root");
		Transform r = root.transform;
		Build.Add<PaymentUIRootDestroyer>(root);
		Build.Add<PlatformBuyManager>(root);
		Build.Add<PaymentManager>(root);
		Build.Add<WealthObserver>(root);
		Build.Add<RecommendDialogManager>(root);
		PaymentDialogManager pay = Build.Add<PaymentDialogManager>(root);

		// The payment dialog: each tab toggle shows its own panel of cards (as NGUI's toggled objects would).
		GameObject dialog = Build.Obj(r, "PaymentDialog");
		pay.paymentDialog = dialog;
		Build.Add<PaymentDialog>(dialog);
		PayCardCreator creator = Build.Add<PayCardCreator>(dialog);
		string[] tabs = { "1 Gold_Tab", "2 Oil_Tab", "3 Jewel_Tab" };
		UIPanel[] panels = new UIPanel[3];
		for (int i = 0; i < 3; i++)
		{
			// The panel name comes from the tab name: "1 Gold_Tab" (length 10) gives Substring(2,
			// 4) = "Gold", so the panel is Gold_Panel; likewise Oil and Jewel.
			UIPanel panel = panels[i] = Build.Add<UIPanel>(dialog.transform, tabs[i].Substring(2, tabs[i].Length - 6) + "_Panel");
			// Each tab's goods grid starts at (-440, -40) with cells 220 wide.
			Build.Add<UIGrid>(Build.Obj(panel.transform, "Grid", -440, -40)).cellWidth = 220;
			// The tabs stand at x -200, 0 and 200, at y 200.
			UIToggle toggle = Build.Add<UIToggle>(Build.Obj(dialog.transform, "Tabs/" + tabs[i], -200 + 200 * i, 200));
			// Sharing NGUI toggle group 1 makes the three tabs exclusive, so only one is on at a
			// time.
			toggle.group = 1;
			Build.Add<BoxCollider>(toggle.gameObject).size = new Vector3(180, 60, 1);
			// Panel and toggle are declared inside the loop, so each callback keeps its own tab:
			// it shows the panel only while its toggle is on, then tells the payment manager which
			// tab changed.
			toggle.onChange.Add(new EventDelegate(() => { panel.gameObject.SetActive(toggle.value); pay.OnTabChanged(toggle, panel); }));
		}
		pay.goldPanel = panels[0];
		pay.oilPanle = panels[1];
		pay.jewelPanel = panels[2];
		// Each grid is found as the direct child named Grid that was made in the loop above.
		creator.grid_gold = panels[0].transform.Find("Grid");
		creator.grid_oil = panels[1].transform.Find("Grid");
		creator.grid_jewel = panels[2].transform.Find("Grid");
		Build.Button(dialog.transform, "Close_Button", pay, "HidePaymentDialog").transform.localPosition = new Vector3(520, 260, 0);
		dialog.SetActive(false);

		pay.buy_mask = Build.Obj(r, "Buy_Mask");
		// The mask's collider takes the screen size at the time it is built.
		Build.Add<BoxCollider>(pay.buy_mask).size = new Vector3(Screen.width, Screen.height, 1);
		pay.buy_mask.SetActive(false);

		TipMessageManager tips = Build.Add<TipMessageManager>(root);
		tips.sysTipLabel = Build.Label(r, "SysTip");
		tips.sysTipLabel.gameObject.SetActive(false);
		tips.resultDialog = Build.Obj(r, "ResultDialog");
		tips.resultIcon = Build.Sprite(tips.resultDialog.transform, "icon");
		tips.resultAmount = Build.Label(tips.resultDialog.transform, "amount");
		tips.resultMessage = Build.Label(tips.resultDialog.transform, "message");
		Build.Button(tips.resultDialog.transform, "Close_Button", tips, "HideResultDialog");
		tips.resultDialog.SetActive(false);

		// The offer dialogs. One BenefitPackageDialog, always active, sells packages 1-4 from the buy buttons of
		// three dialogs (packages 1 and 2 share one); each close button goes on with the offer chain.
		SharedDialogManager shared = Build.Add<SharedDialogManager>(root);
		BenefitPackageDialog benefit = Build.Add<BenefitPackageDialog>(r, "BenefitPackages");
		benefit.pkg_buy_btns = new System.Collections.Generic.List<Transform>();
		GameObject one = OfferDialog(r, "BenefitPackage_1", shared, "HideBenefitPackageDialog", DialogButtonTrigger.ButtonType.BPackage1_Off);
		GameObject three = OfferDialog(r, "BenefitPackage_3", shared, "HideBenefitPackageDialog", DialogButtonTrigger.ButtonType.BPackage3_Off);
		GameObject four = OfferDialog(r, "BenefitPackage_4", shared, "HideBenefitPackageDialog", DialogButtonTrigger.ButtonType.BPackage4_Off);
		// The array is indexed by package number minus one, so packages 1 and 2 both open dialog
		// one.
		shared.benefitPackageDialogs = new GameObject[] { one, one, three, four };
		for (int n = 1; n <= 4; n++)
		{
			// Btn is declared before it is assigned so the click lambda can pass the button
			// itself; the lambda reads btn only when clicked, after the assignment.
			GameObject btn = null;
			btn = Build.Button(shared.benefitPackageDialogs[n - 1].transform, "btn_buy_" + n, () => benefit.CheckToBuyPackage(btn));
			Build.Sprite(btn.transform, "btn_sprite");
			Build.Label(btn.transform, "btn_tag");
			// Packages 1 and 2 share dialog one at x -150 and 150; packages 3 and 4 are centred in
			// their own dialogs.
			btn.transform.localPosition = new Vector3(n == 1 ? -150 : n == 2 ? 150 : 0, -200, 0);
			// The list holds the buy buttons in package order, 1 to 4.
			benefit.pkg_buy_btns.Add(btn.transform);
		}

		// No trigger is passed, so these close buttons get no DialogButtonTrigger.
		GameObject timeLimit = OfferDialog(r, "TimeLimit", shared, "HideTimeLimitDialog");
		TimeLimitDialog tl = Build.Add<TimeLimitDialog>(timeLimit);
		tl.time_lab = Build.Label(timeLimit.transform, "time");
		tl.item_icon = Build.Sprite(timeLimit.transform, "item/icon");
		tl.item_amount = Build.Label(timeLimit.transform, "item/amount");
		// The buy button calls CheckToBuyPackage on the dialog, and its inner label becomes the
		// dialog's btn_tag.
		tl.btn_tag = Build.Label(Build.Button(timeLimit.transform, "btn_buy", tl, "CheckToBuyPackage").transform, "btn_tag");
		shared.timeLimitDialog = timeLimit;

		GameObject newPlayer = OfferDialog(r, "NewPlayer", shared, "HideNewPlayerDialog");
		NewPlayerDialog np = Build.Add<NewPlayerDialog>(newPlayer);
		np.item_parent = Items(newPlayer.transform, 3);
		np.button_tag = Build.Label(Build.Button(newPlayer.transform, "btn_buy", np, "CheckToBuyPackage").transform, "btn_tag");
		shared.newPlayerDialog = newPlayer;

		GameObject firstCharge = OfferDialog(r, "FirstCharge", shared, "HideFirstChargeDialog");
		FirstChargeDialog fc = Build.Add<FirstChargeDialog>(firstCharge);
		fc.item_parent = Items(firstCharge.transform, 3);
		fc.button_tag = Build.Label(Build.Button(firstCharge.transform, "btn_charge", fc, "CheckToCharge").transform, "btn_tag");
		shared.firstChargeDialog = firstCharge;

		foreach (GameObject d in new[] { one, three, four, timeLimit, newPlayer, firstCharge })
			d.SetActive(false);
	}

	/// <summary>An offer dialog with its Close_Button calling CLOSE on SHARED (and a chain trigger, if given).</summary>
	static GameObject OfferDialog(Transform root, string name, SharedDialogManager shared, string close, DialogButtonTrigger.ButtonType? trigger = null)
	{
		// Every offer dialog's close button sits at (400, 240); the trigger component is added
		// only when a trigger type is given.
		GameObject d = Build.Obj(root, name);
		GameObject btn = Build.Button(d.transform, "Close_Button", shared, close);
		btn.transform.localPosition = new Vector3(400, 240, 0);
		if (trigger != null) Build.Add<DialogButtonTrigger>(btn).btn_type = trigger.Value;
		return d;
	}

	/// <summary>An "items" parent with children item_1..COUNT, each with an icon and an amount.</summary>
	static Transform Items(Transform dialog, int count)
	{
		// Items are spaced 150 apart as x = -300 + 150 * i, so three items stand at -150, 0 and
		// 150; Find depends on item_i having been created by the icon's path.
		Transform items = Build.Obj(dialog, "items").transform;
		for (int i = 1; i <= count; i++)
		{
			Build.Sprite(items, "item_" + i + "/icon");
			Build.Label(items, "item_" + i + "/amount");
			items.Find("item_" + i).localPosition = new Vector3(-300 + 150 * i, 0, 0);
		}
		return items;
	}

	static partial void PaymentAssets()
	{
		Build.Prefab("GUI/Prefabs/Shared/Goods_Item_", () =>
		{
			GameObject card = new GameObject("Goods_Item_");
			Build.Add<BoxCollider>(card).size = new Vector3(200, 260, 1);
			// The card's click calls CheckToBuy on the GoodsItem added to the same object, inside
			// a click area of 200 by 260.
			card.AddComponent<UIButton>().onClick.Add(new EventDelegate(card.AddComponent<GoodsItem>(), "CheckToBuy"));
			foreach (string part in new[] { "origin_item", "target_item" })
			{
				Build.Sprite(card.transform, "_Card/" + part + "/icon");
				Build.Label(card.transform, "_Card/" + part + "/amount");
			}
			// Only the target side of a goods card has a discount label.
			Build.Label(card.transform, "_Card/target_item/discount");
			return card;
		});
	}
}
