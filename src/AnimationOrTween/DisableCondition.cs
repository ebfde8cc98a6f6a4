namespace AnimationOrTween
{
	public enum DisableCondition
	{
	    // Disable once the tween reaches the specified end
	    DisableAfterReverse = -1,
	    // Do not disable this tween
	    DoNotDisable = 0,
	    // Disable once the tween reaches the specified end
	    DisableAfterForward = 1,
	}
}
