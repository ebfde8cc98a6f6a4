/*
 * Base class for pet bullet behaviours. GetBulletLogic maps bullet id 1 or 3 to a subclass and
 * returns null for any other id.
 */
using UnityEngine;

public class PetBulletBase  {
	
	public PetBulletLogic mBulletLogic;
	
	public Vector3 mTargetPoint;
	
	public static PetBulletBase GetBulletLogic(int id)
	{
		switch (id)
		{
		case 1:
			return new PetBullet_1();
		case 3:
			return new PetBullet_3();
		}
		return null;
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
}
