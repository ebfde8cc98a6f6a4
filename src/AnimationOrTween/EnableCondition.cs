namespace AnimationOrTween
{
	public enum EnableCondition
	{
		// Do nothing, keep the enabled state as it is
	    DoNothing = 0,
		// Enable the script (and the animation) prior to playing the tween
		EnableThenPlay = 1,
	}
}
