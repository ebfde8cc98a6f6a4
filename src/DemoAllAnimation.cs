/*
 * Builds an enemy animation viewer under mCamera. ShowTheme lays out one row of enemies from a
 * theme, each playing its first clip. Clicking one calls CreateShowingEnemy, which lays out a
 * second row with every clip of that enemy and its name. Both rows are instances of Prefab and
 * rely on its DemoSelectAnimation component. The OnGUI arrows step through themes 1 to 7 and wrap
 * at either end.
 */
using UnityEngine;
using System.Collections.Generic;


public class DemoAllAnimation : MonoBehaviour 
{
	public GameObject Prefab;
	public Camera mCamera;
	/// <summary>
	/// Theme n uses row n-1, so themes run 1 to 7 and each row holds the enemy ids for that theme.
	/// Every id must have an AnimationGroup asset at AnimationGroup/Enemy2/Enemy_&lt;id&gt;.
	/// </summary>
	private int[][] mAnimationGroup = {
		new int[]{ 1, 2, 101, 3, 4, 5, 6, 7, 8},
		new int[]{ 9, 10,201, 11, 12, 13, 14, 15, 16, 17},
		new int[]{ 18, 19, 20, 21, 22, 23, 24, 25,301},
		new int[]{ 26, 27, 28, 29, 30, 31, 32, 33 },
		new int[]{ 34, 35, 36, 37, 38, 39, 40, 41, 42},
		new int[]{ 43, 44, 45, 46, 47, 48, 49, 50, 51 },
		new int[]{ 52, 53, 54, 55, 56, 57, 58, 59, 60,701,61}
	};
	public List<GameObject> mShowingList = new List<GameObject>();
	public List<GameObject> mShowingEnemy = new List<GameObject>();
	private int mShowTheme = 1;

	/// <summary>
	/// Gives the x of the first item so that a row of count items spaced pitch apart is centred on
	/// 0. For example, 9 items at pitch 80 start at -320 and end at 320.
	/// </summary>
	float GetStartX( int count, float pitch )
	{
		return (-pitch/2)*(count-1);
	}
	
	void Start () 
	{
		ShowTheme( 1 );
	}
	
	void ShowTheme( int theme = 1 )
	{
		if( mShowingList != null )
		{
			for( int i = 0; i < mShowingList.Count; i++ )
			{
				Destroy(mShowingList[i]);
			}
		}
		// Both rows are cleared, because an enemy row from the previous theme would no longer
		// match the new selection row.
		mShowingList.Clear();
		
		if( mShowingEnemy != null )
		{
			for( int i = 0; i < mShowingEnemy.Count; i++ )
			{
				Destroy(mShowingEnemy[i]);
			}
		}
		mShowingEnemy.Clear();
		
		
		int count = mAnimationGroup[theme-1].Length;
		float mPitch = 80;
		float mStart = GetStartX( count, mPitch );
		
		for( int i=0; i < count; i++ )
		{
			int enemyId = mAnimationGroup[theme-1][i];
			GameObject go = CreateEnemy( mStart + i * mPitch, 100 );
			// Update reads the id back from this name, so the "Select_<id>" form must stay in step
			// with the parsing there.
			go.name = "Select_" + mAnimationGroup[theme-1][i].ToString();
			// Init has to run before the prefab's Start, which happens later in the frame, or the
			// clip is never added.
			go.GetComponent<DemoSelectAnimation>().Init( Resources.Load<AnimationGroup>("AnimationGroup/Enemy2/Enemy_" + enemyId.ToString()).mAnimationGroup[0].mAnimationClip );
			go.transform.localScale = new Vector3( 0.3f,0.3f,1);
			mShowingList.Add(go);
		}
	}
	
	//创建显示列表
	void CreateShowingList()
	{
	
	}
	void CreateShowingEnemy( int enemyID )
	{
		if( mShowingEnemy != null )
		{
			for( int i = 0; i < mShowingEnemy.Count; i++ )
			{
				Destroy(mShowingEnemy[i]);
			}
		}
		mShowingEnemy.Clear();
		
		// The clicked id is looked up again here, so a name that does not match a loaded asset
		// fails at this point.
		AnimationGroup group =  Resources.Load<AnimationGroup>("AnimationGroup/Enemy2/Enemy_" + enemyID.ToString());
		int count = group.mAnimationGroup.Count;
		float mPitch = 150;
		float mStart =  GetStartX( count, mPitch );
		
		for( int i=0; i < count; i++ )
		{
			GameObject go = CreateEnemy( mStart + i * mPitch, -150 );
			go.name = "Show_" + enemyID + "_" + i;
			// Unlike the selection row, each item also gets the clip's name for its label.
			go.GetComponent<DemoSelectAnimation>().Init( group.mAnimationGroup[i].mAnimationClip , group.mAnimationGroup[i].mAnimationName );
			go.transform.localScale = new Vector3(0.7f,0.7f,1);
			mShowingEnemy.Add(go);
		}
	}
	
	GameObject CreateEnemy( float x, float y )
	{
		GameObject go = (GameObject)Instantiate(Prefab);
		go.transform.parent = mCamera.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3( x, y, 0);
		go.SetActive(true);
		return go;
	}
	
	void Update () 
	{
		if( Input.GetMouseButtonDown(0))
		{
			// Only objects whose names start with "Select_" react to a click, so clicking the
			// lower row does nothing.
			GameObject go = AutoScale.GetTouchObject(mCamera);
			if( go && go.name.StartsWith("Select_"))
			{
				string[] name = go.name.Split('_');
				CreateShowingEnemy( int.Parse( name[1]) );
			}
		}
	}
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 10, (Screen.width/10), (Screen.height/10)), "<---"))
		{
			mShowTheme--;
			// The theme wraps around, from 1 back to 7 and from 7 to 1.
			if( mShowTheme < 1 )
				mShowTheme = 7;
			ShowTheme( mShowTheme );
		}
		if (GUI.Button(new Rect(Screen.width*9/10-10, 10, (Screen.width/10), (Screen.height/10)), "--->"))
		{
			mShowTheme++;
			if( mShowTheme > 7 )
				mShowTheme = 1;
			ShowTheme( mShowTheme );
		}
	}
}
