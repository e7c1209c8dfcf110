/*
 * Checks the game rules through Game and its Board. A helper replays a string of column digits
 * with the players taking turns, and each test inspects the resulting board. The tests cover wins
 * in four directions, the winning tiles, refused moves, undoing a move, a draw, the computer's
 * move choice and reset.
 */
using System.Linq;
using QuadLink.Common;
using Xunit;

namespace QuadLink.Tests
{
	public class GameTests
	{
		// Plays the columns in turn, as GameScreen does: the current player drops, then the turn passes.
		private static Game Play(string columns)
		{
			Game game = new Game();
			foreach (char column in columns)
			{
				// Each character is a column digit, so '3' gives 3. A refused move fails the test
				// at once, so every sequence must stay legal.
				Assert.True(game.Board.ApplyMove(game.CurrentPlayer.Index, column - '0'));
				game.CurrentPlayer = game.CurrentPlayer.Next;
			}
			return game;
		}

		[Fact]
		public void RedWinsAndTheWinningTilesAreTheFourOfTheLine()
		{
			// The first mover lands on (0,0), (1,1), (2,2) and (3,3), while the other moves fill
			// the squares beneath.
			Game game = Play("01123223363");

			Assert.Equal(1, game.Board.Winner);
			Assert.False(game.Board.IsDraw);
			var tiles = game.Board.GetWinningTileList().Select(t => t.X + "," + t.Y);
			Assert.Equal(new[] { "0,0", "1,1", "2,2", "3,3" }, tiles);
		}

		[Theory]
		[InlineData("0101010")]     // vertical
		[InlineData("0011223")]     // horizontal
		[InlineData("01123223363")] // diagonal up to the right
		[InlineData("65543443303")] // diagonal up to the left
		public void FourInARowWinsAndThreeDoNot(string columns)
		{
			// Each sequence's last move completes four for the first mover, so the board before
			// that move has no winner.
			Game game = Play(columns.Substring(0, columns.Length - 1));
			Assert.Equal(0, game.Board.Winner);

			game.Board.ApplyMove(game.CurrentPlayer.Index, columns[columns.Length - 1] - '0');
			Assert.Equal(1, game.Board.Winner);
		}

		[Fact]
		public void FullColumnAndFinishedGameRefuseAMoveAndRemoveMoveUndoesOne()
		{
			Game game = Play("000000");
			Assert.False(game.Board.ApplyMove(1, 0));
			Assert.Equal(6, game.Board.GetColumnHeight(0));

			game = Play("0101010");
			// After this vertical win, any move is refused until RemoveMove takes the top checker
			// off column 0, which leaves height 3.
			Assert.False(game.Board.ApplyMove(2, 2));

			Assert.True(game.Board.RemoveMove(0));
			Assert.Equal(0, game.Board.Winner);
			Assert.Equal(3, game.Board.GetColumnHeight(0));
			Assert.True(game.Board.ApplyMove(2, 2));
			// Column 5 is empty, so there is nothing to remove.
			Assert.False(game.Board.RemoveMove(5));
		}

		[Fact]
		public void FullBoardWithoutFourInARowIsADraw()
		{
			// 42 moves put six checkers in each of the seven columns.
			Game game = Play("012345601234560123456103254061234560123456");

			Assert.True(game.Board.IsDraw);
			Assert.Equal(0, game.Board.Winner);
		}

		[Fact]
		public void ComputerTakesTheWinBlocksTheOpponentAndStopsWhenTheGameIsOver()
		{
			// Black to move, Red threatens column 0.
			Game game = Play("01010");
			// The first mover has three in column 0, so Black must block there.
			Assert.Equal(0, game.CurrentPlayer.GetBestMove(game.Board, 3).Column);

			// Red to move, and can win in column 0.
			game = Play("010106");
			Assert.Equal(0, game.CurrentPlayer.GetBestMove(game.Board, 3).Column);

			game = Play("0101010");
			// Once the game is won, no move is offered.
			Assert.Null(game.CurrentPlayer.GetBestMove(game.Board, 3));
		}

		[Fact]
		public void ResetEmptiesTheBoardAndGivesTheTurnBackToRed()
		{
			Game game = Play("0101010");

			game.Reset();

			Assert.Equal(0, game.Board.Winner);
			Assert.True(Enumerable.Range(0, game.Board.Width).All(x => game.Board.GetColumnHeight(x) == 0));
			Assert.Same(game.PlayerList[0], game.CurrentPlayer);
		}
	}
}
