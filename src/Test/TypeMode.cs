namespace Test
{
	/// <summary>
	/// How the painter is played: easy reveals the whole picture, normal the right half, hard two
	/// random quarters.
	/// </summary>
	public enum TypeMode
	{
		easy,
		normal,
		hard
	}
}
