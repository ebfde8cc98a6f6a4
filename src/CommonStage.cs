/*
 * Ordinary level node on the map. After the shared stage setup it shows the stage number and greys
 * out and marks locked stages. For stages not yet passed, it shows the icon of the first object
 * that the stage unlocks.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonStage : BaseStage {
	private GameObject button;
	private UILabel stage_lab;
	private UISprite stage_plat;
	private UISprite locker_mark;
	
	private GameObject info;
	private UISprite unlock_obj_sprite;
	
	private Color DarkColor = Color.grey;
	
	
	/// <summary>
	/// Inits the stage info, numbers and shared event handlers.
	/// </summary>
	public override void InitStageInfo(int stage)
	{
		base.InitStageInfo(stage);
		// FindComponents must run before SetConstentInfos, which writes to the labels and sprites
		// it finds.
		FindComponents();
		SetConstentInfos();
	}
	
	/// <summary>
	/// Members: Finds all the components used in this script.
	/// </summary>
	protected override void FindComponents()
	{
		base.FindComponents();
		button = transform.FindChild("Button").gameObject;
		stage_plat = button.transform.FindChild("btn_stage").GetComponent<UISprite>();
	
		stage_lab = button.transform.FindChild("stage_lab").GetComponent<UILabel>();
		locker_mark = button.transform.FindChild("locker_mark").GetComponent<UISprite>();
		
		info = transform.FindChild("AnimateTarget/Info").gameObject;
		unlock_obj_sprite = info.transform.FindChild("info_sprite").GetComponent<UISprite>();
		
	}
	
	
	/// <summary>
	/// Refreshs the child objects according to 'Stage_Num'.
	/// </summary>
	protected override void SetConstentInfos()
	{
		base.SetConstentInfos();

		stage_lab.text = "" + Stage_Num;
		// The lock mark shows only while the stage is locked.
		locker_mark.enabled = !(isUnlocked());
		
		if (!isUnlocked()) {
			// The plate and the number share one colour: grey when locked, white when unlocked.
			stage_plat.color = (stage_lab.color = DarkColor);
		}
		else {
			stage_plat.color = (stage_lab.color = Color.white);
		}
		
		// The unlock hint appears only for stages not yet passed. It is hidden when the stage has
		// been passed or unlocks nothing.
		if (!HasPassed()) {
			// set unlock info
			List<int> unlockIdList = UnlockChecker.GetStageUnlockObjectIdList(Stage_Num);
			
			if (unlockIdList != null && unlockIdList.Count > 0) {
				// Only the first id is shown, even when the stage unlocks several objects.
				int showId = unlockIdList[0];
				
				//Set common info.
				unlock_obj_sprite.spriteName = GlobalVar.GetObjectIconName(showId);
			}
			else {
				info.SetActive(false);
			}
		}
		else {
			info.SetActive (false);
		}
	}
	
	
	
	public override void RefreshEnableToStart()
	{
		base.RefreshEnableToStart();
	}
	
}
