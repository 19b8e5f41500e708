/*
 * The base of the app's pages, giving each a white background.
 */
using Xamarin.Forms;

namespace TellaRa.Formats
{
	public class TMContentPage : ContentPage
	{
		public TMContentPage (bool showOnAdult)
		{
			BackgroundColor = Color.White;
		}
	}
}
