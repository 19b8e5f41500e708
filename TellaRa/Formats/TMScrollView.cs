/*
 * A scroll view that fills and expands vertically within its parent.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMScrollView : ScrollView
	{
		public TMScrollView (bool showOnAdult)
		{
			VerticalOptions = LayoutOptions.FillAndExpand;
		}
	}
}
