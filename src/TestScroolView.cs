/*
 * On the first Update only, sets the attached UIScrollView's drag amount to (0, 0.35). The mIsInit
 * flag makes it run once.
 */
using UnityEngine;

public class TestScroolView : MonoBehaviour 
{
	bool mIsInit = false;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( !mIsInit )
		{
			mIsInit = true;
			GetComponent<UIScrollView>().SetDragAmount(0, 0.35f, false);
		}
	}
}
