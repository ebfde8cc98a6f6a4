/// <summary>
/// A storm item that starts 40 right of and 150 below the player. It moves right at 1000 per
/// second, calling StormEnemy with 100 each frame. At x 1550 it dies and clears the storm on
/// enemies.
/// </summary>
public class ItemLogic_209 : ItemLogicBase
{
	public ItemLogic_209()
	{
	}

	public override void Start()
	{
		this.mItemLogic.transform.localPosition = GameMainManager.Instance.Player.transform.localPosition + new UnityEngine.Vector3(40f, -150f, 0f);
		this.mItemLogic.SetMotion(1000f, 0f, 0f);
		this.mStatus = EItemStatus.Effecting;
	}

	public override void Update()
	{
		if (this.mItemLogic.transform.localPosition.x < 1550f)
		{
			this.mItemLogic.MoveUpdate(1f);
			GameMainManager.Instance.StormEnemy(this.mItemLogic.gameObject, 100f);
		}
		else
		{
			this.DieSelf();
			// Destroy is deferred to the end of the frame, so the game object reference is still
			// valid here after DieSelf.
			GameMainManager.Instance.ClearEnemyStorm(this.mItemLogic.gameObject);
		}
	}
}
