/*
 * Lists every adult from the local database, sorted by name, and opens the details page for the
 * adult tapped.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using TellaRa.Models;
using System.Linq;
using TellaRa.Formats;

namespace TellaRa
{
	public class AdultManagement : TMContentPage
	{
		TMTextCellListView LV;
		async void LoadToolBar() {
			var ti1 = new ToolbarItem {
				Icon = "home.png", Name = "Home",
				Command = new Command(goHome)};
			ToolbarItems.Add(ti1);
		}
		async void goHome() {
			await Navigation.PopToRootAsync();
		}

		public AdultManagement () : base(true) {

			LoadToolBar ();
			var Title = new TMHeader (true);
			Title.Text = "Select Adult...";
			this.Title = "Adult Management";
			LV = new TMTextCellListView ();
			// The list is read once when the page is built, so adults added later appear only on a
			// new instance of this page.
			var adults = App.Database.GetAdults ().ToList().OrderBy(o => o.Name).ToList();
			LV.ItemsSource = adults;
			LV.ItemTapped += (object sender, ItemTappedEventArgs args) =>
			{
				var adult = args.Item as Adult;
				if (adult == null)
					return;
				Navigation.PushAsync(new AdultDetails(adult));
				// Clearing the selection after pushing lets the same adult be tapped again on
				// return, instead of the row staying highlighted.
				LV.SelectedItem = null;
			}; 
			var layout = new TMStackLayout (true,true);
			layout.Children.Add (Title);
			layout.Children.Add (LV);

			Content = layout;
		}

	}
}
