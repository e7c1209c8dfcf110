/*
 * Start-game panel where each colour's difficulty control is enabled only while that colour's
 * computer option is checked, and which fades in and out like the other screens, collapsing once
 * the fade-out finishes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using QuadLink.Common;

namespace QuadLink.Client {
  public partial class StartScreen : UserControl {

    public StartScreen() {
      InitializeComponent();

      // set up the callbacks

      mRedComputer.Checked += new RoutedEventHandler(mRedComputer_Checked);
      // Unchecking disables the difficulty control again, keeping it in step with the box.
      mRedComputer.Unchecked += new RoutedEventHandler(mRedComputer_Unchecked);

      mBlackComputer.Checked += new RoutedEventHandler(mBlackComputer_Checked);
      mBlackComputer.Unchecked += new RoutedEventHandler(mBlackComputer_Unchecked);

      // Hiding waits for the animation's Completed event, so the panel stays visible while it
      // fades.
      mFadeOutAnimation.Completed += new EventHandler(mFadeOutAnimation_Completed);
    }

    // private methods

    private void mRedComputer_Checked(object sender, RoutedEventArgs e) {
      mRedDificulty.IsEnabled = true;
    }

    private void mRedComputer_Unchecked(object sender, RoutedEventArgs e) {
      mRedDificulty.IsEnabled = false;
    }

    private void mBlackComputer_Checked(object sender, RoutedEventArgs e) {
      mBlackDificulty.IsEnabled = true;
    }

    private void mBlackComputer_Unchecked(object sender, RoutedEventArgs e) {
      mBlackDificulty.IsEnabled = false;
    }

    // public methods

    public void FadeIn() {
      mFadeInAnimation.Begin();
      Visibility = System.Windows.Visibility.Visible;
    }

    public void FadeOut() {
      // Visibility is not changed here; mFadeOutAnimation_Completed collapses the screen
      // afterwards.
      mFadeOutAnimation.Begin();
    }

    // event handlers

    private void mFadeOutAnimation_Completed(object sender, EventArgs e) {
      Visibility = System.Windows.Visibility.Collapsed; // once the fade out animation is complete, hide the start screen
    }
  }
}
