using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace QuadLink.Client {
  public partial class TitleScreen : UserControl {

    /// <summary>
    /// Builds a fixed arrangement of checkers on the title board; each call names a column index,
    /// then a colour and a layer.
    /// </summary>
    public TitleScreen() {
      InitializeComponent();

      // set the copyright. All the other UI elements are set up in the XAML
      mCopyright.Text = App.Copyright;

      //setup column*layer*colour
      
      
      //column layer colour
      mBoard.GetColumn(0).AddChecker(CheckerColor.Black, 2);
      mBoard.GetColumn(0).AddChecker(CheckerColor.Red, 3);
      mBoard.GetColumn(1).AddChecker(CheckerColor.Black, 3);
      mBoard.GetColumn(2).AddChecker(CheckerColor.Red, 3);
      mBoard.GetColumn(3).AddChecker(CheckerColor.Black, 3);
      mBoard.GetColumn(4).AddChecker(CheckerColor.Black, 3);

      mBoard.GetColumn(0).AddChecker(CheckerColor.Red, 4);
      mBoard.GetColumn(1).AddChecker(CheckerColor.Red, 4);
      mBoard.GetColumn(3).AddChecker(CheckerColor.Red, 4);
      mBoard.GetColumn(4).AddChecker(CheckerColor.Black, 4);

      mBoard.GetColumn(3).AddChecker(CheckerColor.Black, 5);

      mBoard.GetColumn(2).AddChecker(CheckerColor.Red, 6.25);

      // The screen collapses only when the fade-out completes, so the fade can be seen.
      mFadeOutAnimation.Completed += new EventHandler(mFadeOutAnimation_Completed);

    }

    // public methods

    public void FadeIn() {
      mFadeInAnimation.Begin();
      // Made visible as the fade-in starts, since a collapsed screen would hide the animation.
      Visibility = System.Windows.Visibility.Visible;
    }

    public void FadeOut() {
      mFadeOutAnimation.Begin();
    }

    // event handlers

    private void mFadeOutAnimation_Completed(object sender, EventArgs e) {
      Visibility = System.Windows.Visibility.Collapsed; // once the fade out animation is complete, hide the title screen
    }

  }
}
