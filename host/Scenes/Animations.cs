// The AnimationGroup assets (clip names, lengths, wrap modes and "Attack" events) the game's scripts play:
// enemies, the player per weapon, pets, items and enemy bullets. No art: clips carry timing only.
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Each id registers an enemy group under "AnimationGroup/Enemy2/Enemy_" plus the id. The ids
	/// are not contiguous; 7 and 9 to 25, for example, get no group. All enemies share the same six
	/// clips.
	/// </summary>
	static readonly int[] EnemyIds = { 1, 2, 3, 4, 5, 6, 8, 26, 31, 301 };
	static readonly int[] WeaponIds = { 101, 102, 103, 106, 108, 109, 110 };

	static void AnimationAssets()
	{
		foreach (int id in EnemyIds)
		{
			int enemy = id;
			// The path is built now, but the factory lambda only runs when Resources loads the
			// asset. Attack is the one enemy clip given two extra arguments, 0.4f and "Attack".
			Build.Asset("AnimationGroup/Enemy2/Enemy_" + enemy, () => Group(
				Clip("Idle", 1f, WrapMode.Loop), Clip("Move", 0.8f, WrapMode.Loop),
				Clip("Attack", 0.7f, WrapMode.Once, 0.4f, "Attack"), Clip("Die", 0.6f),
				Clip("FHited", 0.3f), Clip("HitedMove", 0.5f, WrapMode.Loop)));
		}
		// Every weapon id shares one set of eight clips under "Player/301/", so changing a clip
		// here changes it for all seven weapons.
		foreach (int id in WeaponIds)
			Build.Asset("AnimationGroup/Player/301/" + id, () => Group(
				Clip("Idle", 1f, WrapMode.Loop), Clip("Attack_1", 0.25f), Clip("Attack_2", 0.25f), Clip("Attack_3", 0.25f),
				Clip("Attacked", 0.3f), Clip("Shift", 0.3f), Clip("Reload", 1f), Clip("Win", 1f, WrapMode.Loop)));
		foreach (int id in new[] { 401, 402 })
			Build.Asset("AnimationGroup/Pet/Pet_" + id, () => Group(Clip("Idle", 1f, WrapMode.Loop), Clip("Attack", 0.6f, WrapMode.Once, 0.3f, "Attack")));
		// Every item call below also gets a looping Idle clip from ItemAnimations. Items 205, 209
		// and 210 pass no clips, so Idle is all they add.
		ItemAnimations(201, Clip("Bom", 0.5f), Clip("Bom2", 0.5f));
		ItemAnimations(202, Clip("Down", 0.4f), Clip("Lay", 1f, WrapMode.Loop));
		ItemAnimations(203, Clip("Down", 0.4f), Clip("Boom", 0.5f));
		ItemAnimations(204, Clip("Down", 0.4f), Clip("Stand", 1f, WrapMode.Loop));
		ItemAnimations(205);
		ItemAnimations(206, Clip("Down", 0.4f));
		ItemAnimations(207, Clip("Boom", 0.5f));
		ItemAnimations(208, Clip("ComeOut", 0.4f), Clip("Hit", 0.3f), Clip("Die", 0.5f));
		ItemAnimations(209);
		ItemAnimations(210);
		ItemAnimations(501, Clip("Die", 0.4f), Clip("Hurt", 0.3f));
		foreach (int id in new[] { 1, 2, 5 })
			Build.Asset("AnimationGroup/EnemyBullet/EnemyBullet_" + id, () => Group(Clip("Idle", 0.5f, WrapMode.Loop)));
	}

	/// <summary>
	/// CLIPS is captured by the factory lambda, so the same clip objects are handed to Group
	/// whenever the asset is built.
	/// </summary>
	static void ItemAnimations(int id, params EasyMotion2D.SpriteAnimationClip[] clips)
	{
		Build.Asset("AnimationGroup/Item/Item_" + id, () =>
		{
			AnimationGroup g = Group(clips);
			// Idle is inserted at index 0, ahead of whatever Group placed in mAnimationGroup. It
			// is also flagged mIsLoop, on top of its Loop wrap mode.
			g.mAnimationGroup.Insert(0, new CAnimationGroup { mAnimationName = "Idle", mAnimationClip = Clip("Idle", 1f, WrapMode.Loop), mIsLoop = true });
			return g;
		});
	}
}
