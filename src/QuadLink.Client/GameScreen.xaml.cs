using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Collections.Generic;
using QuadLink.Common;

namespace QuadLink.Client
{
	public partial class GameScreen : UserControl
	{
		/// <summary>
		/// Carries one search to the worker thread and back; GameId lets a result from an abandoned
		/// game be discarded.
		/// </summary>
		private class Robot
		{
			public int Skill { get; set; }
			public int GameId { get; set; }
			public Move Move { get; set; }
		}

		/// <summary>
		/// Captured on the UI thread in the constructor; RobotThink runs on a pool thread and posts
		/// its result through it.
		/// </summary>
		public SynchronizationContext mGuiThread;

		private Game mGameModel = new Game();
		private enum State { Ready, Paused, RedTurn, BlackTurn, RedWin, BlackWin, Draw};
		private State mState;

		private void SetState(State state)
		{
			mState = state;

			switch (mState)
			{
                case State.Ready:
                    mHelpText.Text = "Ready.";
                    break;

                case State.Paused:
                    mHelpText.Text = "Paused.";
                    break;

                case State.RedTurn:
                    mHelpText.Text = "Red player's turn.";
                    break;

                case State.BlackTurn:
                    mHelpText.Text = "Black player's turn.";
                    break;

                case State.RedWin:
                    mHelpText.Text = "Red player wins!";
                    break;

                case State.BlackWin:
                    mHelpText.Text = "Black player wins!";
                    break;

                case State.Draw:
                    mHelpText.Text = "It's a draw!";
                    break;
			}
		}

		public GameScreen()
		{
			InitializeComponent();

			// Used in the threaded call-back.
			mGuiThread = SynchronizationContext.Current;

			// Add a hook to the end of the fade out animation.
			mFadeOutAnimation.Completed += new EventHandler(mFadeOutAnimation_Completed);

			// Hook in each column as an observer.
			for (int x = 0; x < mGameModel.Board.Width; x++)
			{
				Column column = mBoard.GetColumn(x);
				column.Index = x;
				column.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(Column_Click);
			}
		}

		private bool mColumnClickEnabled;

		private void Column_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Cleared at once so a second click before the drop completes cannot play twice;
			// StartTurn or a refused move sets it again.
			if (!mColumnClickEnabled) return;
			mColumnClickEnabled = false;

			Column column = (Column)sender;
			Play(mGameModel.CurrentPlayer, column.Index);
		}

		/// <summary>
		/// Bumped by NewGame and QuitGame; checkers and robots carry the value, and callbacks with
		/// an older one return early.
		/// </summary>
		private int mGameId;

		// True from a robot's search or a checker's drop until its drop completes.
		private bool mMoveInProgress;

		private bool Play(Player player, int column)
		{
			// Update the model, first.
			if (!mGameModel.Board.ApplyMove(player.Index, column))
			{
				// A full column or a finished game refuses the move, so the same player may choose
				// again.
				mColumnClickEnabled = true;
				return false;
			}

			mMoveInProgress = true;

			// Work out the height of the checker being dropped.
			int height = mGameModel.Board.GetColumnHeight(column);
			// The height already counts the new checker: height 1 drops to 250 and height 6 to 0.
			int dropHeight = 300 - height * 50;

			// Create the checker for the shute.
			Checker checker = new Checker();
			checker.mRed.Visibility = Visibility.Collapsed;
			checker.mBlack.Visibility = Visibility.Collapsed;

			// Index 1 is Red; any other index is drawn Black.
			if (player.Index == 1)
			{
				checker.mRed.Visibility = Visibility.Visible;
			}
			else
			{
				checker.mBlack.Visibility = Visibility.Visible;
			}

			mBoard.GetColumn(column).mRows.Children.Add(checker);

			// Using a "SpeedRatio" to ramp up the speed is not enough; I want to ramp up the 
			// motion linearly. Change the multiplication factor depending on target height.
			checker.mDropAnimation.SpeedRatio = 12.0 * (75.0 / (75.0 + dropHeight));
			// Starts 75 above the top of the column.
			checker.mKey1.Value = -75;
			checker.mKey2.Value = dropHeight;

			checker.GameId = mGameId;
			checker.DropCompleted += new EventHandler(OnDropCompleted);
			checker.DropChecker();

			return true;
		}

		// A robot is playing the current player if the match-up is Red-vs-Black, and 
		// the robot is set for current player.
		public bool CurrentPlayerIsRobot()
		{
			if (mGameModel.CurrentPlayer.Index == 1)
			{		
				// IsChecked is a nullable bool, so only an explicit true counts.
				if (App.Instance.MainPage.mStartScreen.mRedComputer.IsChecked == true) return true;
			}	

			if (mGameModel.CurrentPlayer.Index == 2)
			{
				if (App.Instance.MainPage.mStartScreen.mBlackComputer.IsChecked == true) return true;
			}
	
			return false;
		}

		/// <summary>
		/// Runs on a thread-pool thread and touches no UI; the result goes back through mGuiThread.
		/// </summary>
		private void RobotThink(object sender)
		{
			Robot robot = (Robot)sender;

			// Wait for a while.
			Thread.Sleep(100);

			// Find the best move.
			robot.Move = mGameModel.CurrentPlayer.GetBestMove(mGameModel.Board, robot.Skill);

			// Post a message to the GUI thread - obviously, the game could have ended withouth this call
			// completing. Only make the move, if the game is in the same state.
			if (robot.Move != null) mGuiThread.Post (OnRobotDone, robot);
		}
		
		private void OnRobotDone(object sender)
		{
			Robot robot = (Robot)sender;

			// Ignore this call if its not the current game. This might happen if the user is quiting flipping
			// columns.
			if (robot.GameId != mGameId) return;

			try {
			Play(mGameModel.CurrentPlayer, robot.Move.Column);
			} catch {}
		}
		
		public void PlayRobot()
		{
			int skill;
			if (mGameModel.CurrentPlayer.Index == 1)
			{
				skill = App.Instance.MainPage.mStartScreen.mRedDificulty.SelectedIndex;
			}
			else
			{
				skill = App.Instance.MainPage.mStartScreen.mBlackDificulty.SelectedIndex;
			}

			Robot robot = new Robot();
			// SelectedIndex 0, 1 and 2 give search depths 3, 5 and 7; no selection (-1) gives 1.
			robot.Skill = skill * 2 + 3;
			robot.GameId = mGameId;

			mMoveInProgress = true;
			ThreadPool.QueueUserWorkItem(RobotThink, robot);
		}

		private void OnDropCompleted(object sender, EventArgs e)
		{
			Checker checker = (Checker)sender;
			// A new delegate with the same target and method removes the earlier subscription.
			checker.DropCompleted -= new EventHandler(OnDropCompleted);

			// Ignore any calls for an old game: this would happen if the user starts a 
			// new game during a checker drop.
			if (checker.GameId != mGameId) return;

			mMoveInProgress = false;

			// Animation has finished: now swap the current player, update UI elements, and look for a win.
			mGameModel.CurrentPlayer = mGameModel.CurrentPlayer.Next;

			// Ignore if paused.
			if (mState == State.Paused) return;

			// But try and update the GUI a little, fist.
			App.Instance.MainPage.mJukebox.PlaySound("Click.wma");
			UpdateState();
			StartTurn();
		}

		private void UpdateState()
		{
			// Update UI elements.
			if (mGameModel.Board.IsDraw && mGameModel.Board.Winner == 0)
			{
				SetState(State.Draw);

			}
			else if (mGameModel.Board.Winner != 0)
			{
				if (mGameModel.Board.Winner == 1)
				{
					SetState(State.RedWin);
				}
				else
				{
					SetState(State.BlackWin);
				}
				BlinkWinners();
			}
			else
			{
				if (mGameModel.CurrentPlayer.Index == 1)
				{
					SetState(State.RedTurn);
				}
				else
				{
					SetState(State.BlackTurn);
				}
			}
		}

		private void StartTurn()
		{
			// Let a robot play if current player is conrolled by a robot.
			if (CurrentPlayerIsRobot())
			{
				PlayRobot();
			}
			else
			{
				mColumnClickEnabled = true;
			}
		}

		private void BlinkWinners()
		{
			// Look for 4-in-a-row checkers.
			List<Tile> winningTiles = mGameModel.Board.GetWinningTileList();

			// Blink'em.
			foreach (Tile tile in winningTiles)
			{
				Checker checker = mBoard.GetColumn(tile.X).GetChecker(tile.Y);
				checker.mBlinkAnimation.Begin();
			}
		}

		public void NewGame()
		{
			SetState(State.Ready);

			// Stop any already playing robot.
			mGameId ++;
			// A drop from the old game is ignored and never clears this flag, so it is cleared
			// here or ResumeGame would wait forever.
			mMoveInProgress = false;

			// Block clicks until an animations has finished.
			mColumnClickEnabled = false;

			// Initialize game model.
			mGameModel.Reset();
			
			// Remove any checkers, if it's not a fresh start-up.
			for (int x = 0; x < mGameModel.Board.Width; x++)
			{
				Column column = mBoard.GetColumn(x);
				// Emptying the columns keeps each child index equal to its row for GetChecker.
				column.mRows.Children.Clear();
			}

			UpdateState();
			StartTurn();
		}

		/// <summary>
		/// Same reset as NewGame, but no turn starts afterwards.
		/// </summary>
		public void QuitGame()
		{
			SetState(State.Ready);

			// Stop any already playing robot.
			mGameId ++;

			// Block clicks until an animations has finished.
			mColumnClickEnabled = false;

			// Initialize game model.
			mGameModel.Reset();
			
			// Remove any checkers, if it's not a fresh start-up.
			for (int x = 0; x < mGameModel.Board.Width; x++)
			{
				Column column = mBoard.GetColumn(x);
				column.mRows.Children.Clear();
			}

			SetState(State.Ready);
		}


		public void PauseGame()
		{
			SetState(State.Paused);
			// A thinking robot or falling checker still finishes; OnDropCompleted then passes the
			// turn but starts none.
			mColumnClickEnabled = false;
		}

		public void ResumeGame()
		{
			UpdateState();

			// A move still thinking or dropping starts the next turn when its drop completes.
			if (!mMoveInProgress) StartTurn();
		}

		public void FadeIn()
		{
			mFadeInAnimation.Begin();
			// Visible as the fade-in begins; FadeOut collapses only once its animation completes,
			// so the screen stays shown while fading.
			Visibility = Visibility.Visible;
		}

		public void FadeOut()
		{
			mFadeOutAnimation.Begin();
		}

		private void mFadeOutAnimation_Completed(object sender, EventArgs e)
		{
			Visibility = Visibility.Collapsed;
		}
	}
}
