/// <summary>
/// Snapshot of a skin's save state and level rows, passed to both card faces.
/// </summary>
public class SkinCardInitParams
{
	public int CurLevel;

	public bool IsUnlocked;

	public bool HasEquipped;

	public StoreSkin LevelOneInfo;

	public StoreSkin CurLevelInfo;

	public StoreSkin NextLevelInfo;
}
