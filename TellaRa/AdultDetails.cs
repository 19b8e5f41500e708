/*
 * Shows one adult as a two-row grid of tappable images, one for personal and one for medical data.
 * Each tap fetches permissions before it pushes the matching detail page. The toolbar's home item
 * pops back to the navigation root.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;

namespace TellaRa
{
	public class AdultDetails : TMContentPage
	{
		async void LoadToolBar() {
			var ti1 = new ToolbarItem {
				Icon = "home.png", Name = "Home",
				Command = new Command(goHome)};
			ToolbarItems.Add(ti1);
		}
		async void goHome() {
			await Navigation.PopToRootAsync();
		}
		public AdultDetails (Adult adult) : base(true) {

			LoadToolBar ();
			// The header shows the adult's name, while the page title stays the fixed section
			// name.
			var Title = new TMHeader (true);
			Title.Text = adult.Name;
			this.Title = "Adult Management";

			var GL = new Grid () 
			{VerticalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star)},
					new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star)}
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) }
				}};
			GL.RowSpacing = 10;
			GL.ColumnSpacing = 10;

			var ImgPersonal = new Image ();
			ImgPersonal.BackgroundColor = Color.White;
			ImgPersonal.Source = "PersonalAdultBoard.png";

			var ImgMedical = new Image ();
			ImgMedical.BackgroundColor = Color.White;
			ImgMedical.Source = "MedicalInfo.png";
			GL.Children.Add (ImgPersonal, 0, 0);
			GL.Children.Add (ImgMedical, 0, 1);

			var Tapped1 = new TapGestureRecognizer ();
			Tapped1.Tapped +=  async (s, e) => {
				// Permissions are fetched again on every tap, so a change in access takes effect
				// without reopening this page. The personal page is refused only when personal
				// access is "NONE" (compared case-insensitively) and contact-info access is also
				// off; either one alone is enough to open it.
				var Permissions = await TSIFunctions.GetPermissions();
				if (Permissions.AdultPersonal.ToUpper() == "NONE" && !Permissions.AdultContactInfo)
				{
					await DisplayAlert ("Password Protected", "Your LanroLix Web 'UserID' does not have access to Adult Personal data.", "OK");
				} else {
				Navigation.PushAsync (new AdultPersonal (adult));
				}
			};
			ImgPersonal.GestureRecognizers.Add (Tapped1);
			var Tapped = new TapGestureRecognizer ();
			Tapped.Tapped +=  async (s, e) => {
				var Permissions = await TSIFunctions.GetPermissions();
				// Medical data needs the medical flag and any personal access other than "NONE".
				// It is refused for this adult alone when the doctor name reads "PROTECTED", and
				// that case is checked first so it gets its own message.
				if (!Permissions.AdultMedical || Permissions.AdultPersonal.ToUpper() == "NONE" || adult.DoctorName.ToUpper() == "PROTECTED")
				{
					if (adult.DoctorName.ToUpper() == "PROTECTED")
						await DisplayAlert ("Password Protected", "Your LanroLix Web 'UserID' does not have access to this Adult's Medical data.", "OK");
					else
					await DisplayAlert ("Password Protected", "Your LanroLix Web 'UserID' does not have access to Adult Medical data.", "OK");
				}
				else
					Navigation.PushAsync (new AdultMedical (adult));
			};
			ImgMedical.GestureRecognizers.Add (Tapped);

			var layout = new TMStackLayout (false,true);
			layout.Children.Add (Title);
			layout.Children.Add (GL);
			Content = layout;
		}	
	}
}
