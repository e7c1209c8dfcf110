using System.Windows.Controls;

namespace QuadLink.Client {
  public partial class Board : UserControl {

    public Board() {
      InitializeComponent();
    }

    // public methods

    public Column GetColumn(int x) {
      // x must be within the children count, and the cast fails if a child is not a Column.
      return (Column)LayoutRoot.Children[x]; // the seven columns, left to right
    }
  }
}
