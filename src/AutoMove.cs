/*
 * Scrolls two transforms left every frame by moveTimePerScreen local units per second. Each one
 * snaps back to right_pos once its x reaches left_pos.x, so the pair loops endlessly.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour 
{
	//车移动的的终点和起点
	public Transform obj_1;
	public Transform obj_2;
	
	public Vector3 left_pos;
	public Vector3 right_pos;
	public float moveTimePerScreen = 5f;
	
	void Update()
	{
		if(obj_1 == null || obj_2 == null)
		{
			return;
		}
	
		obj_1.transform.localPosition -= new Vector3(Time.deltaTime * moveTimePerScreen, 0, 0);
        // Only the x of left_pos is compared, but the reset copies all three coordinates of
        // right_pos.
        if (obj_1.transform.localPosition.x <= left_pos.x)
        {
			obj_1.transform.localPosition = right_pos;
        }
		
		obj_2.transform.localPosition -= new Vector3(Time.deltaTime * moveTimePerScreen, 0, 0);
        if (obj_2.transform.localPosition.x <= left_pos.x)
        {
			obj_2.transform.localPosition = right_pos;
        }
	}
}
