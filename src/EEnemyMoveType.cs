/// <summary>
/// Enemy movement kinds: None 0, Land 1, Fly 2, Swim 3.
/// </summary>
public enum EEnemyMoveType
{
	None,
	Land,
	Fly,
	Swim,
}
