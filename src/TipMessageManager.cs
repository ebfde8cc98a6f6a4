/*
 * Short messages for every scene, kept on the persistent payment UI root.
 * ShowSysTip shows a one-line system tip, the string-table sentence named like its TipType, and
 * hides it after the given seconds of real time (so it also ends while the game is paused).
 * ShowResult opens the result dialog with the icon, amount and name of what the player got.
 * ShowResultDialog opens it after a platform purchase, whose goods the buyer already granted,
 * with the "buy success" text only. The dialog's close button calls HideResultDialog.
 */
using UnityEngine;

public class TipMessageManager : MonoBehaviour
{
	public enum TipType
	{
		LackOfJewel,
		LackOfWeaponSlot,
		WeaponSlotFull,
		LackOfItemSlot,
	}

	private const float DefaultTipTime = 1f;

	private static TipMessageManager _instance;
	public static TipMessageManager Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// On a child object, inactive at first; the object is shown and hidden with the tip.
	/// </summary>
	public UILabel sysTipLabel;

	public GameObject resultDialog;
	public UISprite resultIcon;
	public UILabel resultAmount;
	public UILabel resultMessage;

	private GuiAnimControl animController;
	private float hideTipTime;

	void Awake()
	{
		_instance = this;

		animController = GetComponent<GuiAnimControl>();
		if(animController == null)
		{
			animController = gameObject.AddComponent<GuiAnimControl>();
		}
	}

	void Update()
	{
		if(sysTipLabel.gameObject.activeSelf && Time.realtimeSinceStartup >= hideTipTime)
		{
			sysTipLabel.gameObject.SetActive(false);
		}
	}

	public void ShowSysTip(TipType type)
	{
		ShowSysTip(type, DefaultTipTime);
	}

	public void ShowSysTip(TipType type, float duration)
	{
		sysTipLabel.text = StringTable.GetDescript(type.ToString());
		sysTipLabel.gameObject.SetActive(true);
		hideTipTime = Time.realtimeSinceStartup + duration;
	}

	public void ShowResult(ItemPair item)
	{
		resultIcon.spriteName = GlobalVar.GetObjectIconName(item.ID);
		resultAmount.text = "x" + item.Amount;
		resultMessage.text = StringTable.GetTag(StringTag.Get) + GlobalVar.GetObjectName(item.ID);
		ShowDialog();
	}

	public void ShowResultDialog()
	{
		resultIcon.spriteName = "NoneSprite";
		resultAmount.text = string.Empty;
		resultMessage.text = StringTable.GetTag(StringTag.Buy) + StringTable.GetTag(StringTag.Success);
		ShowDialog();
	}

	private void ShowDialog()
	{
		resultDialog.SetActive(true);
		animController.ShowDialogAnimately(resultDialog);
	}

	public void HideResultDialog()
	{
		animController.HideDialogAndSetDisabled(resultDialog);
	}
}
