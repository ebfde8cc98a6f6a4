/*
 * Extension methods that replace or offset one or two components of a Transform's local position,
 * or replace one component of its local scale. Each reuses one shared static Vector3 instead of
 * allocating a new vector per call. All values are in the parent's space, not world space.
 */
using UnityEngine;

public static class TransformHelper
{
    //使用静态的Vector3，防止重复创建以减小GC压力
    public static UnityEngine.Vector3 tmpVc3 = new Vector3();

    public static void AddPositionX(this Transform t, float x)
    {
        tmpVc3.x = t.localPosition.x + x;
        tmpVc3.y = t.localPosition.y;
        tmpVc3.z = t.localPosition.z;
        t.localPosition = tmpVc3;
    }

    public static void AddPositionY(this Transform t, float y)
    {
        tmpVc3.x = t.localPosition.x;
        tmpVc3.y = t.localPosition.y + y;
        tmpVc3.z = t.localPosition.z;
        t.localPosition = tmpVc3;
    }

    /// <summary>
    /// Offsets both axes at once and keeps z: (3,4,5) with (2,-1) becomes (5,3,5).
    /// </summary>
    public static void AddPositionXY(this Transform t, float x, float y)
    {
        tmpVc3.x = t.localPosition.x + x;
        tmpVc3.y = t.localPosition.y + y;
        tmpVc3.z = t.localPosition.z;
        t.localPosition = tmpVc3;
    }

    /// <summary>
    /// Replaces only x and keeps the current local y and z.
    /// </summary>
    public static void SetPositionX(this Transform t, float newX)
    {
        tmpVc3.x = newX;
        tmpVc3.y = t.localPosition.y;
        tmpVc3.z = t.localPosition.z;
        t.localPosition = tmpVc3;
    }

    public static void SetPositionY(this Transform t, float newY)
    {
        tmpVc3.x = t.localPosition.x;
        tmpVc3.y = newY;
        tmpVc3.z = t.localPosition.z;
        t.localPosition = tmpVc3;
    }

    /// <summary>
    /// Set the z position of the local Transform
    /// </summary>
    public static void SetPositionZ(this Transform t, float newZ)
    {
        tmpVc3.x = t.localPosition.x;
        tmpVc3.y = t.localPosition.y;
        tmpVc3.z = newZ;
        t.localPosition = tmpVc3;
    }

    /// <summary>
    /// Replaces only x of the local scale, so (1,2,1) with 3 becomes (3,2,1).
    /// </summary>
    public static void SetScaleX(this Transform t, float newX)
    {
        tmpVc3.x = newX;
        tmpVc3.y = t.localScale.y;
        tmpVc3.z = t.localScale.z;
        t.localScale = tmpVc3;
    }

    /// <summary>
    /// Replaces only y of the local scale and keeps x and z.
    /// </summary>
    public static void SetCalseY(this Transform t, float newY)
    {
        tmpVc3.x = t.localScale.x;
        tmpVc3.y = newY;
        tmpVc3.z = t.localScale.z;
        t.localScale = tmpVc3;
    }    
}
