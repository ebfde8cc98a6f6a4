/*
 * Moves the attached object's transform in the XY plane, either by a per-frame velocity with
 * optional gravity or by fixed-size steps toward a point or another object. SetMotion arms the
 * velocity path, and MoveUpdate must then be called every frame to apply it. The stepping methods
 * move the object once per call. Distances and directions compare the object's localPosition with
 * targets in the same space; object targets are first converted into the parent's local space.
 */
using UnityEngine;

public class MoveObject2D : MonoBehaviour {
    private float _mHSpeed;

    public float mHSpeed {
        get { return _mHSpeed; }
        set { _mHSpeed = value; }
    }
    private float _mVSpeed;

    public float mVSpeed {
        get { return _mVSpeed; }
        set { _mVSpeed = value; }
    }
    private float mGravity = 0;
    /// <summary>
    /// Stays false until SetMotion is called, so MoveUpdate does nothing before that.
    /// </summary>
    private bool mEnableMoving;
    
    public void MoveInit()
    {
        
    }

    public void MoveUpdate(float updateScale = 1)
    {
        if ( mEnableMoving )
        {
            // Moves by the current speeds first and adds gravity afterwards, so gravity affects
            // the next frame. Example: hSpeed 2, dt 0.02, scale 1 gives an X step of 0.04.
            TransformHelper.AddPositionXY(gameObject.transform, mHSpeed * Time.deltaTime * updateScale,
                mVSpeed * Time.deltaTime * updateScale);

            mVSpeed += (mGravity) * Time.deltaTime*updateScale;
        }
    }

    public void SetMotion( float hSpeed, float vSpeed = 0, float gravity = 0 )
    {
        mEnableMoving = true;
        mHSpeed = hSpeed;
        mVSpeed = vSpeed;
        mGravity = gravity;
    }

    public void MoveToX(float xTarget, float speed )
    {
        // Steps by the full speed on every call with no clamp, so it can pass xTarget. When the
        // object is exactly at the target it steps by -speed.
        TransformHelper.AddPositionX(gameObject.transform,
            xTarget > gameObject.transform.localPosition.x ? speed : -speed);
    }

    public void MoveToY(float yTarget, float speed)
    {
        TransformHelper.AddPositionY(gameObject.transform,
            yTarget > gameObject.transform.localPosition.y ? speed : -speed);
    }

    public void SetPositionX(float x)
    {
        TransformHelper.SetPositionX(gameObject.transform, x);
    }

    public void SetPositionY(float y)
    {
        TransformHelper.SetPositionY(gameObject.transform, y);
    }

    public void SetPositionZ(float z)
    {
        TransformHelper.SetPositionZ(gameObject.transform, z);
    }

    /// <summary>
    /// Moves one step of length speed toward pos in XY. Example: from (0,0) toward (3,4) with speed
    /// 1, the distance is 5, the step is (0.6,0.8) and z becomes 0.008.
    /// </summary>
    public void MoveToPoint(Vector3 pos, float speed)
    {
        float dis = DistanceToPoint(pos);
        if (dis > speed)
        {
            Vector2 vec2 = new Vector2(pos.x - gameObject.transform.localPosition.x,
                pos.y - gameObject.transform.localPosition.y);
            vec2.Normalize();
            vec2 = vec2 * speed;
            TransformHelper.AddPositionXY(gameObject.transform, vec2.x, vec2.y);
            // Ties depth to height, so objects with a lower y get a smaller z.
            TransformHelper.SetPositionZ(gameObject.transform, gameObject.transform.localPosition.y/100);
        }
        else
        {
            // Within one step the object snaps to pos, including pos.z, instead of using the y/100
            // depth.
            gameObject.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Returns obj's position in this object's parent space so it can be compared with
    /// localPosition; with no parent, world space is used.
    /// </summary>
    Vector3 GetLocalPosition(GameObject obj)
    {
        if (transform.parent == null)
        {
            return obj.transform.position;
        }
        else
        {
           return  transform.parent.InverseTransformPoint(obj.transform.position);
        }
    }

    public void MoveToObject(GameObject obj, float speed)
    {
        Vector3 v = GetLocalPosition(obj);

        MoveToPoint(v, speed);
    }

    public float DistanceToObject(GameObject obj)
    {
        Vector3 v = GetLocalPosition(obj);
        return DistanceToPoint(v);
    }

    public float DistanceToPointX(float x)
    {
        return Mathf.Abs(x - gameObject.transform.localPosition.x);
    }

    public float DistanceToPoint(Vector3 pt )
    {
        return Vector2.Distance(new Vector2(pt.x, pt.y),
                    new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y));
    }

    /// <summary>
    /// Returns the angle in degrees from the +x axis to pt, measured from the offset position, with
    /// a range of -180 to 180. The result is negative when pt is below that point. Example: a
    /// target straight below gives -90.
    /// </summary>
    public float DirectionTo(Vector3 pt, Vector3 offset)
    {
        Vector3 v = gameObject.transform.localPosition + offset;
        int r = 1;
        if (pt.y < v.y)
        {
            r = -1;
        }
        return (Vector2.Angle(new Vector2(1, 0), new Vector2(pt.x - v.x, pt.y - v.y))) * r;
    }
} 
