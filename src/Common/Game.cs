/*
 * Holds one board and two players linked in a cycle through Next, so turns alternate; Reset clears
 * the board and gives the turn back to the first player.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace QuadLink.Common {
    public class Game {
        
        public Game() {
            Board = new Common.Board();

            PlayerList = new List<Player>();
            PlayerList.Add(new Player(1));
            PlayerList.Add(new Player(2));
            // Each player's Next points at the other, so Next.Next returns to the same player.
            PlayerList[0].Next = PlayerList[1];
            PlayerList[1].Next = PlayerList[0];

            CurrentPlayer = PlayerList[0];
        }

        public Board Board { get; set; }

        public List<Player> PlayerList { get; set; }

        public Player CurrentPlayer { get; set; }

        public void Reset() {
            Board.Reset();
            CurrentPlayer = PlayerList[0];
        }
    }
}
