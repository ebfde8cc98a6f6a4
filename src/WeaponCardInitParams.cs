/// <summary>
/// Weapon save state, level rows, persistent flag and bullet maximum, handed to both card faces.
/// </summary>
public class WeaponCardInitParams
{
	public int CurLevel;

	public bool IsUnlocked;

	public bool HasEquipped;

	public StoreWeapon LevelOneInfo;

	public StoreWeapon CurLevelInfo;

	public StoreWeapon NextLevelInfo;

	public bool IsPersistentWeapon;

	public int MaxBullet;
}
