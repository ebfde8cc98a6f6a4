/*
 * Implements ITest explicitly, so both methods can be called only through an ITest reference, and
 * each logs a fixed string.
 */
using UnityEngine;

public class CTest : ITest 
{
	public CTest()
	{
		
	}
	
	void ITest.Log()
	{
		Debug.Log("loggggg");
	}
	
	void ITest.Fuck()
	{
		Debug.Log("fuck...");
	}
}
