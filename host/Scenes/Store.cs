// "Store Scene": the four card lists behind their tabs (StoreCardListManager clones a card template per id), the
// weapon and item slot bars, the ship and pet previews, the slot unlock dialog, the wealth bar and the Back button;
// the preview prefabs EM_Player and EM_Pet and the upgrade FX.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Builds the store: a card-list manager with one list per tab, card templates it clones, two
	/// slot bars, the ship and pet equippers and the slot unlock dialog; the tab toggles switch
	/// lists by activating one and deactivating the rest.
	/// </summary>
	static partial void StoreScene()
	{
		Transform root = Build.UiRoot("UI Root").transform;
		Build.Obj(root, "FX_Camera");

		// Back is made from an object with its own 100 by 60 collider instead of Build.Button; its
		// UIButtonCtrl of type Back handles the click.
		GameObject back = Build.Obj(root, "Head_Bar/Back_Button", -580, 280);
		Build.Add<BoxCollider>(back).size = new Vector3(100, 60, 1);
		Build.Add<UIButtonCtrl>(back).buttonType = UIButtonCtrl.ButtonType.Back;
		// The store's wealth bar sits at x 100.
		WealthBar(root, 100);

		// The tabs: each shows its own card list and hides the others.
		StoreCardListManager cards = Build.Add<StoreCardListManager>(Build.Obj(root, "Cards"));
		string[] tabs = { "1 Weapon Tab", "2 Item Tab", "3 Skin Tab", "4 Pet Tab" };
		GameObject[] lists = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The list name comes from the tab name: "1 Weapon Tab" (length 12) gives Substring(2,
			// 6) = "Weapon", so the list is Weapon_List; "4 Pet Tab" gives "Pet".
			lists[i] = Build.Obj(cards.transform, tabs[i].Substring(2, tabs[i].Length - 6) + "_List");
			// Each list's grid starts at (-480, 20) with cells 240 wide.
			Build.Add<UIGrid>(Build.Obj(lists[i].transform, "Grid", -480, 20)).cellWidth = 240;
		}
		// A second loop is needed because each tab's deactivate list refers to all four lists,
		// which must already exist.
		for (int i = 0; i < 4; i++)
		{
			// The tabs stand 160 apart, at x -450, -290, -130 and 30.
			UIToggle toggle = Build.Add<UIToggle>(Build.Obj(root, "Tabs/" + tabs[i], -450 + 160 * i, 200));
			Build.Add<BoxCollider>(toggle.gameObject).size = new Vector3(150, 60, 1);
			// Group 4 keeps the tabs exclusive and apart from the skin and pet equip toggles,
			// which use groups 2 and 3.
			toggle.group = 4;
			toggle.startsActive = i == 0;
			ToggleObjectsOnClick show = Build.Add<ToggleObjectsOnClick>(toggle.gameObject);
			show.actives = new List<GameObject> { lists[i] };
			// The deactivate list copies all four lists and then drops this tab's own list.
			show.deactives = new List<GameObject>(lists);
			show.deactives.RemoveAt(i);
			// Only the weapon list starts shown, matching the one toggle that starts active.
			lists[i].SetActive(i == 0);
		}
		Transform[] grids = System.Array.ConvertAll(lists, l => l.transform.Find("Grid"));
		cards.weaponGrid = grids[0];
		cards.itemGrid = grids[1];
		cards.skinGrid = grids[2];
		cards.petGrid = grids[3];
		// Rows come in pairs of row name and value name; weapon and item cards pass group 0, so
		// they get no equip toggle.
		cards.weaponCardTemplate = Engine.MakeTemplate(() => Card<WeaponCardBehavior, WeaponCardInfoRefresher, WeaponCardFrontInfo, WeaponCardBackInfo>(
			"Weapon", "CheckToEquip", 0, "1 Attack", "attack_value", "2 Critical", "critical_value", "3 Wait_Time", "wait_time"));
		cards.itemCardTemplate = Engine.MakeTemplate(() => Card<ItemCardBehavior, ItemCardInfoRefresher, ItemCardFrontInfo, ItemCardBackInfo>(
			"Item", "CheckToEquip", 0, "1 Attack", "attack_value", "2 Life_Time", "life_time"));
		// Skin cards use toggle group 2 and pet cards group 3, so one card of each kind shows as
		// selected.
		cards.skinCardTemplate = Engine.MakeTemplate(() => Card<SkinCardBehavior, SkinCardInfoRefresher, SkinCardFrontInfo, SkinCardBackInfo>(
			"Skin", "CheckToSelect", 2, "1 HP", "hp_value", "2 Defense", "defense_value"));
		cards.petCardTemplate = Engine.MakeTemplate(() => Card<PetCardBehavior, PetCardInfoRefresher, PetCardFrontInfo, PetCardBackInfo>(
			"Pet", "CheckToSelect", 3, "1 Attack", "attack_value", "2 Feature", "feature_value"));

		// The slot bars: a tap on the next locked slot offers it for sale.
		SlotBar<WeaponEquipManager>(root, "Weapon_Icons", SlotType.Weapon, -560);
		SlotBar<ItemEquipManager>(root, "Item_Icons", SlotType.Item, 160);

		GameObject player = Build.Obj(root, "Player_Equipper", -420, 180);
		SkinEquipManager skin = Build.Add<SkinEquipManager>(player);
		skin.ship_sharp = Build.Add<UITexture>(player.transform, "Ship");
		skin.HP_Value = Build.Label(player.transform, "HP/HP_Value");
		Build.Add<PetEquipManager>(Build.Obj(root, "Pet_Equipper", -300, 180));

		SlotUnlocker unlocker = Build.Add<SlotUnlocker>(Build.Obj(root, "SlotUnlocker"));
		// The dialog object is stored in the unlocker's field and kept here for the children
		// below.
		GameObject dialog = unlocker.slotUnlockDialog = Build.Obj(unlocker.transform, "SlotUnlockDialog");
		Transform target = Build.Obj(dialog.transform, "AnimateTarget").transform;
		Build.Button(target, "Unlock_Button", unlocker, "CheckToInvokeDelegate").transform.localPosition = new Vector3(0, -80, 0);
		Build.Label(target, "Unlock_Button/unlock_tag");
		Build.Label(target, "Unlock_Button/price");
		Build.Sprite(target, "Unlock_Button/price_icon");
		Build.Label(target, "Message_Tip");
		Build.Button(target, "Close_Button", unlocker, "HideSlotUnlockDialog").transform.localPosition = new Vector3(200, 120, 0);
		dialog.SetActive(false);
	}

	/// <summary>A card template: front and back sides, the unlock/upgrade buttons and the equip button, wired as the prefab is.</summary>
	static GameObject Card<TBehavior, TRefresher, TFront, TBack>(string type, string equip, int toggleGroup, params string[] rows)
		where TBehavior : CardBehaviorMgr where TRefresher : CardInfoRefresher where TFront : CardFrontInfoMgr where TBack : CardBackInfoMgr
	{
		GameObject card = new GameObject(type + "_Card");
		Build.Add<Animator>(card);
		TBehavior behavior = Build.Add<TBehavior>(card);
		TRefresher refresher = Build.Add<TRefresher>(card);
		TFront front = Build.Add<TFront>(card.transform, "Front_Main");
		Build.Add<TBack>(card.transform, "Back_Upgrade");
		foreach (string side in new[] { "Front_Main", "Back_Upgrade" })
		{
			// Both sides' _Card objects are buttons calling CheckToRotate on the refresher, and
			// both get the same name, level tag and five level bars.
			Transform c = Build.Button(card.transform, side + "/_Card", refresher, "CheckToRotate").transform;
			Build.Add<UISprite>(c.gameObject);
			Build.Label(c, "_General_Comp/Name");
			Build.Label(c, "_General_Comp/Level/level_tag");
			for (int i = 1; i <= 5; i++) Build.Sprite(c, "_General_Comp/Level/level_bar/level_" + i);
		}
		// The front _Card is found after the loop has created it, and only it gets the icon, lock
		// mark, condition label and equip button.
		Transform fc = card.transform.Find("Front_Main/_Card");
		Build.Sprite(fc, "_General_Comp/Icon");
		Build.Sprite(fc, "_General_Comp/Locked_Mark");
		Build.Label(fc, "_General_Comp/Condition_lab");
		Build.Add<TweenScale>(Build.Label(fc, "Equip_Button/equip_tip").gameObject).enabled = false;
		GameObject collider = Build.Button(fc, "Equip_Button/collider", behavior, equip);
		collider.transform.localPosition = new Vector3(0, -100, 0);
		// With a group above 0, the equip collider is also a toggle whose changes call SetEquipTip
		// on the front with the toggle as its argument.
		if (toggleGroup > 0)
		{
			UIToggle toggle = Build.Add<UIToggle>(collider);
			toggle.group = toggleGroup;
			toggle.onChange.Add(new EventDelegate(front, "SetEquipTip") { parameters = new[] { new EventDelegate.Parameter(toggle) } });
		}

		Transform info = card.transform.Find("Back_Upgrade/_Card");
		// Each pair gives one info row: ("1 Attack", "attack_value") makes Information/1
		// Attack/attack_tag, attack_value_current and attack_value_next; a trailing unpaired name
		// is ignored.
		for (int i = 0; i + 1 < rows.Length; i += 2)
		{
			string stat = rows[i + 1].Replace("_value", "");
			Build.Label(info, "Information/" + rows[i] + "/" + stat + "_tag");
			Build.Label(info, "Information/" + rows[i] + "/" + rows[i + 1] + "_current");
			Build.Label(info, "Information/" + rows[i] + "/" + rows[i + 1] + "_next");
		}
		// Weapons get a bullet amount; every other card gets a description row numbered 3, after
		// the two stat rows.
		if (type == "Weapon") Build.Label(info, "Bullet/Bullet_Amount");
		else Build.Label(info, "Information/3 Description/description_lab");

		// Unlock and Upgrade share the point (0, -180) and call the same CheckToUnlockOrUpgrade
		// method; each has a price, a price icon and a tag.
		foreach (string button in new[] { "Unlock", "Upgrade" })
		{
			Transform b = Build.Button(card.transform, "Button/" + button + "_Button", behavior, "CheckToUnlockOrUpgrade").transform;
			b.localPosition = new Vector3(0, -180, 0);
			Build.Add<UISprite>(b.gameObject);
			Build.Label(b, "price_" + button.ToLower());
			Build.Sprite(b, "price_" + button.ToLower() + "/price_icon");
			Build.Label(b, button.ToLower() + "_tag");
		}
		// The refresher's animator sits on the upgrade button's path.
		refresher.btn_upgrade_animator = Build.Add<Animator>(card.transform, "Button/Upgrade_Button");
		// The template is left inactive.
		card.SetActive(false);
		return card;
	}

	/// <summary>A slot bar: slots NAME_Pos_1..4 (as "Weapon_Pos_<n>"), each with its icon and unload mark.</summary>
	static void SlotBar<T>(Transform root, string name, SlotType type, float x) where T : BaseEquipper
	{
		// The bar sits at (x, -270) with its equipper set to the given slot type.
		GameObject bar = Build.Obj(root, name, x, -270);
		T equipper = Build.Add<T>(bar);
		equipper.equipType = type;
		for (int pos = 1; pos <= 4; pos++)
		{
			// The for variable is shared across iterations, so each lambda copies it into p;
			// without the copy every slot would pass 5.
			int p = pos;
			// Slot names come from the enum's name, such as Weapon_Pos_1, and tapping one calls
			// CheckToUnlockSlot with its position.
			Transform slot = Build.Button(bar.transform, type + "_Pos_" + pos, () => equipper.CheckToUnlockSlot(p)).transform;
			// The slots stand 100 apart, at x 100 to 400 from the bar.
			slot.localPosition = new Vector3(100 * pos, 0, 0);
			Build.Sprite(slot, "icon");
			Build.Sprite(slot, "unload_icon");
		}
	}

	static partial void StoreAssets()
	{
		Build.Prefab("GUI/Prefabs/EasyMotion_Objects/EM_Player", () => PreviewPrefab("EM_Player"));
		Build.Prefab("GUI/Prefabs/EasyMotion_Objects/EM_Pet", () => PreviewPrefab("EM_Pet"));
		// The upgrade effect carries an AutoDestroyer.
		Build.Prefab("FX/FX_Upgrade_Card", () => Build.Add<AutoDestroyer>(new GameObject("FX_Upgrade_Card")).gameObject);
	}

	/// <summary>An EasyMotion2D object the previews fill with clips; its mesh child carries the render queue.</summary>
	static GameObject PreviewPrefab(string name)
	{
		// The preview is an unparented animated object with no clips, and a child named New Game
		// Object holds the RenderQueueSetting.
		GameObject go = Animated(null, name).gameObject;
		Build.Add<RenderQueueSetting>(go.transform, "New Game Object");
		return go;
	}
}
