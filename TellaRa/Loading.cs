/*
 * Shows a page titled Loading with one large, bold, centered "Loading..." label.
 */
using Xamarin.Forms;

namespace TellaRa
{
	public class Loading : ContentPage
	{
		public Loading()
		{
			this.Title = "Loading";
			var main = new Label {
				Text = "Loading...",
				Font = Font.SystemFontOfSize (25, FontAttributes.Bold),
				HorizontalOptions = LayoutOptions.Center	
			};
			Content = main;
		}
	}
}
