/*
 * Moves moveObj along the path transforms with iTween, linear and looping forever, taking MoveTime
 * seconds per lap, and draws the same path as a gizmo in the editor. Nothing happens when path is
 * null or empty.
 */
using UnityEngine;

public class RotateByEllipse : MonoBehaviour
{
    public GameObject moveObj;
    public Transform[] path;

    public float MoveTime = 3f;
    /// <summary>
    /// Private and never assigned in this class, so the tween starts with no delay.
    /// </summary>
    float delay;

    void Start()
    {
        if (path != null && path.Length > 0)
        {
            iTween.MoveTo(moveObj, iTween.Hash("path", path,
                "time", MoveTime, "delay", delay, 
                "easetype", "linear", "looptype", "loop"));
        }
    }

    void OnDrawGizmos()
    {
        if (path != null && path.Length > 0)
        {
            iTween.DrawPath(path);
        }
    }
}
