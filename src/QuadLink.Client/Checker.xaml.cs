/*
 * Plays a checker's drop animation and reports when it ends: DropChecker starts mDropAnimation,
 * and its Completed handler raises DropCompleted.
 */
using System;
using System.Windows.Controls;

namespace QuadLink.Client {
  public partial class Checker : UserControl {

    public Checker() {
      InitializeComponent();

      mDropAnimation.Completed += new EventHandler(mDropAnimation_Completed);
    }

    public event EventHandler DropCompleted;

    public int GameId { get; set; }

    // public methods

    public void DropChecker() {
      mDropAnimation.Begin();
    }

    // event handlers

    private void mDropAnimation_Completed(object sender, EventArgs e) {
      // With no subscriber, the completion is simply ignored.
      if (DropCompleted != null) DropCompleted(this, EventArgs.Empty);
    }
  }
}
