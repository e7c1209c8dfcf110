using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace QuadLink.Common {
    public class Player {
        private const int WIN_VALUE = 100;

        public Player(int index) {
            Index = index;
        }

        public Player Next { get; set; }


        /// <summary>
        /// Passed to the board as the player id and compared with Board.Winner.
        /// </summary>
        public int Index { get; set; }  // index in the player list. Big assumption. 


        public Move GetBestMove(Board board, int depth) {

            // use NegaMax

            MoveList moveList = new MoveList(); 
            // The root window stays at (-1000000, 1000000) for every column, so each score is
            // exact and never cut off.
            int value, max = -1000000, min = 1000000;
            for (int i = 0; i < board.Width; i++) { // go through all possibly valid moves
                if (board.ApplyMove(Index, i)) {
                    // The opponent searches from its own view, so its score is negated back to
                    // ours.
                    value = -Next.NegaMax(board, depth, -min, -max);

                    // Undo before trying the next column so the board is unchanged when this
                    // method returns.
                    board.RemoveMove(i);
                    moveList.AddMove(new Move(i, value));
                }
            }

            // check to see if a 'winning move' value was found. This can only occur if a deeper move can win, or not. If it is
            // the opponent may be able to win no matter what, so this needs to be corrected
            MoveList bestMoves = moveList.GetBestMoves();

            // A best score of -(100 + depth - 1), e.g. -103 at depth 4, means every move lets the
            // opponent win on the very next turn. Playing a column the opponent would win with at
            // least blocks one threat.
            if (bestMoves.BestValue == -(WIN_VALUE + depth - 1)) {
                MoveList opponentWinning = Next.GetWinningMoveList(board);
                if (opponentWinning.Count > 0) {
                    bestMoves = opponentWinning;
                }
            }
            // Null when no column could be played.
            return bestMoves.GetRandomMove();
        }

        public MoveList GetWinningMoveList(Board board) {
            // will loop through and return the move that the opponent WOULD play if there was no other possibility
            MoveList winningMoves = new MoveList();

            for (int i = 0; i < board.Width; i++) {
                if (board.ApplyMove(Index, i)) {
                    // Winner is read while the trial move is still on the board.
                    if (board.Winner == Index) {
                        // Only the column is used, so the value is 0.
                        winningMoves.AddMove(new Move(i, 0));
                    }
                    board.RemoveMove(i);
                }
            }

            return winningMoves;
        }

        /// <summary>
        /// Scores the board for this player with alpha-beta pruning. Remaining depth is added to a
        /// win, so a win found at depth 4 (104) beats one found at depth 2 (102).
        /// </summary>
        public int NegaMax(Board board, int depth, int alpha, int beta) {
            // return how good the move will be.
            if (board.Winner == Index) {
                return WIN_VALUE + depth;
            }
            else if (board.Winner == Next.Index) {
                return -(WIN_VALUE + depth);
            }

            // Reaching the depth limit without a winner scores as a tie.
            if (depth == 0) {
                return 0; // return a tie when the end of the tree is reached. (We could have an evaulation function here)
            }

            // continue iterating through the tree, all the while tracking the best move

            for (int i = 0; i < board.Width; i++) {
                if (board.ApplyMove(Index, i)) {
                    int value = -Next.NegaMax(board, depth - 1, -beta, -alpha);
                    board.RemoveMove(i);

                    alpha = Math.Max(alpha, value);
                    // Fail-hard cutoff: the caller already has a better line, so the remaining
                    // columns are skipped.
                    if (alpha >= beta)
                        return beta;
                }
            }

            // If no column is playable, alpha comes back unchanged.
            return alpha;
        }
    }
}
