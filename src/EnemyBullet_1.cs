/*
 * Enemy bullet that runs the base class's motion setup on start and its motion each frame.
 */
using UnityEngine;

public class EnemyBullet_1 : EnemyBulletLogicBase
{
	public override void Start ()
	{
		StartInitMotion();
	}
	
	public override void Update ()
	{
		UpdateMotion();
	}
}
