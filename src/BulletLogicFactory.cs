using UnityEngine;

public class BulletLogicFactory  {
	
	/// <summary>
	/// Gets the bullet logic.
	/// </summary>
	/// <returns>
	/// The bullet logic.
	/// </returns>
	/// <param name='logic'>
	/// Logic.
	/// </param>
	/// <param name='weapon'>
	/// Weapon.
	/// </param>
	public static BulletLogicBase GetBulletLogic(BulletLogic logic,CWeapon weapon)
	{
		BulletLogicBase targetLogic;
		
		if(System.Type.GetType("BulletLogic_"+weapon.mID)!=null)
		{
			targetLogic = (BulletLogicBase)System.Activator.CreateInstance(System.Type.GetType ("BulletLogic_"+weapon.mID));
		}
		else
		{
			
			targetLogic = (BulletLogicBase)System.Activator.CreateInstance(System.Type.GetType ("BulletLogic_"+weapon.mBulletLogic));
		}
		
		
		targetLogic.Init(logic);
		
		return targetLogic;
		
	}
}
