/*
 * Interface of two parameterless void methods; CTest implements it by logging.
 */
using UnityEngine;

public interface ITest 
{
	void Log();	
	void Fuck();
}
