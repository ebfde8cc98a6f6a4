/*
 * State shared by ship behaviours: the owning ship, a target point and a numeric state that starts
 * at 1.
 */
using UnityEngine;

public class ShipLogicBase {

	public ShipLogic mShipLogic;

	public Vector3 mTargetPoint = Vector3.zero;
	public int mState = 1;
	
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

}
