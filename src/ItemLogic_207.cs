/// <summary>
/// A bomb item built on ItemLogic_202. It plays a drop sound on start and moves until it falls
/// below the land's middle line. Then, only once, it shakes the screen, applies the base attack,
/// plays Boom and unregisters itself. Its object is destroyed once the animation stops.
/// </summary>
public class ItemLogic_207 : ItemLogic_202
{
	public ItemLogic_207()
	{
	}

	public override void Start()
	{
		base.Start();
		OOAudioPlayer.Instance.PlaySound("weapon/drop_bomb");
	}

	public override void EffectAttack()
	{
		GameMainManager.Instance.ShakeScreen(0.05f, 1.25f);
		base.EffectAttack();
	}

	public override void Update()
	{
		if (this.mItemLogic.transform.localPosition.y < LevelDataCenter.Instance.mLandMidY)
		{
			if (!this.mHasEffect)
			{
				this.OnEffectAttack();
				this.mHasEffect = true;
				this.mItemLogic.mAnimationCtr.Play("Boom");
				this.RemoveSelf();
				OOAudioPlayer.Instance.PlaySound("weapon/bomb");
			}
		}
		else
		{
			this.mItemLogic.MoveUpdate(1f);
		}
		if (!this.mItemLogic.mAnimationCtr.IsPlaying())
		{
			this.DestroySelf();
		}
	}
}
