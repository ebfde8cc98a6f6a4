/*
 * Shows or removes a tip effect on a menu button, depending on whether a subclass reports a
 * change. Start runs OnStart, which calls CheckToChangeInfo. That method spawns the tip prefab as
 * a child when needed, or destroys an existing one. Subclasses override HasSomethingChanged, which
 * returns false here, and may call CheckToChangeInfo again later.
 */
using UnityEngine;

/// <summary>
/// Base button in main menu to check when send tip to it.
/// </summary>
public class BaseButtonWithTip : MonoBehaviour {

	public enum ButtonType{
		Achieve,
		Lottery,
		Store
	};

	public ButtonType btnType;

	protected GameObject tip_obj;

	public Vector3 tip_obj_pos = new Vector3(60, 40, 0);

	void Start () {
		OnStart();
	}

	protected virtual void OnStart() {
		CheckToChangeInfo();
	}

	public void CheckToChangeInfo(){
		if(HasSomethingChanged())
		{
			PlayTipAnim();
		}else{
			HideTip();
		}
	}
		
	protected virtual bool HasSomethingChanged(){
		return false;
	}

	protected void PlayTipAnim(){
		// HideTip destroys the tip without clearing the field, but Unity's null comparison treats
		// a destroyed object as null, so the tip is created again here. Store buttons get the New
		// effect; other buttons get the Info effect.
		if(tip_obj == null)
		{
			GameObject perfab;
            if (btnType == ButtonType.Store)
			    perfab = Resources.Load<GameObject>("FX/FX_Tip_New");
            else
                perfab = Resources.Load<GameObject>("FX/FX_Tip_Info");

            tip_obj = Instantiate(perfab) as GameObject;

            tip_obj.transform.parent = transform;
            tip_obj.transform.localScale = Vector3.one;
            tip_obj.transform.localPosition = tip_obj_pos;
		}

		tip_obj.SetActive(true);
	}

	protected void HideTip(){
		if(tip_obj != null)
		{
			Destroy(tip_obj);
		}
	}

	
}
