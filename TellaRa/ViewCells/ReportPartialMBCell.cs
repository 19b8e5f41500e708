/*
 * ReportPartialMBCell shows a bold badge name above blue details in a one-column, two-row grid. It
 * binds to the Name and Details of ReportPartialMBData, which sorts by SortString.
 */
using System;

using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;

namespace TellaRa.ViewCells
{
	internal class ReportPartialMBCell : ViewCell
	{
		public ReportPartialMBCell ()
		{
			Grid _grid = new Grid { 
				Padding = new Thickness (5, 0, 0, 0),
				ColumnDefinitions = {
					new ColumnDefinition { Width = GridLength.Auto } // Note: We need to explicity state the first cell is going to be Auto.
				},
				RowDefinitions = {
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				}
			};

			// The name label asks for a fixed height of 30, while the details row is Auto and
			// grows with its text.
			TMLabel labelMerit = new TMLabel (true);
			TMLabel labelDetails = new TMLabel (true);
			labelMerit.HeightRequest = 30;
			labelMerit.FontAttributes = FontAttributes.Bold;

			// The paths "Name" and "Details" must match ReportPartialMBData's property names
			// exactly, or the labels stay empty.
			labelMerit.SetBinding (Label.TextProperty, "Name");
			labelDetails.SetBinding (Label.TextProperty, "Details");
			// Colors are set directly rather than bound, so every row shows blue details under a
			// black name.
			labelDetails.TextColor = Color.Blue;
			labelMerit.TextColor = Color.Black;

			_grid.Children.Add (labelMerit, 0, 0);
			_grid.Children.Add (labelDetails, 0, 1);

			View = _grid;
		}
	}

	public class ReportPartialMBData : IComparable <ReportPartialMBData>
	{
		public ReportPartialMBData ()
		{
		}

		public int Id { get; set; }
		public string Name { get; set; }
		public string Details { get; set; }
		public string SortString { get; set; }

		/// <summary>
		/// Sorts by SortString with culture-aware string comparison: "A" against "B" gives a
		/// negative result, so A comes first. A null SortString on this object throws, and a null
		/// on the other side sorts that item first.
		/// </summary>
		public int CompareTo (ReportPartialMBData other)
		{
			return SortString.CompareTo (other.SortString);
		}
	}
}
