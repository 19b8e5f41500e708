/*
 * A vertical stack layout that fills and expands vertically within its parent.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMStackLayout : StackLayout
	{
		public TMStackLayout (bool showOnAdult, bool padded)
		{
			Orientation = StackOrientation.Vertical;
			VerticalOptions = LayoutOptions.FillAndExpand;
		}
	}
}
