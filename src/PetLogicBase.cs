/*
 * Base for pet behaviours, with virtual Start, Update and message hooks. The factory always
 * creates PetLogic_1 and loads its data for the given ID, with a second argument of 1.
 */
using UnityEngine;

public class PetLogicBase {
	
	public PetLogic mPetLogic;
	public CPet mPetData;
	public float mAttackTick;
	
	public static PetLogicBase GetPetLogic(PetLogic petLogic, int petID)
	{
		PetLogicBase logic = new PetLogic_1 ();
		logic.mPetLogic = petLogic;
		logic.mPetData = TableManager.GetPetData (petID, 1);
		
		return logic;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void SendMessage(string msg)
	{
	}
}
