/*
 * Collects scored moves, tracks the highest score as they are added, and can pick a random move
 * among those tied for best.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace QuadLink.Common {
	public class MoveList : List<Move> {
		private Random mRandom = new Random();

		public MoveList() {
			// Starts at int.MinValue so the first added move always sets BestValue.
			BestValue = int.MinValue;
		}

		public int BestValue { get; set; }

		/// <summary>
		/// Only AddMove updates BestValue; the inherited List.Add leaves it unchanged.
		/// </summary>
		public void AddMove(Move move) {
			BestValue = Math.Max(BestValue, move.Value);
			base.Add(move);
		}

		public Move GetRandomMove() {
			// Returns a random item.
			if (this.Count == 0) {
				return null;
			}

			return this[mRandom.Next(Count)];
		}

		public MoveList GetBestMoves() {
            MoveList found = new MoveList();

            foreach (Move move in this) {
                if (move.Value == BestValue) {
                    found.AddMove(move);
                }
            }

            return found;
		}
	}
}
