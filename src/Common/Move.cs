/*
 * Pairs a board column with the score a search gave for playing there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace QuadLink.Common {
    public class Move {
        public Move(int column, int value) {
            Column = column;
            Value = value;
        }

        public int Column { get; set; }
        public int Value { get; set; } // (-~,~)

    }
}
