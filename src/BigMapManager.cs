/*
 * Builds a horizontally scrolling level map from table data and moves an NGUI panel so that a
 * chosen stage, or the next or previous area dock, sits at the panel origin. Awake finds the panel
 * and scroll view and calls CreateMap, which spawns the areas and stages and records each stage
 * transform under its running stage number. The first Update centres the map on the current stage.
 * The area buttons then start a short iTween that calls ChangeMapPos every frame and
 * CheckButtonState at the end. Every move goes through SetMapPanelToPos, which clamps x and keeps
 * the clip offset opposite the panel position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BigMap manager: control the whole map.
/// It can set the map panel to any area or stage. (by calling: 'SetMapToStage(int stage)')
/// It also can move to previous area / next area with a animation effect. (by calling: 'SetToLastArea()' or 'SetToNextArea()')
/// </summary>

public class BigMapManager : MonoBehaviour {

	private UIPanel mapPanel;
	private UIScrollView scrollView;
	
	private UITexture background;
	
	/// <summary>
	/// Maps a stage number, counted from 1 across all areas, to its stage transform. It is created
	/// and filled only in CreateMap, so position lookups need Awake to have run first.
	/// </summary>
	Dictionary<int, Transform> StageTransDic;
	private bool hasInitPos = false;
	
	// 4 areas dock.
	int[] AreaDock = new int[]{1, 11, 21, 30};
	
	public Transform left_btn;
	public Transform right_btn;
	
	/// <summary>
	/// Clamp bounds for the panel's local x in SetMapPanelToPos. GetCurDirection treats any x
	/// within 0.01 of them as being at an end.
	/// </summary>
	private float Min_Pos_X = -12121f;   // move left to the end;
	private float Max_Pos_X = 3f;   // move right to the end;
	
	private void Awake()
	{
		if (mapPanel == null) {
			mapPanel = gameObject.GetComponent<UIPanel>();
		}
		if (scrollView == null) {
			scrollView = gameObject.GetComponent<UIScrollView>();
		}

		CreateMap();
		hasInitPos = false;
	}

	void Update()
	{
		// Runs once, on the first frame, after every object's Awake and Start have run, rather
		// than in Awake itself.
		if (!hasInitPos)
		{
			SetMapToStage(GlobalVar.CurStageNum);
			CheckButtonState();
			hasInitPos = true;
		}
	}
	
	
	
	/// <summary>
	/// Set when a slide starts and cleared by StopTweenAnim after the same 0.3 s, so presses during
	/// a slide are ignored.
	/// </summary>
	bool tweenIsPlaying = false;
	
	/// <summary>
	/// Sets to last area, start a animation.
	/// </summary>
	public void SetToLastArea()
	{
		if (tweenIsPlaying){
			return;
		}
		Vector3 curPos = mapPanel.transform.localPosition;
		// -1 means the panel already sits at Max_Pos_X, so there is nowhere further to go this
		// way.
		if (GetCurDirection(curPos) == -1) {
			return;
		}
		Vector3 targetPos = getTargetPos(true, curPos);
		float animTime = 0.3f;
		// Only x is tweened; ChangeMapPos rebuilds the position with y and z at 0 on every step,
		// and CheckButtonState runs once the tween completes.
		iTween.ValueTo(gameObject, iTween.Hash("from", curPos.x, "to", targetPos.x, "time", animTime, "easeType", "easeOutCubic", "OnUpdate", "ChangeMapPos", "onComplete", "CheckButtonState"));
		tweenIsPlaying = true;
		Invoke("StopTweenAnim", animTime);
	}
	
	/// <summary>
	/// Sets to next area, start a animation.
	/// </summary>
	public void SetToNextArea()
	{
		if (tweenIsPlaying){
			return;
		}
		Vector3 curPos = mapPanel.transform.localPosition;
		// 1 means the panel already sits at Min_Pos_X.
		if (GetCurDirection(curPos) == 1) {
			return;
		}
		Vector3 targetPos = getTargetPos(false, curPos);
		float animTime = 0.3f;
		iTween.ValueTo(gameObject, iTween.Hash("from", curPos.x, "to", targetPos.x, "time", animTime, "easeType", "easeOutCubic", "OnUpdate", "ChangeMapPos", "onComplete", "CheckButtonState"));
		tweenIsPlaying = true;
		Invoke("StopTweenAnim", animTime);
	}
	
	private void StopTweenAnim()
	{
		tweenIsPlaying = false;
	}
	
	private void ChangeMapPos(float x)
	{
		SetMapPanelToPos(new Vector3(x, 0, 0));
	}
	
	
	/// <summary>
	/// Checks the button state, exit left btn if in area 4th, and so on.
	/// This method need be called when the move action end.
	/// </summary>
	public void CheckButtonState()
	{
		// Hides only the button that points toward the end the panel has reached and shows the
		// other; both buttons are shown when the panel is between the ends.
		Vector3 curPos = mapPanel.transform.localPosition;
		if (GetCurDirection(curPos) == 1) {
			right_btn.gameObject.SetActive(false);
			left_btn.gameObject.SetActive(true);
		}
		else if (GetCurDirection(curPos) == -1) {
			left_btn.gameObject.SetActive(false);
			right_btn.gameObject.SetActive(true);
		}
		else {
			left_btn.gameObject.SetActive(true);
			right_btn.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Dock targets are the negated positions of the dock stages. Going left scans the docks from
	/// last to first and returns the first target greater than the current x; going right scans
	/// from first to last and returns the first target smaller. With targets 0, -4000, -8000 and x
	/// at -5000, left gives -4000 and right gives -8000.
	/// </summary>
	private Vector3 getTargetPos(bool toLeft, Vector3 curPos)
	{
		Vector3 targetPos = new Vector3();
		
		if (toLeft) {
			for (int i = AreaDock.Length - 1; i >= 0; i--) {
				targetPos = -GetStageRealPos(AreaDock[i]);
				if (curPos.x < targetPos.x) {
					return targetPos;
				}
			}
		}
		else {
			for (int i = 0; i < AreaDock.Length; i++) {
				targetPos = -GetStageRealPos(AreaDock[i]);
				if (curPos.x > targetPos.x) {
					return targetPos;
				}
			}
		}
		
		// If no dock qualifies, the last candidate tried is returned: the first dock when going
		// left, the last dock when going right.
		Debug.LogError("Can not find the target pos.");
		return targetPos;
	}
	
	private int GetCurDirection(Vector3 curPos)
	{
		// Returns 1 at the Min_Pos_X end, -1 at the Max_Pos_X end and 0 in between. The 0.01
		// margin absorbs float error after clamping and tweening.
		if (curPos.x <= Min_Pos_X + 0.01f) {
			return 1;
		}
		if (curPos.x >= Max_Pos_X - 0.01f) {
			return -1;
		}
		return 0;
	}
	
	
	
	
	
	/// <summary>
	/// Sets to stage, means the map panel will show this 'stage' at the center of the screen.
	/// </summary>
	public void SetMapToStage(int stage)
	{
		if (!StageTransDic.ContainsKey(stage)) {
			Debug.Log("Can not find the target 'stage' transform!");
			return;
		}
		// Moving the panel by the negated stage position brings the stage to the panel origin,
		// within the clamp.
		Vector3 pos = GetStageRealPos(stage);
		
		SetMapPanelToPos(new Vector3(-pos.x, 0, 0));
	}
	
	/// <summary>
	/// Each stage is a child of its area object, so its position inside the stages container is its
	/// own local position plus its area's. An unknown stage logs an error and gives zero.
	/// </summary>
	private Vector3 GetStageRealPos(int stage)
	{
		if (!StageTransDic.ContainsKey(stage)) {
			Debug.LogError("The 'stage' is out of range...");
			return Vector3.zero;
		}
		// 'stage' local pos + 'area' local pos = the real pos of stage
		return StageTransDic[stage].localPosition + StageTransDic[stage].parent.localPosition;
	}

	private void SetMapPanelToPos(Vector3 pos)
	{
		// Clamping here bounds every move, whether it comes from SetMapToStage or from a tween
		// step.
		pos = new Vector3(Mathf.Clamp(pos.x, Min_Pos_X, Max_Pos_X), pos.y, pos.z);
		mapPanel.transform.localPosition = pos;
		
		// The clip offset is set to the opposite of the panel offset, so the visible window stays
		// fixed on screen while the content moves under it.
		mapPanel.clipOffset = new Vector2(-pos.x, -pos.y);
		scrollView.UpdateScrollbars();
	}
	
	
	/*Create Map*/
	
	/// <summary>
	/// Creates the big map.
	/// </summary>
	private void CreateMap()
	{
		// Expects children named Stages and background. The areas and the end stone are parented
		// to Stages.
		Transform stageParent = this.transform.FindChild ("Stages");
		background = this.transform.FindChild("background").GetComponent<UITexture>();
		
		//Load Map Parts
		string commonPre = "GUI/Prefabs/Map/";
		
		GameObject areaStagePrefab;
		
		//Read mapinfo
		Vector3 area_scale = BigMapInfoTable.GetVector3Info(BigMapInfoTable.Vector3Type.Sprite_Scale);
		Vector3 area1_Pos = BigMapInfoTable.GetVector3Info(BigMapInfoTable.Vector3Type.Area1_Pos);
		float area_width = BigMapInfoTable.GetFloatInfo(BigMapInfoTable.FloatType.Area_Width);
		int totalStage = 0;
		StageTransDic = new Dictionary<int, Transform>();

		//Create Map
		//4 area
		for (int i = 1; i <= BigMapInfoTable.GetIntInfo(BigMapInfoTable.IntType.Area_Count); ++i) {
			//Create Area
			GameObject area = new GameObject("Area_" + (i));
			area.transform.parent = stageParent;
			area.transform.localScale = new Vector3(1, 1, 1);
			// Areas are laid out in a row, each one Area_Width along from the previous, starting
			// at Area1_Pos.
			area.transform.localPosition = new Vector3(area1_Pos.x + (i - 1) * area_width, area1_Pos.y, area1_Pos.z);
			
			//Add AreaSprite
			areaStagePrefab = Resources.Load<GameObject>(commonPre + "area_stage");	
			// The same area_stage prefab is instantiated twice per area, once for the area picture
			// and once for its name; the two differ only in sprite name and position.
			GameObject areaSprite = GameObject.Instantiate(areaStagePrefab) as GameObject;
			areaSprite.name = "area_stage";
			areaSprite.transform.parent = area.transform;
			areaSprite.transform.localPosition = BigMapInfoTable.GetVector3Info(BigMapInfoTable.Vector3Type.Area_Sprite_Pos);
			UISprite areaSpriteUiSprite = areaSprite.GetComponent<UISprite>();
			areaSpriteUiSprite.spriteName = "stage_area_" + i;
			// MakePixelPerfect sizes the sprite from its atlas image, and the table scale is
			// applied after it.
			areaSpriteUiSprite.MakePixelPerfect();
			areaSprite.transform.localScale = area_scale;
			
			//Add AreaName
			GameObject areaName = GameObject.Instantiate(areaStagePrefab) as GameObject;
			areaName.name = "area_name";
			areaName.transform.parent = area.transform;
			areaName.transform.localPosition = BigMapInfoTable.GetVector3Info(BigMapInfoTable.Vector3Type.Area_Name_Pos);
			UISprite areaNameUiSprite = areaName.GetComponent<UISprite>();
			areaNameUiSprite.spriteName = "name_area_" + i;
			areaNameUiSprite.MakePixelPerfect();
			// One depth above the area picture, so the name draws on top.
			areaNameUiSprite.depth = areaSpriteUiSprite.depth + 1;
			areaNameUiSprite.transform.localScale = new Vector3(1, 1, 1);
			
			//Add helper stones
			GameObject helperStone = Resources.Load<GameObject>(commonPre + "Stones_" + i);
			GameObject helperStoneObj = GameObject.Instantiate(helperStone) as GameObject;
			helperStoneObj.transform.parent = area.transform;
			helperStoneObj.transform.localScale = new Vector3(1, 1, 1);
			helperStoneObj.transform.localPosition = new Vector3(0, 0, 0);
			
			//Create stages
			for (int j = 1; j <= BigMapInfoTable.GetIntInfo(BigMapInfoTable.IntType.Stage_Count); ++j) {
				
				//Load stage part
				bool isBoss = (j == BigMapInfoTable.GetIntInfo(BigMapInfoTable.IntType.Stage_Count));
				GameObject stageObj = null;
				// The last stage of each area uses the boss prefab and its BossStage component;
				// all other stages use CommonStage.
				if (isBoss == true){
					stageObj = Resources.Load<GameObject>(commonPre + "Boss_Stage");
				}
				else {
					stageObj = Resources.Load<GameObject>(commonPre + "Stage");
				}
				GameObject stage = GameObject.Instantiate(stageObj) as GameObject;
				
				// Stage numbers continue across areas. With Stage_Count 10, the first stage of
				// area 2 becomes stage 11. These numbers are the dictionary keys and are passed to
				// InitStageInfo.
				++totalStage;
				stage.name = "Stage_" + totalStage;
				
				stage.transform.parent = area.transform;
				stage.transform.localScale = new Vector3(1, 1, 1);
				stage.transform.localPosition = BigMapInfoTable.GetStagePos(j);
				
				StageTransDic.Add(totalStage, stage.transform);
				
				if (isBoss) {
					stage.GetComponent<BossStage>().InitStageInfo(totalStage);
				}
				else {
					stage.GetComponent<CommonStage>().InitStageInfo(totalStage);
				}
			}
		}
		
		//add ending stone
		GameObject endingStone = Resources.Load<GameObject>(commonPre + "End_Stone");
		GameObject endingStoneObj = GameObject.Instantiate(endingStone) as GameObject;
		endingStoneObj.name = endingStone.name;
		endingStoneObj.transform.parent = stageParent;
		endingStoneObj.transform.localScale = new Vector3(1, 1, 1);
		endingStoneObj.transform.localPosition = BigMapInfoTable.GetVector3Info(BigMapInfoTable.Vector3Type.End_Stone_Pos);
		
		//Init background
		float bgWidth = BigMapInfoTable.GetFloatInfo(BigMapInfoTable.FloatType.BG_Width);
		// Only the width comes from the table; the background keeps its current height.
		background.SetDimensions((int)bgWidth, background.height);
	}
}
