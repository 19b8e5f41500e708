/*
 * Shows the locally stored activities as a tappable list, opens the details page for a tapped
 * activity, and checks the user's permissions before opening the editor for a new one. The
 * constructor builds the toolbar and the list view first. Each time the page appears, LoadList
 * refills that list with the last six months of activities and scrolls to the next upcoming one.
 * DownloadData reads connection values through GetSettings, fetches activity JSON from the web
 * service, replaces the local Activity table with it and rebuilds the page.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;

using Xamarin.Forms;
using TellaRa.Models;
using Activity = TellaRa.Models.Activity;
using Flurl.Http;
using Newtonsoft.Json;
using Acr.UserDialogs;
using TellaRa.Formats;

namespace TellaRa
{
	public class ActivityManagement : TMContentPage
	{

		/// <summary>
		/// Full request URL of the last download, kept in a field so the error handlers can strip
		/// it out of exception messages.
		/// </summary>
		string webstring;
		List<Members> members;
		List<Activity> Sorted;
		/// <summary>
		/// Connection values filled by GetSettings and read by DownloadData to build the request
		/// URL.
		/// </summary>
		string UserID, Password, Server, CustomerNumber;
		TMHeader Header;
		TMTextCellListView LV;

		public ActivityManagement() : base(true)
		{

			Header = new TMHeader(true) { Text = "Select Activity..." };

			this.Title = "Activity Management";

			LoadToolBar();
			// LoadPage must run here, before OnAppearing, because LoadList writes to the LV that
			// LoadPage creates.
			LoadPage();
		}

		// called when we return from other pages
		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Reloads on every appearance so activities added or edited on pushed pages show up
			// when the user navigates back.
			LoadList();
		}


		void LoadList()
		{
		
			var activity = App.Database.GetActivities().ToList();

			// prepare the dates to use in sorting
			DateTime myDate;
			Boolean found = false;
			DateTime myDate2 = DateTime.Now;

			// get the date 6 months ago
			myDate2 = myDate2.AddMonths(-6);
			// The sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) makes the ordinal string comparison
			// below follow date order, as long as SortString uses the same pattern.
			string startrange = myDate2.ToString("s");

			// Keeps only activities later than the cutoff, in ascending order, replacing the
			// descending list that LoadPage first bound.
			Sorted = (
	            from o in activity
				where String.Compare(o.SortString,startrange) > 0
				orderby o.SortString 
	            select o).ToList();

			LV.ItemsSource = Sorted;

			// Stops before scrolling, because with an empty list Sorted[Sorted.Count-1] would
			// index -1.
			if(Sorted.Count == 0) return;

				myDate = DateTime.Now;
				// Centers the first activity dated now or later, passing over entries whose
				// SortString is not a date; because the list is ascending, that match is the
				// soonest upcoming one.
				foreach(Activity A in Sorted)
				{
					if(TSIFunctions.IsDate(A.SortString) && Convert.ToDateTime(A.SortString) >= myDate)
					{
						LV.ScrollTo(A, ScrollToPosition.Center, false);
						found = true;
						break;
					}
				}

				if(!found)
				{
					// When every activity is in the past, the list shows its end, which holds the
					// most recent one.
					LV.ScrollTo(Sorted[Sorted.Count-1], ScrollToPosition.End, false);
				}
			
		}


        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }

        async void AddNew()
        {
            // do access
            var access = await TSIFunctions.GetPermissions();

            ISQLite database = DependencyService.Get<ISQLite>();
            database.GetConnection();
            var oset = App.Database.GetSettings();
            var ch = App.Database.GetChanges();
            List<Settings> oSettings = oset.ToList();

            // With no settings row the permission check is skipped and the editor opens directly.
            if (oSettings.Count() > 0)
            {
                // The required access depends on the server: "tmweb" needs ADD and any other
                // server needs WRITE; ToLower and ToUpper make both comparisons ignore case.
                if (oSettings[0].Server.ToLower() == "tmweb")
                {
                    if (access.Activities.ToUpper() != "ADD")
                    {
                        await DisplayAlert("Password Protected", "Your LanroLix Web 'UserID' does not have add/delete access to Activities.", "OK");
                        return;
                    }
                }
                else
                {
                    if (access.Activities.ToUpper() != "WRITE")
                    {
                        await DisplayAlert("Password Protected", "Your LanroLix Web 'UserID' does not have write access to Activities.", "OK");
                        return;
                    }
                }

            }

            await Navigation.PushAsync(new ActivityEdit(null));
        }

        private async void LoadToolBar()
		{
			var home = new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) };
            var add = new ToolbarItem { Icon = "add.png", Name = "Add", Command = new Command(AddNew) };

            ToolbarItems.Add(add);
            ToolbarItems.Add(home);
        }

        private void LoadPage()
        {

			Header = new TMHeader(true) { Text = "Select Activity..." };

			LV = new TMTextCellListView();
			var OrderedActivitys = (from o in App.Database.GetActivities().ToList()
									orderby o.SortString descending
									select o).ToList();
						    
			LV.ItemsSource = OrderedActivitys;
		    			
			// Opens details for the tapped activity and clears the selection so the same row can
			// be tapped again right away.
			LV.ItemTapped += (object sender, ItemTappedEventArgs args) =>
		    {
				var A = args.Item as Activity;
		        if (A == null) return;
				this.Navigation.PushAsync(new ActivityDetails(A));
				LV.SelectedItem = null;
		    };
		    

			var layout = new TMStackLayout(true, true);

			layout.Children.Add(Header);
			layout.Children.Add(LV);


			// Replacing Content means a later call, as after a download, swaps in a fresh header
			// and list view.
			Content = layout;

		}


		private async Task<bool> GetSettings()
		{
			ISQLite database = DependencyService.Get<ISQLite>();
			database.GetConnection();

			var mset = App.Database.GetSettings();

			List<Settings> mSettings = mset.ToList();
			// Reads only the first stored settings row.
			CustomerNumber = mSettings[0].CustomerNumber;

			// Customer numbers containing "test" skip the padding, the validation and the "T"
			// suffix.
			if (!CustomerNumber.Contains("test"))
			{
				// Left-pads to six digits: "123" becomes "00123", then "000123", and finally
				// "000123T"; "12" only reaches "0012", fails the length check and shows the alert.
				if(CustomerNumber.Length <= 4) CustomerNumber = "00" + CustomerNumber;
				if (CustomerNumber.Length == 5) CustomerNumber = "0" + CustomerNumber;

				int ix;
				if (!int.TryParse(CustomerNumber.Trim(), out ix) || CustomerNumber.Length != 6)
				{
					await DisplayAlert("Customer Number incorrect", "Please make sure the 'Customer Number' item is correct under settings", "OK");
					return false;
                }

				CustomerNumber = CustomerNumber + "T";
			}

			UserID = mSettings[0].UserID;
			Password = mSettings[0].Password;
			Server = mSettings[0].Server;

			return true;
		}


		private async void Refresh()
		{
			using (UserDialogs.Instance.Loading("Downloading"))
			{
				await DownloadData();
			}
		}


		private async Task DownloadData()
		{

		try
			{
				// Ends the download when the customer number does not validate, after GetSettings
				// has shown its alert.
				if (await GetSettings() == false) return;

				// add the ticks to avoid any caching
				DateTime localTime = DateTime.Now;
				long ticks = localTime.Ticks;

                // The customer number, user ID and password are each encoded and sent as path
                // segments, and the server setting becomes the host prefix.
                webstring = "https://" + Server + ".example/TMMobileWebService/TellaRa.svc/GetActivityData/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password) + "?" + ticks;

				ISQLite database = DependencyService.Get<ISQLite>();
				SQLite.SQLiteConnection connection = database.GetConnection();

				// download the data
				string jsonString;
				using (Stream s = await webstring.GetStreamAsync())
				using (TextReader tr = new StreamReader(s))
				{
					jsonString = tr.ReadToEnd();
				}

				JsonTextReader reader = new JsonTextReader(new StringReader(jsonString));
				ActivityData pulledData = JsonConvert.DeserializeObject<ActivityData>(jsonString);


				// A non-empty title from CheckServerMessage means the server returned a message
				// instead of data, so it is shown and the local table is left untouched.
				if (TSIFunctions.CheckServerMessage(pulledData.Message).Title != "")
				{
					AlertMessage message = TSIFunctions.CheckServerMessage(pulledData.Message);
					DisplayAlert(message.Title, message.Text, message.Accept, message.Cancel);
					return;
				}


				// Delete local tables and recreate them. 
				connection.DropTable<Models.Activity>();
				// Recreating the table empties it, so the download replaces the stored activities
				// rather than merging with them.
				connection.CreateTable<Models.Activity>();


				int i;
				int total;
				total = pulledData.Activity.Count;
				for (i = 0; i < total; i++)
				{
					// Saves each downloaded activity in turn; a list with zero activities leaves
					// the recreated table empty.
					App.Database.SaveItem(pulledData.Activity[i]);
				}

				DisplayAlert("Download Complete", "Download Complete", "OK");


				// recreate page with the updated activities
				LoadPage();

			}
			catch (FlurlHttpTimeoutException timeoutException)
			{
				DisplayAlert("Download error", "Connection has timed out.", "OK");
			}
			catch (FlurlHttpException flurlException)
			{
				// Replaces the request URL inside the error text with the service name, so the
				// credentials in its path are not shown to the user.
				string message = flurlException.Message.Replace(webstring, "LanroLix Web Service");
				DisplayAlert("Download error", message, "OK");
			}
			catch (Exception ex)
			{
				// webstring is null when the failure came before the URL was built, such as inside
				// GetSettings, and string.Replace throws on a null search value.
				string message = webstring == null ? ex.Message : ex.Message.Replace(webstring, "LanroLix Web Service");
				DisplayAlert("Download error", message, "OK");
			}
		}



	}
}
