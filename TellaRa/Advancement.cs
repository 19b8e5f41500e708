/*
 * Acts as the hub page for one scout's advancement. The constructor loads the scout's advancement
 * record, labels, partial badges and badge catalog once into an AdvPageData. It then shows seven
 * image tiles in a two-column grid. Tapping a tile passes its page key to button_Clicked, which
 * pushes the matching page with that same AdvPageData instance. A static list of page names, with
 * CheckPage, is kept for use by other pages.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace TellaRa
{
	public class Advancement : Formats.TMContentPage
	{
		Models.Scout _scout;
		Models.AdvPageData _pageData;
		Image Progress;
		Image RankAdv;
		Image Meritbadges;
		Image partialMB;
		Image SpecialAwards;
		Image Swimming;
		Image Nova;
		Image NOA;

		/// <summary>
		/// Being static, this list is shared by all instances and is used as a stack of page names.
		/// </summary>
		static List<string> PreviousPage = new List<string>();
		public static List<string> _PreviousPage
		{
			get { return PreviousPage; }
			set { PreviousPage = value; }
		}


		/// <summary>
		/// Pops the top entry and returns true only when it equals page. An empty list or a
		/// different top leaves the list unchanged and returns false.
		/// </summary>
		public static bool CheckPage(string page)
		{
			if (_PreviousPage.Count > 0 && _PreviousPage[_PreviousPage.Count - 1] == page) {
				_PreviousPage.RemoveAt(_PreviousPage.Count - 1);

				return true;}
			return false;
		}

		async void LoadToolBar() {
			var item = new ToolbarItem{
				Icon = "home.png",
				Name = "Home",
				Command = new Command (goHome)
			};
			ToolbarItems.Add (item);
		}
		async void goHome() {
			await Navigation.PopToRootAsync ();
		}

		public Advancement(Models.Scout scout) : base(true)
		{
			LoadToolBar();
			_scout = scout;
			Title = "Advancement";
			// Loaded once here and shared by reference with every pushed page, so returning to
			// this page does not reload it.
			_pageData = new Models.AdvPageData();
			_pageData.pageAdv = App.Database.GetAdv(_scout.TSIRecno);
			_pageData.pageAdvanceLabels = App.Database.GetAdvLabels();
			_pageData.pageScout = _scout;
			_pageData.Partials = App.Database.GetPartials(_scout.TSIRecno);
			_pageData.MeritBadges = AdvMeritBadge.GetAllBadges(true, false);

			// Four equal rows and two equal columns; the second column fills only three rows, so
			// its last cell stays empty.
			var mainGrid = new Grid {
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions = {
					new RowDefinition {Height = new GridLength(.5,GridUnitType.Star) },
					new RowDefinition {Height = new GridLength(.5,GridUnitType.Star) },
					new RowDefinition {Height = new GridLength(.5,GridUnitType.Star) },
					new RowDefinition {Height = new GridLength(.5,GridUnitType.Star) },
				},
				ColumnDefinitions = {
					new ColumnDefinition {Width = new GridLength (.5, GridUnitType.Star)},
					new ColumnDefinition {Width = new GridLength (.5, GridUnitType.Star)}
				},
				RowSpacing = 2,
				ColumnSpacing = 2
			};

			// CreateButton attaches the tap handler and returns the same image, so the
			// reassignment keeps the same object.
			Progress = new Image();
			Progress = CreateButton(Progress, "AdvProgress");
			Progress.BackgroundColor = Color.White;
			Progress.Source = "Progress.png";

			RankAdv = new Image();
			RankAdv = CreateButton(RankAdv, "AdvRank");
			RankAdv.BackgroundColor = Color.White;
			RankAdv.Source = "RankAdv.png";

			Meritbadges = new Image();
			Meritbadges = CreateButton(Meritbadges, "AdvMeritBadges");
			Meritbadges.BackgroundColor = Color.White;
			Meritbadges.Source = "MeritBadges.png";

			partialMB = new Image();
			partialMB = CreateButton(partialMB, "AdvPartialMB");
			partialMB.BackgroundColor = Color.White;
			partialMB.Source = "PartialMBs.png";

			SpecialAwards = new Image();
			SpecialAwards = CreateButton(SpecialAwards, "AdvSpecialAwards");
			SpecialAwards.BackgroundColor = Color.White;
			SpecialAwards.Source = "SpecialAwards.png";

			Nova = new Image();
			Nova = CreateButton(Nova, "NovaAwards");
			Nova.BackgroundColor = Color.White;
			Nova.Source = "NovaBoard.png";

			NOA = new Image();
			NOA = CreateButton(NOA, "NOAAwards");
			NOA.BackgroundColor = Color.White;
			NOA.Source = "NOABoard.png";

			mainGrid.Children.Add(Progress, 0, 0);
			mainGrid.Children.Add(RankAdv, 0, 1);
			mainGrid.Children.Add(Meritbadges, 0, 2);
			mainGrid.Children.Add(partialMB, 0, 3);
			mainGrid.Children.Add(NOA, 1, 0);
			mainGrid.Children.Add(Nova, 1, 1);
			mainGrid.Children.Add(SpecialAwards, 1, 2);

			Formats.TMLabel ScoutName = new Formats.TMLabel(true);
			ScoutName.FontAttributes = FontAttributes.Bold;
			ScoutName.Text = _scout.Name;

			var mainLayout = new Formats.TMStackLayout(false,true);
			mainLayout.Children.Add(ScoutName);
			mainLayout.Children.Add(mainGrid);
			Content = mainLayout;
		}

		/// <summary>
		/// Keys must match the strings passed to CreateButton; an unknown key does nothing.
		/// </summary>
		async Task button_Clicked(string page) {
			if (page == "AdvProgress") {
				// The progress and rank pages need ScoutNew, so when it is null an alert is shown
				// instead of navigating.
				if (_pageData.pageAdv.ScoutNew == null)
				{
					DisplayAlert("2016 Requirements", "Please sync to gain access to the new 2016 requirements.", "OK");
				}
				else {
					await Navigation.PushAsync(new AdvProgress(_pageData));
				}
				}
				
			if (page == "AdvRank") {
				if (_pageData.pageAdv.ScoutNew == null)
				{
					DisplayAlert("2016 Requirements", "Please sync to gain access to the new 2016 requirements.", "OK");
				}
				else {
				await Navigation.PushAsync (new AdvRank (_pageData));
				}
			}
			if (page == "AdvMeritBadges") {
				await Navigation.PushAsync (new AdvMeritBadges (_pageData));
			}
			if (page == "AdvPartialMB") { 
				await Navigation.PushAsync (new AdvPartialMBList (_pageData));
			}
			if (page == "AdvSpecialAwards") {
				await Navigation.PushAsync (new AdvSpecialAwards (_pageData));
			}
			if (page == "NovaAwards") {
				await Navigation.PushAsync (new AdvNova(_pageData));
			}
			if (page == "NOAAwards") {
				await Navigation.PushAsync (new AdvNOA (_pageData));
			}
		}

		/// <summary>
		/// Each lambda captures its own page string, so every tile routes to its own page.
		/// </summary>
		Image CreateButton(Image image, string page) {
			var tapRec = new TapGestureRecognizer();
			tapRec.Tapped += async (s, e) =>
			{
				await button_Clicked(page);
			};
			image.GestureRecognizers.Add(tapRec);
			return image;
		}
	}
}
