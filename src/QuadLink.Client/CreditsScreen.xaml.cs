/*
 * Credits panel that fills its text from App values and fades in and out; it becomes visible at
 * once on fade-in but collapses only when the fade-out animation completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace QuadLink.Client {
  public partial class CreditsScreen : UserControl {

    public CreditsScreen() {
      InitializeComponent();

      mTitle.Text = App.Product;
      mProduct.Text = App.Product;
      mVersion.Text = App.Version;
      mCopyright.Text = App.Copyright;

      mFadeOutAnimation.Completed += new EventHandler(animation_Completed);
    }

    // public methods

    public void FadeIn() {
      mFadeInAnimation.Begin();
      // Made visible right away so the fade-in animation can be seen.
      Visibility = System.Windows.Visibility.Visible;
    }

    public void FadeOut() {
      mFadeOutAnimation.Begin();
    }

    // event handlers

    private void animation_Completed(object sender, EventArgs e) {
      Visibility = System.Windows.Visibility.Collapsed;
    }
  }
}
