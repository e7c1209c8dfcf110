/*
 * Names the two checker colours, Red and Black.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace QuadLink.Client {
		public enum CheckerColor {
				Red, //0
				Black // 1
		}
}
