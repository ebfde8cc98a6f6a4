/*
 * Boss-level node on the map. After the shared stage setup it loads the boss's Idle clip and shows
 * the boss lit when the stage is unlocked, or as a black silhouette while it is locked.
 */
using UnityEngine;

public class BossStage : BaseStage {
	
	private EasyMotion2D.SpriteAnimation bossAnim;
	private string idle_anim_name = "Idle";
	
	
	/// <summary>
	/// Inits the stage info, numbers and shared event handlers.
	/// </summary>
	public override void InitStageInfo(int stage)
	{
		// Order matters here. The stage number set by the base call is needed by LoadAnimations,
		// and FindComponents must fill bossAnim before SetConstentInfos uses it.
		base.InitStageInfo(stage);
		FindComponents();
		SetConstentInfos();
	}
	
	/// <summary>
	/// Members: Finds all the components used in this script.
	/// </summary>
	protected override void FindComponents()
	{
		base.FindComponents();
		bossAnim = transform.FindChild("boss_em_anim").GetComponent<EasyMotion2D.SpriteAnimation>();
		
		LoadAnimations();
	}
	
	private void LoadAnimations()
	{
		// Integer division of the stage number selects the boss from the table; for example, stage
		// 20 gives 2 and stage 15 gives 1.
		int stage = Stage_Num / 10;
		int bossID = BigMapInfoTable.GetStageBossId(stage);
		
		AnimationGroup data = Resources.Load<AnimationGroup>("AnimationGroup/Enemy2/Enemy_" + bossID);
		if (data != null) {
			CAnimationGroup[] animList = data.mAnimationGroup.ToArray();
			foreach (CAnimationGroup info in animList) {
				// Only the clip named Idle is added; the rest of the group is ignored.
				if (info.mAnimationName == idle_anim_name) {
					bossAnim.AddClip (info.mAnimationClip, idle_anim_name);
					break;
				}
			}
		}
		else {
			Debug.LogError("Can not find the animation group of Enemy_" + bossID + " !!!");
		}
	}
	
	
	/// <summary>
	/// Refreshs the child objects according to 'Stage_Num'.
	/// </summary>
	protected override void SetConstentInfos()
	{
		base.SetConstentInfos();
		
		if (isUnlocked()) {
			bossAnim.GetComponent<EasyMotion2D.SpriteRenderer>().color = Color.white;
		}
		else {
			bossAnim.GetComponent<EasyMotion2D.SpriteRenderer>().color = Color.black;
		}
		
		bossAnim.Play(idle_anim_name);
		
		// Only stage 30 has its boss sprite lowered, by 20 units.
		if (Stage_Num == 30) {
			Vector3 oldPos = bossAnim.transform.localPosition;
			bossAnim.transform.localPosition = new Vector3(oldPos.x, oldPos.y - 20.0f, oldPos.z);
		}
	}
	
}
