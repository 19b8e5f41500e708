/*
 * Builds the app's home page. Two toolbar items open the settings and sync pages, and a two-by-two
 * grid of images opens the scout, misc, activity and adult pages. Every grid tap runs
 * CheckSettings and then CheckVersion, and it navigates only when both return true. A user with no
 * stored settings, or with a database that is unsynced or out of date, is prompted or warned
 * instead. A small label above the grid shows the last sync date from the local Settings table and
 * is refreshed each time the page appears.
 */
using System;
using Xamarin.Forms;
using System.Linq;
using System.Threading.Tasks;
using TellaRa.Models;
using TellaRa.Formats;
using Settings = TellaRa.Models.Settings;

namespace TellaRa
{
	public class MainPage : ContentPage
	{
		#region Controls

		/// <summary>
		/// Shows the last sync time; it is filled by GetSyncDate both in the constructor and in
		/// OnAppearing.
		/// </summary>
		TMLabel syncText;

		#endregion

		public MainPage ()
		{
			this.Title = "LanroLix Mobile";

            var settings = new ToolbarItem
            {
                Icon = "Settings.png",
				Name = "Settings",
				Command = new Command (ShowSettingsPage)
            };
			ToolbarItems.Add(settings);

            var sync = new ToolbarItem
            {
                Icon = "sync.png",
				Name = "Sync",
				Command = new Command (ShowSyncPage)
            };
			ToolbarItems.Add(sync);

			var mainGrid = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions =
				{
					new RowDefinition {Height = new GridLength(.5,GridUnitType.Star)},
					new RowDefinition {Height = new GridLength(.5,GridUnitType.Star)}
				},
				ColumnDefinitions =
				{
					new ColumnDefinition {Width = new GridLength(.5,GridUnitType.Star)},
				    new ColumnDefinition {Width = new GridLength(.5,GridUnitType.Star)}
				},
				Padding = new Thickness(40),
				RowSpacing = 20,
				ColumnSpacing = 20,
			};

			var scoutsImage = new Image
			{
				Source = "ScoutManagement300w.png",
				BackgroundColor = Color.White
			};

			var miscImage = new Image
			{
				Source = "MiscSign.png",
				BackgroundColor = Color.White
			};

			var activityImage = new Image
			{
				Source = "Activities.png",
				BackgroundColor = Color.White
			};

			var adultImage = new Image
			{
				BackgroundColor = Color.White,
				Source = "leader300w.png"
			};

			var synImage = new Image
			{
				Source = "UploadDownload300w.png",
				BackgroundColor = Color.White
			};


			// Grid.Children.Add takes column then row, so scouts sits top left, misc top right,
			// adults bottom left and activities bottom right.
			mainGrid.Children.Add(scoutsImage, 0, 0);
			mainGrid.Children.Add(miscImage, 1, 0);
			mainGrid.Children.Add(activityImage, 1, 1);
			mainGrid.Children.Add(adultImage, 0, 1);

			mainGrid.BackgroundColor = Color.White;

			var gesture = new TapGestureRecognizer();
			// Each handler awaits the settings check before the version check, so the permissions
			// lookup in CheckVersion only runs once a Settings row exists.
			gesture.Tapped += async (s, e) =>
			{

				if (await CheckSettings())
				{
					if (await CheckVersion())
					{
						await Navigation.PushAsync(new ScoutManagement());
					}
				}
			};

			scoutsImage.GestureRecognizers.Add(gesture);

			gesture = new TapGestureRecognizer();
			gesture.Tapped += async (s, e) =>
			 {
				 if (await CheckSettings())
				 {
					 if (await CheckVersion())
					 {
						 await Navigation.PushAsync(new MiscPage());
					 }
				 }
			 };
			miscImage.GestureRecognizers.Add(gesture);

			gesture = new TapGestureRecognizer();
			gesture.Tapped += async (s, e) =>
			{

				if (await CheckSettings())
				{
					if (await CheckVersion())
					{
						await Navigation.PushAsync(new ActivityManagement());
					}
				}
            };
			activityImage.GestureRecognizers.Add(gesture);

			gesture = new TapGestureRecognizer();
			gesture.Tapped += async (s, e) =>
			{

				if (await CheckSettings())
				{
					if (await CheckVersion())
					{
						await Navigation.PushAsync(new AdultManagement());
					}

				}
			};
			adultImage.GestureRecognizers.Add(gesture);

			syncText = new TMLabel(showOnAdult:false)
			{
				Margin = 0,
				FontSize = 10
			};

			// Must run after syncText is created, because GetSyncDate writes straight into it.
			GetSyncDate();

			var layout = new TMStackLayout(false, true);
			layout.Children.Add(syncText);
			layout.Children.Add(mainGrid);
			Content = layout;
		}

		private void GetSyncDate()
		{
			DependencyService.Get<ISQLite>().GetConnection();
			var x = App.Database.GetSettings().ToList();
			// With no Settings row the label keeps its previous text; otherwise only the first
			// row's LastSyncDate is shown.
			if (x.Count() > 0)
			{
				syncText.Text = $"Last synced on: {x[0].LastSyncDate}";
			}
		}

		/// <summary>
		/// Re-reads the date each time this page becomes visible again, so a LastSyncDate changed
		/// while another page was on top is shown on return.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			GetSyncDate();
		}

		void ShowSettingsPage()
		{
			this.Navigation.PushAsync(new SettingsSelect());
		}

		async void ShowSyncPage()
		{
			await UpLoadDownload();
		}

		async Task UpLoadDownload()
		{
			if (await CheckSettings())
			{
				await Navigation.PushAsync(new UploadDownload());
			}

		}

		/// <summary>
		/// Returns true only when at least one Settings row exists. Both dialog answers return
		/// false, so the tapped page is never opened while settings are missing.
		/// </summary>
		async Task<bool> CheckSettings()
		{
			ISQLite database = DependencyService.Get<ISQLite>();
			var l = database.GetConnection();

			// Creates the Settings table if it is missing, so the count below has a table to read
			// on a fresh database.
			l.CreateTable<Settings>();
			if (App.Database.GetSettings().Count() == 0)
			{
				var answer = await DisplayAlert("Web Account Settings",
					"You must first configure your web account settings and then sync with your TM Web database.", "OK",
					"Cancel");
				if (answer)
				{
					// OK opens the settings entry page, but the result stays false because the
					// requested page must wait until settings exist.
					Navigation.PushAsync(new SettingsPageNew());
					return false;
				}
				else
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Returns true only when the permissions report a synced database whose version passes
		/// TSIFunctions.CheckDatabaseversion.
		/// </summary>
		async Task<bool> CheckVersion()
		{
			var p = await TSIFunctions.GetPermissions();
			// A DatabaseVersion of -1 is handled as a database that has never been synced. The
			// user may jump to the sync page, but the tapped page is not opened either way.
			if (p.DatabaseVersion == -1)
			{
				bool answer = await DisplayAlert("Sync Database?",
						$"You have not yet synced your database.  Would you like to sync at this time?",
						"Yes", "No");
				if (answer)
				{
					await Navigation.PushAsync(new UploadDownload());
				}

				return false;
			}

			if (!TSIFunctions.CheckDatabaseversion(p))
			{
				await DisplayAlert("App Update", $"Please make sure you have the lastest update for TM Mobile and sync your data to get the latest database changes.", "OK");
				return false;
			}
			return true;
		}
	}
}
