using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using QuadLink.Common;

namespace QuadLink.Client {
  public partial class MainPage : UserControl {
    private UserControl mLastScreen; // used by the start screen to identify from where it was called

    public MainPage() {
      InitializeComponent();

      // get around a visual issue with the boarders for some reason
      mClip.RadiusX = 0;
      mClip.RadiusY = 0;

      // event handling for the title screen
      mTitleScreen.mCredits.Click += new RoutedEventHandler(mTitleCredits_Click);
      mTitleScreen.mStart.Click += new RoutedEventHandler(mTitleStart_Click);

      // event handling for the credits screen
      mCreditsScreen.mOkButton.Click += new RoutedEventHandler(mCreditsOkButton_Click);

      // event handling for the start screen
      mStartScreen.mOkButton.Click += new RoutedEventHandler(mStartOkButton_Click);
      mStartScreen.mCancelButton.Click += new RoutedEventHandler(mStartCancelButton_Click);

      // event handling for the game screen
      mGameScreen.mNewGame.Click += new RoutedEventHandler(mGameNewGame_Click);
      mGameScreen.mQuit.Click += new RoutedEventHandler(mGameQuit_Click);

      // The start screen's Cancel reads mLastScreen; anything other than the title screen sends it
      // back to the game.
      mLastScreen = mTitleScreen;
    }

    // event handlers

    //called when the title screne's "Credits" button is clicked
    void mTitleCredits_Click(object sender, RoutedEventArgs e) {
      // Both title buttons record the title screen so a later Cancel returns there.
      mLastScreen = mTitleScreen;
      mTitleScreen.FadeOut();
      mCreditsScreen.FadeIn();
    }

    //called when the title screne's "Play" button is clicked
    void mTitleStart_Click(object sender, RoutedEventArgs e)
    {
      mLastScreen = mTitleScreen;
      mTitleScreen.FadeOut();
      mStartScreen.FadeIn();
    }

    //called when the credits screne's "Ok" button is clicked
    void mCreditsOkButton_Click(object sender, RoutedEventArgs e)
    {
      mLastScreen = mCreditsScreen;
      mTitleScreen.FadeIn();
      mCreditsScreen.FadeOut();
    }

    //called when the start screne's "Ok" button is clicked
    void mStartOkButton_Click(object sender, RoutedEventArgs e)
    {
      mLastScreen = mStartScreen;
      mStartScreen.FadeOut();
      mGameScreen.FadeIn();
      // A fresh game is started each time the start screen's Ok is pressed.
      mGameScreen.NewGame();
    }

    //called when the start screne's "Cancel" button is clicked
    void mStartCancelButton_Click(object sender, RoutedEventArgs e) {
      // The start screen is opened only from the title or from the game's New button, so the else
      // branch resumes the paused game.
      if (mLastScreen == mTitleScreen) {
        mLastScreen = mStartScreen;
        mStartScreen.FadeOut();
        mTitleScreen.FadeIn();
      }
      else {
        mLastScreen = mStartScreen;
        mStartScreen.FadeOut();
        mGameScreen.FadeIn();
        mGameScreen.ResumeGame();
      }
    }

    //called when the game screne's "New" button is clicked
    void mGameNewGame_Click(object sender, RoutedEventArgs e) {
      mLastScreen = mGameScreen;
      mGameScreen.FadeOut();
      mStartScreen.FadeIn();
      // The game stays paused while the start screen is shown; Cancel resumes it.
      mGameScreen.PauseGame();
    }

    //called when the game screne's "Quit" button is clicked
    void mGameQuit_Click(object sender, RoutedEventArgs e) {
      mLastScreen = mGameScreen;
      mGameScreen.FadeOut();
      mTitleScreen.FadeIn();
      // Quitting ends the game, so Cancel from a later start screen goes to the title instead.
      mGameScreen.QuitGame();
    }
  }
}
