/// <summary>
/// Built on ItemLogic_202. Below the land's middle line it shakes the screen once and creates a
/// stopper sized by mEffectArg instead of attacking. After that it counts down its lifetime to die.
/// </summary>
public class ItemLogic_208 : ItemLogic_202
{
	public ItemLogic_208()
	{
	}

	public override void EffectAttack()
	{
		GameMainManager.Instance.ShakeScreen(0.01f, 0.5f);
		GameMainManager.Instance.CreateStoper(this.mItemLogic.transform.localPosition, (int)base.mItemData.mEffectArg);
	}

	public override void Update()
	{
		if (this.mItemLogic.transform.localPosition.y < LevelDataCenter.Instance.mLandMidY)
		{
			if (!this.mHasEffect)
			{
				this.OnEffectAttack();
				this.mHasEffect = true;
				OOAudioPlayer.Instance.PlaySound("weapon/208");
			}
		}
		else
		{
			this.mItemLogic.MoveUpdate(1f);
		}
		if (this.mHasEffect)
		{
			this.UpdateLifeTime();
		}
	}
}
