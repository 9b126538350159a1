namespace SimpleJSON
{
	/// <summary>
	/// The first byte of each node written by Serialize: what kind of node follows.
	/// </summary>
	public enum JSONBinaryTag
	{
		Array = 1,
		Class,
		Value,
		IntValue,
		DoubleValue,
		BoolValue,
		FloatValue
	}
}
