namespace QuadLink.Common
{
	// A position (x, y) on the board; x is the column and y the row from the bottom.
	public class Tile
	{
		/// <summary>
		/// No bounds check; callers keep x within the columns and y within the rows.
		/// </summary>
		public Tile(int x, int y)
		{
			X = x;
			Y = y;
		}

		public int X
		{
			get;
			set;
		}

		public int Y
		{
			get;
			set;
		}
	}
}
