/// <summary>
/// A storm item that sweeps back and forth along the lowest land line for five seconds, hitting
/// stormed enemies every half second. It then leaves rightward like ItemLogic_209. mMoveStatus 1 is
/// the sweep and 2 is the exit.
/// </summary>
public class ItemLogic_210 : ItemLogicBase
{
	private int mMoveStatus;

	private UnityEngine.Vector3 mStartPos;

	/// <summary>
	/// This countdown is separate from the base class lifetime; the base UpdateLifeTime is not used
	/// here.
	/// </summary>
	private float mLifeTime = 5f;

	private int mMoveSpeed = 1000;

	private float mHitTick = 0.5f;

	public ItemLogic_210()
	{
	}

	public override void Start()
	{
		this.mStartPos = GameMainManager.Instance.Player.transform.localPosition + new UnityEngine.Vector3(40f, 0f, 0f);
		this.mStartPos.y = LevelDataCenter.Instance.mLandMinY;
		// Placed on mLandMinY, with z = y / 100 matching ResetZ.
		this.mStartPos.z = this.mStartPos.y / 100f;
		this.mItemLogic.transform.localPosition = this.mStartPos;
		this.mMoveStatus = 1;
		this.mMoveSpeed = 1000;
		this.mLifeTime = 5f;
		this.mHitTick = 0.5f;
		this.mStatus = EItemStatus.Effecting;
	}

	public override void Update()
	{
		if (this.mMoveStatus == 1)
		{
			GameMainManager.Instance.StormEnemy(this.mItemLogic.gameObject, 100f);
			TransformHelper.AddPositionX(this.mItemLogic.transform, (float)this.mMoveSpeed * UnityEngine.Time.deltaTime);
			// The sweep turns at x 1200 and turns back 100 past the start, e.g. a start x of 240
			// turns at 340.
			if (this.mMoveSpeed > 0 && this.mItemLogic.transform.localPosition.x > 1200f)
			{
				this.mMoveSpeed = -1000;
			}
			else if (this.mMoveSpeed < 0 && this.mItemLogic.transform.localPosition.x < this.mStartPos.x + 100f)
			{
				this.mMoveSpeed = 1000;
			}
			this.mLifeTime -= UnityEngine.Time.deltaTime;
			if ((double)this.mLifeTime <= 0.0)
			{
				this.mMoveStatus = 2;
				// When the sweep ends, a constant rightward motion is set and MoveUpdate carries
				// it in state 2.
				this.mItemLogic.SetMotion(1000f, 0f, 0f);
			}
			this.mHitTick -= UnityEngine.Time.deltaTime;
			if ((double)this.mHitTick <= 0.0)
			{
				this.mHitTick = 0.5f;
				GameMainManager.Instance.HitEnemyStorm(this.mItemLogic.gameObject);
			}
		}
		else if (this.mMoveStatus == 2)
		{
			if (this.mItemLogic.transform.localPosition.x < 1550f)
			{
				this.mItemLogic.MoveUpdate(1f);
				GameMainManager.Instance.StormEnemy(this.mItemLogic.gameObject, 100f);
			}
			else
			{
				this.DieSelf();
				GameMainManager.Instance.ClearEnemyStorm(this.mItemLogic.gameObject);
			}
		}
	}
}
