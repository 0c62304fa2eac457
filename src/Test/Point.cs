namespace Test
{
	/// <summary>
	/// A texel position on the painter's texture. A class, so that null means "no previous point".
	/// </summary>
	public class Point
	{
		public int x;
		public int y;

		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
