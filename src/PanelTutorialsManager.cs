/*
 * Drives an on-screen tutorial overlay made of a black mask texture with a clear hole cut over a
 * target, a pointing finger, a drag-finger animation, a tip label and a collider that blocks
 * clicks. ShowTutorial skips names Saver already records as passed, clears the overlay, builds a
 * TutorialStep from the name and calls its Start. Update then forwards each frame to that step.
 * OnClickCollider ends the current step and, if names were queued with PushTutorial, shows the
 * next one half a second later. The mask texture is created in Awake, so the hole methods need
 * Awake to have run first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PanelTutorialsManager:MonoBehaviour {
	/// <summary>
	/// The mask is 80x60 pixels and each pixel covers 16 panel units, so it spans 1280x960 units,
	/// the same size the steps pass to SetCollider.
	/// </summary>
	private const int Mask_Width = 80;
	private const int Mask_Height = 60;
	private const int Mask_Scale = 16;
	
	public UILabel Label_Tips;
	public GameObject Finger;
	public GameObject Texture_Spirit;
	public GameObject mCollider;
	public GameObject DragFinger;
	public UITexture Texture_Mask;
	public UIPanel Panel_Tutorial;
	
	private Texture2D mTextureMask;
	private Color mAlpha0 = new Color(0,0,0,0);
	private Color mBlack =new Color(0,0,0,1);
	
	private OOFormArray mTextArray;
	
	private TutorialStep mCurrentStep;
	
	private Queue <string> mTutorialQueue = new Queue<string>();
	
	
	
	/// <summary>
	/// Holds the last rect given to DigHole so RefillHole can paint it black again. It starts as a
	/// zero-size rect, so a RefillHole before any DigHole paints no pixels.
	/// </summary>
	private Rect mDigRect = new Rect();
	
	
	public static bool HasPassedFirstTutorial(){
		return Saver.Instance.HasPassedTutorial("HasPlayTutorial");
	}
	
	/// <summary>
	/// An empty name means the currently loaded scene. The result is true when GlobalModule reports
	/// a non-empty next tutorial name.
	/// </summary>
	public static bool HasSceneTutorial(string sceneName =""){
		
		
		if(sceneName == string.Empty){
			sceneName = Application.loadedLevelName;
		}
		
		return  GlobalModule.Instance.GetNextTutorial(sceneName)!= string.Empty;
	}
	
	public static void FinishPlayTutorial(){
		Saver.Instance.AddNewTutorial("HasPlayTutorial");
	}
	
	public void HideAll(){
		Label_Tips.gameObject.SetActive(false);
		Finger.gameObject.SetActive(false);
		Texture_Spirit.SetActive(false);
		mCollider.SetActive(false);
		
		// The hole is refilled before the mask is hidden, so the next DigHole starts from an
		// all-black texture with only its own hole cut.
		RefillHole();
		
		Texture_Mask.gameObject.SetActive(false);
		DragFinger.gameObject.SetActive(false);
		
	}
	
	void Awake () {
		mTextureMask = new Texture2D(Mask_Width,Mask_Height);
		
		
		for(int i=0; i < Mask_Width ; i++){
			for(int j=0;j < Mask_Height  ; j++){
				mTextureMask.SetPixel(i,j,mBlack);
			}
		}
		
		mTextureMask.Apply();
		Texture_Mask.mainTexture = mTextureMask ;
		
		mTextArray = OOFormArray.ReadFromResources("Talk/Tutorial_Talk");
		
		Debug.Log("Awake Mask...");
	}
	
	void Start () {
		
		
		
	}
	
	void Update () {
		if(mCurrentStep != null){
			mCurrentStep.Update();
		}
		
	}
	
	/// <summary>
	/// GetStep resolves the name to a TutorialStep subclass. If no such type exists, mCurrentStep
	/// becomes null and nothing more runs, though HideAll has already cleared the overlay. mManager
	/// is set before Start because steps call back into the manager from Start.
	/// </summary>
	public void ShowTutorial(string tutorialName){
		
		if(Saver.Instance.HasPassedTutorial(tutorialName)){
			return ;
		}
		Debug.Log("Show tutorial Name...."+tutorialName);
		
		HideAll();
		
		mCurrentStep = TutorialStep.GetStep(tutorialName);
		
		if(mCurrentStep != null){
			mCurrentStep.mManager = this;
			mCurrentStep.Start();
		}
	}
	
	public void PushTutorial(string tutorialName){
		mTutorialQueue.Enqueue(tutorialName);
	}
	
	/// <summary>
	/// StepEnd runs before the queue check, so a step that calls PushTutorial in StepEnd is shown
	/// in the same call. mCurrentStep is not cleared here, so an ended step keeps getting Update
	/// until ClearStep runs or ShowTutorial replaces it.
	/// </summary>
	public void OnClickCollider(){
		if(mCurrentStep !=  null){
			mCurrentStep.StepEnd();
		}
		
		if(mTutorialQueue.Count > 0){
			StartCoroutine(DelayShowTutorial());	
		}
	}
	
	IEnumerator DelayShowTutorial(){
		yield return new WaitForSeconds(0.5f);
		ShowTutorial(mTutorialQueue.Dequeue());
	}
	
	public void ClearStep(){
		mCurrentStep = null;
	}
	
	
	//========================Labels=============================
	public void SetText(string text, Vector3 pos , bool tweenAlpha =true) {
		Label_Tips.transform.localPosition = new Vector3(pos.x,pos.y,-10);
		Label_Tips.gameObject.SetActive(true);
		Label_Tips.text = text;
		
		if(tweenAlpha){
			Label_Tips.GetComponent <TweenAlpha>().enabled = true;
		}else{
			Label_Tips.GetComponent <TweenAlpha>().enabled = false;
			Label_Tips.alpha = 1;
		}
	}
	
	/// <summary>
	/// Reads the key from the "Chinese" column of the Tutorial_Talk table and turns literal
	/// backslash-n pairs into real line breaks. Unlike SetText, it defaults to no alpha tween.
	/// </summary>
	public void SetTableText(string key, Vector3 pos , bool tweenAlpha =false) {
		string text = mTextArray.GetString("Chinese",key);
		text = text.Replace("\\n","\n");
		SetText(text,pos,tweenAlpha);
	}
	
	
	//=========================Finger==============================
	
	public void PointTraget(Vector3 pos, float angle){
		Finger.transform.localPosition = new Vector3(pos.x,pos.y,-2);
		Finger.gameObject.SetActive(true);
		Finger.transform.localEulerAngles = new Vector3(0,0,angle);
	}
	
	public void SetDragFinger(Vector3 from , Vector3 to, float duration = 1){
		DragFinger.transform.localPosition = from;
		TweenPosition tpos = DragFinger.GetComponent <TweenPosition>();
		tpos.from = from;
		tpos.to = to;
		tpos.PlayForward();
		tpos.duration = duration;
		DragFinger.gameObject.SetActive(true);
	}
	
	//=========================Colloder 防止点击==============================
	
	public void SetCollider(Vector3 pos,Vector3 size){
		BoxCollider box = mCollider.GetComponent <BoxCollider>();
		// Only x and y of pos are used; the box center's z is forced to 0.
		box.center = new Vector3(pos.x , pos.y ,0);
		box.size =size;
		mCollider.gameObject.SetActive(true);
	}
	
	//=========================Mask==============================
	//挖洞
	public void DigHole(Rect rect){
		Texture_Mask.gameObject.SetActive(true);
		FillHole(rect,mAlpha0);
		mDigRect = rect;
	}
	
	public void RefillHole(){
		FillHole(mDigRect,mBlack);
	}
	
	/// <summary>
	/// Maps a rect in panel units, centered on its x,y, onto mask pixels, truncating with each
	/// cast. Example: rect (0,0,160,320) gives beginX = 0 - 5 + 40 = 35, beginY = 0 - 10 + 30 = 20,
	/// width 10 and height 20. That paints columns 35..44 and rows 20..39.
	/// </summary>
	public void FillHole(Rect rect,Color color){
		int beginX = (int)(rect.x/Mask_Scale - rect.width/(Mask_Scale*2) + Mask_Width/2);
		int beginY = (int)(rect.y/Mask_Scale  - rect.height/(Mask_Scale*2) + Mask_Height/2);
		
		int WidthPixel = (int)(rect.width/Mask_Scale);
		int HeightPixel =(int) (rect.height/Mask_Scale);
		for(int i = beginX ; i < WidthPixel + beginX ; i++){
			for(int j = beginY ; j < HeightPixel + beginY ; j++){
				mTextureMask.SetPixel(i,j,color);
			}
		}
		
		mTextureMask.Apply();
	}
	
	//=========================Spirite==============================
	public void SetSpirite(Vector3 pos,Vector3 scale){
		Texture_Spirit.gameObject.SetActive(true);
		Texture_Spirit.transform.localPosition = pos;
		Texture_Spirit.transform.localScale = scale;
	}
	
	//================Utils==============================
	
	public Vector3 TransformLocalPosition(Vector3 pos){
		return Label_Tips.transform.parent.InverseTransformPoint(pos);
	}
}
