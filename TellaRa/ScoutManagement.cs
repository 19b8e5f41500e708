/*
 * Lists all scouts by name, and tapping one offers Advancement or Medical Information in an action
 * sheet. Advancement opens that scout's Advancement page. The medical choice goes through
 * ShowMedical, which reads the stored permissions and either shows an access alert or opens
 * ScoutMedical.
 */
using System;
using Xamarin.Forms;
using TellaRa.Models;
using System.Linq;
using TellaRa.Formats;

namespace TellaRa
{
	public class ScoutManagement : TMContentPage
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

		public ScoutManagement () : base(true) {

			LoadToolBar ();
			// This local named Title hides the page's Title property, which is why the page title
			// is set through this.Title.
			var Title = new TMHeader (true);
			Title.Text = "Select Scout...";
			this.Title = "Scout Management";
			LV = new TMTextCellListView ();
			LV.ItemsSource = App.Database.GetScouts ().OrderBy(o => o.Name).ToList();
			LV.ItemTapped += async (object sender, ItemTappedEventArgs args) =>
			{
				var scout = args.Item as Scout;
				// Clearing the selection lets the same scout be tapped again.
				LV.SelectedItem = null;
				if (scout == null)
					return;
				// Cancel, or any answer matching neither option, does nothing.
				var choice = await DisplayActionSheet (scout.Name, "Cancel", null, "Advancement", "Medical Information");
				if (choice == "Advancement")
					await Navigation.PushAsync (new Advancement (scout));
				else if (choice == "Medical Information")
					await ShowMedical (scout);
			};
			var layout = new TMStackLayout (true,true);
			layout.Children.Add (Title);
			layout.Children.Add (LV);

			Content = layout;
		}

		async System.Threading.Tasks.Task ShowMedical (Scout scout) {
			var Permissions = await TSIFunctions.GetPermissions();
			// Access is refused when Scout Medical access is off, when Scout Personal access is
			// "NONE", or when the scout's DoctorName is "PROTECTED". Only the last case gets the
			// message about this particular scout.
			if (!Permissions.ScoutMedical || Permissions.ScoutPersonal.ToUpper() == "NONE" || (scout.DoctorName ?? "").ToUpper() == "PROTECTED")
			{
				if ((scout.DoctorName ?? "").ToUpper() == "PROTECTED")
					await DisplayAlert ("Password Protected", "Your LanroLix Web 'UserID' does not have access to this Scout's Medical data.", "OK");
				else
					await DisplayAlert ("Password Protected", "Your LanroLix Web 'UserID' does not have access to Scout Medical data.", "OK");
			}
			else
				await Navigation.PushAsync (new ScoutMedical (scout));
		}
	}
}
