/*
 * Builds an animation set from the "HitedMove" clips of enemies 4 and 5, loaded from Resources,
 * and starts one of them on this object's SpriteAnimation.
 */
using UnityEngine;

public class EMAnimPlayer : MonoBehaviour 
{
	private EasyMotion2D.SpriteAnimation anim;
	private int lastId = 0;

	private int[] EnemyIds = new int[]{4,5};

	void Start () 
	{
		anim = GetComponent<EasyMotion2D.SpriteAnimation>();
		string res_path = "AnimationGroup/Enemy2/Enemy_";

		foreach(int id in EnemyIds)
		{
			AnimationGroup agrp = Resources.Load<AnimationGroup>(res_path + id);
			foreach(CAnimationGroup cag in agrp.mAnimationGroup)
			{
				if(cag.mAnimationName == "HitedMove")
				{
					// Clips are registered as "Enemy_<id>_HitedMove", which is the exact name
					// PlayRandomAnim asks for.
					anim.AddClip(cag.mAnimationClip, "Enemy_"+id+"_HitedMove");
				}
			}
		}

		PlayRandomAnim();
	}

	void PlayRandomAnim()
	{
		int enemyId = getRandomNum(EnemyIds, ref lastId);
		string state = "HitedMove";
		anim.Play("Enemy_" + enemyId + "_" + state);
	}

	/// <summary>
	/// The function keeps drawing until the id differs from last, then records it. With the two ids
	/// here, each call returns the one not returned the time before. The starting value 0 matches
	/// neither id.
	/// </summary>
	int getRandomNum(int[] array, ref int last)
	{
		int id = array[Random.Range(0, array.Length)];
		if(last == id)
		{
			return getRandomNum(array, ref last);
		}
		else
		{
			last = id;
			return id;
		}
	}

}
