using System.Windows;
using System.Windows.Controls;

namespace QuadLink.Client {
  public partial class Column : UserControl {

    public Column() {
      InitializeComponent();
    }

    public int Index { get; set; }

    // public methods

    // adds a still checker at the given height; six rows of 50, the bottom row is height 1
    public void AddChecker(CheckerColor color, double layer) {
      Checker checker = new Checker();
      checker.mRed.Visibility = color == CheckerColor.Red ? Visibility.Visible : Visibility.Collapsed;
      checker.mBlack.Visibility = color == CheckerColor.Black ? Visibility.Visible : Visibility.Collapsed;
      // Canvas top in pixels: layer 1 gives 250 and layer 6 gives 0, the same targets
      // GameScreen.Play drops to.
      Canvas.SetTop(checker, 300 - layer * 50);
      mRows.Children.Add(checker);
    }

    // the checker in row y from the bottom
    public Checker GetChecker(int y) {
      // Children are added bottom-up, one per row, so the child index equals the row.
      return (Checker)mRows.Children[y];
    }
  }
}
