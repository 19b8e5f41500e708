/*
 * Builds a read-only page of one adult's name, address, phones and e-mails. BSA ID, spouse and two
 * leader positions are added unless the stored Adult Personal permission is "NONE". The
 * constructor adds a Home button and calls LoadPage. LoadPage awaits the permissions, then fills a
 * stack that goes inside a scroll view. Phone and e-mail rows come from ScoutMedical's helpers, so
 * they look and act as on the scout medical page.
 */
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;

namespace TellaRa
{
	public class AdultPersonal : TMContentPage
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
		public AdultPersonal (Adult adult) : base(true) {
			LoadToolBar ();
			Title = "Adult Personal";
			LoadPage (adult);
		}

		async void LoadPage (Adult adult) {
			var Permissions = await TSIFunctions.GetPermissions();
			// Without Adult Personal access the UserID may still see contact information.
			bool contactOnly = Permissions.AdultPersonal.ToUpper() == "NONE";

			var header = new TMHeader (true);
			header.Text = "Adult Personal";
			var stack = new TMStackLayout (false, true);
			stack.Children.Add (new TMLabel (true) { Text = adult.Name });
			if (!contactOnly) {
				stack.Children.Add (new TMLabel (true) { Text = "BSA ID: " + adult.BSAID });
				stack.Children.Add (new TMLabel (true) { Text = "Spouse: " + adult.Spouse });
			}
			// Blank labels are spacers between the identity, address, contact and position groups.
			stack.Children.Add (new TMLabel (true) { Text = " " });
			stack.Children.Add (new TMLabel (true) { Text = adult.Address1 });
			// Address2 is left out only when it is exactly ""; any other value gets its own label.
			if (adult.Address2 != "")
				stack.Children.Add (new TMLabel (true) { Text = adult.Address2 });
			stack.Children.Add (new TMLabel (true) { Text = adult.City + ", " + adult.State + " " + adult.Zip });
			stack.Children.Add (new TMLabel (true) { Text = " " });
			stack.Children.Add (ScoutMedical.AddPhone (this, adult.Phone1Type, adult.Phone1Number, adult.Name));
			stack.Children.Add (ScoutMedical.AddPhone (this, adult.Phone2Type, adult.Phone2Number, adult.Name));
			stack.Children.Add (ScoutMedical.AddPhone (this, adult.Phone3Type, adult.Phone3Number, adult.Name));
			stack.Children.Add (ScoutMedical.AddPhone (this, adult.Phone4Type, adult.Phone4Number, adult.Name));
			stack.Children.Add (ScoutMedical.AddEmail (adult.Email1));
			stack.Children.Add (ScoutMedical.AddEmail (adult.Email2));
			if (!contactOnly) {
				stack.Children.Add (new TMLabel (true) { Text = " " });
				stack.Children.Add (new TMLabel (true) { Text = "Position: " + adult.LeaderPOS1 });
				stack.Children.Add (new TMLabel (true) { Text = "Position: " + adult.LeaderPOS2 });
			}

			// The header and details share one inner stack so they scroll together as one block.
			var inner = new TMStackLayout (false, true);
			inner.Children.Add (header);
			inner.Children.Add (stack);
			var scroll = new TMScrollView (true);
			scroll.Content = inner;
			Content = scroll;
		}
	}
}
