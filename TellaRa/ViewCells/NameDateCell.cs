/*
 * NameDateCell lays out a name and a date side by side in a list row, bound to the name, date and
 * color properties of NameDateData, which sorts by SortString.
 */
using System;

using Xamarin.Forms;
using TellaRa.Formats;

namespace TellaRa.ViewCells
{
	internal class NameDateCell : ViewCell
	{
		public NameDateCell ()
		{
			// The auto column sizes to the date, and the star column gives the name all the
			// remaining width, so the date keeps its full width.
			Grid _grid = new Grid { 
				Padding = new Thickness (5, 0, 0, 0),
				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};
			TMLabel labelName = new TMLabel (true);
			TMLabel labelDate = new TMLabel (true);

			// Binding paths are case-sensitive and match NameDateData's lower-case property names;
			// renaming either side leaves the label unbound.
			labelName.SetBinding (Label.TextProperty, "name");
			labelDate.SetBinding (Label.TextProperty, "date");
			labelDate.SetBinding (Label.TextColorProperty, "color");

			_grid.Children.Add (labelName, 0, 0);
			_grid.Children.Add (labelDate, 1, 0);

			View = _grid;
		}
	}

	public class NameDateData : IComparable <NameDateData>
	{
		public NameDateData ()
		{
			// Black by default, so the date shows in black unless a caller sets another color.
			color = Color.Black;
		}
		public int id { get; set; }
		public string name { get; set; }
		public string date { get; set; }
		public Color color { get; set; }
		public string SortString { get; set; }

	
		/// <summary>
		/// Orders by SortString with string.CompareTo, which is culture-aware: "Adams" against
		/// "Baker" gives a negative result, so List.Sort puts Adams first. A null SortString on
		/// this object throws, and a null on the other side sorts that item first.
		/// </summary>
		public int CompareTo (NameDateData other)
		{
			return SortString.CompareTo (other.SortString);
		}
	}
}
