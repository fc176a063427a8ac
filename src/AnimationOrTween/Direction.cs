namespace AnimationOrTween
{
	/// <summary>
	/// TweenDirection definitions..
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Signed values act as a sign: -1 reverse, 1 forward, 0 toggles.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
};
