/// <summary>
/// Float helpers that need no engine.
/// </summary>
public static class ExtendMath
{
	public static float Clamp01(float _value)
	{
		if (_value < 0.0f)
			return 0.0f;
		if (_value > 1.0f)
			return 1.0f;
		return _value;
	}

	/// <summary>
	/// The factor is clamped to 0..1, so the result never leaves the range between from and to.
	/// </summary>
	public static float Lerp(float _from, float _to, float _factor)
	{
		return _from + (_to - _from) * Clamp01(_factor);
	}
}
