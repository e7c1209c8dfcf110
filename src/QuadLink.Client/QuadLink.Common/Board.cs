using System.Collections.Generic;

namespace QuadLink.Common
{
	/// <summary>
	/// A 7x6 grid where 0 is empty and any other value is a player index; columns fill from y = 0
	/// upward.
	/// </summary>
	public class Board 
	{
		// For each column, the number of rows with checkers.
		private int[] mColumnHeight = new int[WIDTH];

		// The board is spanned by a 7x6 grid of checkers.
		private const int WIDTH = 7;
		private const int HEIGHT = 6;

		// The board contains a 2-dimensional array of integers of the same
		// size as the board itself. For each tile (x, y) the number is the 
		// player on that tile. 
		private int[,] mData = new int[WIDTH, HEIGHT];

		public Board()
		{
		}

		// Winner is the index of the player with 4 checkers in a row. 
		public int Winner
		{
			get;
			set;
		}

		public int Width
		{
			get { return WIDTH; }
		}

		public int Height
		{
			get {return HEIGHT; }
		}

		public void Reset()
		{
			for (int x = 0; x < Width; x ++)
			{
				mColumnHeight[x] = 0;
				for (int y = 0; y < Height; y ++)
				{
					mData[x,y] = 0;
				}
			}
			Winner = 0;
		}

		/// <summary>
		/// Also the row index of the next free cell; column is not range-checked.
		/// </summary>
		public int GetColumnHeight(int column)
		{
			return mColumnHeight[column];
		}

		// The column is a number between 0 and Width-1 (inclusive).
		// Returns false if player made an illegal move. 
		public bool ApplyMove(int index, int column)
		{
			// Game has already ended?
			if (Winner != 0) return false;

			// Is there place in the column? Each column has Height rows.
			if (mColumnHeight[column] == Height) return false;

			// Add player to column.
			mData[column, mColumnHeight[column]++] = index;

			// Game ended?
			Winner = GetWinner();

			// Winner is recomputed over the whole board after every move.
			return true;
		}
	
		// Returns false if the column has no checkers.
		public bool RemoveMove(int column)
		{
			// Player made an illegal move.
			if (mColumnHeight[column] == 0) return false;

			// Remove player from column.
			mData[column, --mColumnHeight[column]] = 0;

			// Game not won any more, supsend AI.
			Winner = 0;

			// Lets a search undo an ApplyMove; Winner is cleared whichever column is removed.
			return true;
		}

		// Descision value for an AI player; 1 means the index-player has won,
		// -1 means the opponent has won, and zero means there is no winner.
		public int GetEvaluationValue(int index)
		{
			// Recomputed from the cells, so the result does not depend on the Winner property.
			int winner = GetWinner();
			if (winner == 0) return 0;
			if (winner == index) return 1;
			return -1;
		}

		// If the board contains a line with 4 players, then that line represents the win.
		// Returns the index of the winner, or zero if there is no winner.
		private int GetWinner()
		{
			// Start in bottom row, continue up the rows, column by column.
			for (int x = 0; x < Width; x ++)
			{
				// Every line of four is found from its lowest cell, so only upward and
				// sideways-right directions are tested; x > 2 keeps x-3 on the board.
				for (int y = 0; y < Height; y ++)
				{
					// Look for non-empty tiles.
					int winner = mData[x, y];
					// Columns fill bottom-up, so every cell above an empty one is empty too.
					if (winner == 0) break;

					// 4 in a row?
					if (y < Height-3 && winner == mData[x, y+1] && winner == mData[x, y+2] && winner == mData[x, y+3]) return winner;

					// 4 in a column?
					if (x < Width-3 && winner == mData[x+1, y] && winner == mData[x+2, y] && winner == mData[x+3, y]) return winner;

					// Diagonal 1?
					if (x < Width-3 && y < Height-3 && winner == mData[x+1, y+1] && winner == mData[x+2, y+2] && winner == mData[x+3, y+3]) return winner;

					// Diagonal 2?
					if (x > 2 && y < Height-3 && winner == mData[x-1, y+1] && winner == mData[x-2, y+2] && winner == mData[x-3, y+3]) return winner;
				}
			}

			// No winner.
			return 0;
		}

		/// <summary>
		/// Only column heights are checked, so a board filled by a winning move also returns true.
		/// </summary>
		public bool IsDraw
		{
			get
			{
				// Stop as soon as we find a column with free cell.
				for (int x = 0; x < Width; x ++)
				{
					if (mColumnHeight[x] != Height) return false;
				}

				// The game has terminated without a winner, so it must be a draw.
				return true;
			}
		}

		// Returns a list of 4-in-a-row.
		public List<Tile> GetWinningTileList()
		{
			// Two-dimensional array of the same size as the board to mark wining positions.
			var winnerData = new bool[WIDTH, HEIGHT];

			// Look for winner along all directions from each tile (x, y).
			for (int x = 0; x < Width; x ++)
			{
				for (int y = 0; y < Height; y ++)
				{
					// All eight directions mark each line from both ends; repeated marks are
					// harmless.
					MarkWinner(winnerData, x, y, 0, 1);
					MarkWinner(winnerData, x, y, 1, 1);
					MarkWinner(winnerData, x, y, 1, 0);
					MarkWinner(winnerData, x, y, 1, -1);
					MarkWinner(winnerData, x, y, 0, -1);
					MarkWinner(winnerData, x, y, -1, -1);
					MarkWinner(winnerData, x, y, -1, 0);
					MarkWinner(winnerData, x, y, -1, 1);
				}
			}

			List<Tile> winners = new List<Tile>();
			for (int x = 0; x < Width; x ++)
			{
				for (int y = 0; y < Height; y ++)
				{
					if (winnerData[x, y])
					{
						winners.Add(new Tile(x, y));
					}
				}
			}

			return winners;
		}

		/// <summary>
		/// Call only while Winner is nonzero; with Winner 0, any four empty cells in a line would
		/// be marked.
		/// </summary>
		private void MarkWinner(bool[,] winnerData, int x, int y, int dx, int dy)
		{
			// All four cells are validated before any is marked, so partial lines are never
			// marked.
			for (int i = 0; i < 4; i ++)
			{
				// Coordinates of point being tested.
				int testX = x + dx * i;
				int testY = y + dy * i;

				// Skip if outside board.
				if (testX < 0 || testX >= WIDTH) return;
				if (testY < 0 || testY >= HEIGHT) return;
	
				// Skip if line is not consistent.
				if (mData[testX, testY] != Winner) return;
			}

			// Finally, mark all 4-tuples.
			for (int i = 0; i < 4; i ++)
			{
				// Coordinates of point being tested.
				int testX = x + dx * i;
				int testY = y + dy * i;

                winnerData[testX, testY] = true;
			}
		}
	}
}
