namespace AnimationOrTween
{
	public enum Direction
	{
	    // Play the animation backwards
	    Reverse = -1,
	    // Toggle based on the current direction
	    Toggle = 0,
	    // Play the animation forward
	    Forward = 1,
	}
}
