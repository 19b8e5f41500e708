/*
 * Shows the requirements of one merit badge for one year in a web view under a "name (year)"
 * header. The HTML comes from the synced details in the database when they hold any text.
 * Otherwise it comes from AdvMeritBadge's built-in requirements, and failing that the page is
 * empty.
 */
using System.Linq;
using Xamarin.Forms;
using TellaRa.Formats;

namespace TellaRa
{
	public class AdvPartialMBDetails : TMContentPage
	{
		async void LoadToolBar()
		{
			ToolbarItems.Add(new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) });
		}
		async void goHome()
		{
			await Navigation.PopToRootAsync();
		}

		public AdvPartialMBDetails(string number, string year, string name) : base(true)
		{
			LoadToolBar();
			// callers listing badges with their year pass "Name  (year)"
			name = (name ?? "").Replace("  (" + year + ")", "");
			// After the strip, a name "Camping  (2019)" with year "2019" reads "Camping", so the
			// header shows "Camping (2019)" with a single space.
			Title = "MB Reqt's";
			var header = new TMHeader(true);
			header.Text = name + " (" + year + ")";

			// the requirements the sync stored, else the ones shipped with the app
			var detail = App.Database.GetMeritBadgeDetails().FirstOrDefault(d => d.Number == number && d.Year == year);
			var source = new HtmlWebViewSource();
			int badgeNumber;
			// Stored details are used only when their RequirementString is non-empty. A number
			// that is not an integer, or a null year, leaves the page empty.
			if (detail != null && !string.IsNullOrEmpty(detail.RequirementString))
				source.Html = detail.RequirementString;
			else if (int.TryParse(number, out badgeNumber) && year != null)
				source.Html = AdvMeritBadge.GetBadgeReqts(badgeNumber, year, name);
			else
				source.Html = "";

			// FillAndExpand lets the web view take the height left below the header.
			var webView = new WebView { Source = source, VerticalOptions = LayoutOptions.FillAndExpand };
			var layout = new TMStackLayout(false, true);
			layout.Children.Add(header);
			layout.Children.Add(webView);
			Content = layout;
		}
	}
}
