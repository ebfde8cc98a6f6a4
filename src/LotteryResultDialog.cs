/*
 * Plays the reward reveal after a draw: one or two effect sprites fly from a given transform to
 * the result slots, play their appear and idle clips, then fill in each slot's icon and amount and
 * fade it in. SetResult is the entry point; on its first call it caches the slot widgets and
 * builds both effect objects, whose clips are registered under the Fx_State names. ShowAnimately
 * chooses the layout, and ShowObject_1 and ShowObject_2 each run the same timed sequence on their
 * own slot. OnDisable stops the effects and sets both slots' alpha to zero, so the next reveal
 * starts hidden.
 */
using UnityEngine;
using System.Collections;

using EasyMotion2D;

public class LotteryResultDialog : MonoBehaviour 
{

#region Gui Components
	private UIWidget pos_1;
	private UISprite obj_icon_1;
	private UILabel obj_amount_1;
	
	private UIWidget pos_2;
	private UISprite obj_icon_2;
	private UILabel obj_amount_2;

	private bool hasFoundComp = false;
	
	#endregion

#region Local Fields
	private SpriteAnimationControl animController_1;
	private SpriteAnimationControl animController_2;
	
	private SpriteAnimation animComp_1;
	private SpriteAnimation animComp_2;
	
	private GameObject fx_result_obj1;
	private GameObject fx_result_obj2;

	public UIAtlas iconAtlas;
	
	private const int ResultSpriteRenderQ = 3250;
	private bool hasInitAnimComp = false;

	/// <summary>
	/// Through ToString, the enum names serve as the clip keys Move, Appear and Idle.
	/// </summary>
	private enum Fx_State
	{
		Move = 1,
		Appear = 2,
		Idle = 3
	}
	#endregion



	/// <summary>
	/// Finds the gui components.
	/// </summary>
	private void FindComponents()
	{
		Transform contents = transform.FindChild("Contents");
		
		pos_1 = contents.FindChild("pos_1").GetComponent<UIWidget>();
		obj_icon_1 = pos_1.transform.FindChild("object_icon").GetComponent<UISprite>();
		obj_amount_1 = pos_1.transform.FindChild("object_amount").GetComponent<UILabel>();
		
		pos_2 = contents.FindChild("pos_2").GetComponent<UIWidget>();
		obj_icon_2 = pos_2.transform.FindChild("object_icon").GetComponent<UISprite>();
		obj_amount_2 = pos_2.transform.FindChild("object_amount").GetComponent<UILabel>();
	}



	private void InitAnimation()
	{
		//加载Prefab
		GameObject resultObj = Resources.Load<GameObject>("FX/FX_Lottery_Result");
		
		//加载动画资源
		SpriteAnimationClip[] animClips = Resources.LoadAll<SpriteAnimationClip>("FX/Animations/Lottery_Box_Clip/Result");
		
		//第一个物品的特效
		fx_result_obj1 = Instantiate(resultObj) as GameObject;
		fx_result_obj1.transform.parent = transform;
		fx_result_obj1.transform.localScale = Vector3.one;
		// The render queue is set on the child named New Game Object, adding a RenderQueueSetting
		// if the prefab lacks one; if that child is missing, only a log line is written.
		Transform trans1 = fx_result_obj1.transform.FindChild("New Game Object");
		if (trans1 != null)
		{
			RenderQueueSetting meshRQ = trans1.GetComponent<RenderQueueSetting>();
			if (meshRQ == null)
			{
				meshRQ = trans1.gameObject.AddComponent<RenderQueueSetting>();
			}
			meshRQ.RenderQueue = ResultSpriteRenderQ;
		}
		else
		{
			Debug.Log("Can not find MeshRender.");
		}
		
		animComp_1 = fx_result_obj1.GetComponent<SpriteAnimation>();
		animController_1 = fx_result_obj1.GetComponent<SpriteAnimationControl>();
		
		//第二个物品的特效
		fx_result_obj2 = Instantiate(resultObj) as GameObject;
		fx_result_obj2.transform.parent = transform;
		fx_result_obj2.transform.localScale = Vector3.one;
		Transform trans2 = fx_result_obj2.transform.FindChild("New Game Object");
		if (trans2 != null)
		{
			RenderQueueSetting meshRQ = trans2.GetComponent<RenderQueueSetting>();
			if (meshRQ == null)
			{
				meshRQ = trans2.gameObject.AddComponent<RenderQueueSetting>();
			}
			meshRQ.RenderQueue = ResultSpriteRenderQ;
		}
		else
		{
			Debug.Log("Can not find MeshRender.");
		}
		
		animComp_2 = fx_result_obj2.GetComponent<SpriteAnimation>();
		animController_2 = fx_result_obj2.GetComponent<SpriteAnimationControl>();
		
		// Clips are sorted into the three states by file-name prefix and added to both effects; a
		// clip that matches none of the prefixes is ignored.
		foreach (SpriteAnimationClip clip in animClips)
		{
			if (clip.name.StartsWith("move"))
			{
				animComp_1.AddClip(clip, Fx_State.Move.ToString());
				animComp_2.AddClip(clip, Fx_State.Move.ToString());
			}
			else if (clip.name.StartsWith("appear"))
			{
				animComp_1.AddClip(clip, Fx_State.Appear.ToString());
				animComp_2.AddClip(clip, Fx_State.Appear.ToString());
			}
			else if (clip.name.StartsWith("idle"))
			{
				animComp_1.AddClip(clip, Fx_State.Idle.ToString());
				animComp_2.AddClip(clip, Fx_State.Idle.ToString());
			}
		}
		
		// Both effects stay inactive until ShowObject_1 or ShowObject_2 positions and enables
		// them.
		fx_result_obj1.SetActive(false);
		fx_result_obj2.SetActive(false);
	}


	/// <summary>
	/// Sets the result.
	/// </summary>
	/// <param name="lotteryObj">奖品（null表示没得）.</param>
	/// <param name="replaceGold">兑换的金币.</param>
	public void SetResult(StoreLotteryData lotteryObj, int replaceGold, int stableGoldBonus, Transform fromPos)
	{
		// This lazy setup must come before the coroutines, because they read pos_1, pos_2 and both
		// effect objects.
		if (!hasFoundComp)
		{
			FindComponents();
			hasFoundComp = true;
		}
		
		if (!hasInitAnimComp)
		{
			InitAnimation();
			hasInitAnimComp = true;
		}
		
		//设置
		StartCoroutine(ShowAnimately(lotteryObj, replaceGold, stableGoldBonus, fromPos));
	}

	//依次展示结果
	private IEnumerator ShowAnimately(StoreLotteryData lotteryObj, int replaceGold, int stableGoldBonus, Transform fromPos)
	{
		Vector3 startPos = transform.InverseTransformPoint(fromPos.position);
		startPos = new Vector3(startPos.x, startPos.y, -5f);
		float moveDuration = 0.3f;
		// With a prize, the prize goes to slot 1 and, after half the move time (0.15 s), gold id 1
		// with stableGoldBonus goes to slot 2. Without a prize, only the gold bonus is shown, in
		// slot 1.
		if (lotteryObj != null)
		{
			Vector3 targetPos1 = transform.InverseTransformPoint(pos_1.transform.position);
			int bonusId = lotteryObj.Object_ID;
			int bonusAmount = lotteryObj.Amount;

			StartCoroutine(ShowObject_1(bonusId,bonusAmount, startPos, targetPos1, moveDuration));
			yield return new WaitForSeconds(moveDuration * 0.5f);
			Vector3 targetPos2 = transform.InverseTransformPoint(pos_2.transform.position);
			int goldId = 1;
			int goldAmount = stableGoldBonus;
			StartCoroutine(ShowObject_2(goldId, goldAmount,  startPos, targetPos2, moveDuration));
		}
		else
		{
			Vector3 targetPos1 = transform.InverseTransformPoint(pos_1.transform.position);
			int goldId = 1;
			int goldAmount = stableGoldBonus;
			StartCoroutine(ShowObject_1(goldId, goldAmount,  startPos, targetPos1, moveDuration));
		}
		yield return null;
	}

	private IEnumerator ShowObject_1(int objectId, int amount,  Vector3 startPos, Vector3 targetPos, float duration)
	{
		fx_result_obj1.transform.localPosition = startPos;
		fx_result_obj1.SetActive(true);
		
		// Sequence: the Move clip plays while the effect tweens to the slot over duration, then
		// Appear plays with the icon swapped. After that clip's length, Idle plays and the UI slot
		// fades to alpha 1 over the same duration.
		animController_1.Play(Fx_State.Move.ToString());
		
		TweenPosition.Begin(fx_result_obj1, duration, targetPos);
		yield return new WaitForSeconds(duration);
		
		animController_1.Play(Fx_State.Appear.ToString());
		
		ChangeResultSprite(fx_result_obj1, objectId); //改变贴图
		// The wait uses the Appear clip's own length, so editing that clip changes the reveal
		// timing.
		yield return new WaitForSeconds(animComp_1[Fx_State.Appear.ToString()].length);  //动画时间
		
		animController_1.Play(Fx_State.Idle.ToString());
		
		SetObjectIcon(obj_icon_1, objectId);
		obj_amount_1.text = "x" + amount;

		TweenAlpha.Begin(pos_1.gameObject, duration, 1f);
	}

	private IEnumerator ShowObject_2(int objectId, int amount, Vector3 startPos, Vector3 targetPos, float duration)
	{
		fx_result_obj2.transform.localPosition = startPos;
		fx_result_obj2.SetActive(true);
		
		// Same sequence as ShowObject_1, but on the second effect and slot.
		animController_2.Play(Fx_State.Move.ToString());
		
		TweenPosition.Begin(fx_result_obj2, duration, targetPos);
		yield return new 	WaitForSeconds(duration);
		
		animController_2.Play(Fx_State.Appear.ToString());
		ChangeResultSprite(fx_result_obj2, objectId);
		yield return new WaitForSeconds(animComp_2[Fx_State.Appear.ToString()].length);
		
		animController_2.Play(Fx_State.Idle.ToString());
		
		SetObjectIcon(obj_icon_2, objectId);
		obj_amount_2.text = "x" + amount;

		TweenAlpha.Begin(pos_2.gameObject, duration, 1);
	}

#region 设置UI
	private void SetObjectIcon(UISprite icon, int objID)
	{
		icon.spriteName = GlobalVar.GetObjectIconName(objID);
	}

	private void ChangeResultSprite(GameObject animObj,  int id)
	{
		string changeName = "Icon";
		string iconStr = string.Empty;
		// Ids above 3 use the shared icon lookup, and ids 1 to 3 map to dedicated lottery sprites.
		if (id > 3)
		{
			iconStr = GlobalVar.GetObjectIconName(id);
		}
		else if (id == 1)
		{
			iconStr = "icon_lottery_gold";
		}
		else if (id == 2)
		{
			iconStr = "icon_lottery_oil";
		}
		else if (id == 3)
		{
			iconStr = "icon_lottery_jewel";
		}
		DefensePirateTool.ChangeAvatar(animObj, changeName, iconAtlas, iconStr, 216f);
	}
#endregion


	private void OnDisable()
	{
		// Skipped until SetResult has run its setup, because the controllers, effects and slot
		// widgets are null before then.
		if (!hasFoundComp || !hasInitAnimComp) return;
		animController_1.Stop();
		animController_2.Stop();
		
		fx_result_obj1.SetActive(false);		
		fx_result_obj2.SetActive(false);
		// Zero alpha keeps the slots hidden until the next reveal fades them back in.
		pos_1.alpha = 0;
		pos_2.alpha = 0;
	}
}
