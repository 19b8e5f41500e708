/*
 * Builds the Eagle rank screen for one scout: a header with arrows to the Life and Palm pages, the
 * required merit badges with their dates, a blank separator, then each Eagle requirement. The page
 * is rebuilt from the page data each time it appears. A recorded change overrides a requirement's
 * stored date. Tapping an editable requirement opens a date picker with a Changes record for that
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;
using Acr.UserDialogs;
using TellaRa.ViewCells;

namespace TellaRa
{
	public class AdvEagle : TMContentPage
	{
		/// <summary>
		/// Set once in the constructor and read again on every appearance.
		/// </summary>
		AdvPageData _pageData;
		TMAdvList LV;

		private async void LoadToolBar()
		{
			ToolbarItem homeButton = new ToolbarItem
			{
				Icon = "home.png",
				Name = "Home",
				Command = new Command(goHome)
			};
			this.ToolbarItems.Add(homeButton);
		}
		private async void goHome()
		{
			await Navigation.PopToRootAsync();
		}

		public AdvEagle(AdvPageData pageData) : base(true)
		{
			_pageData = pageData;
			// The toolbar is added in the constructor rather than in OnAppearing, so repeated
			// appearances do not stack extra Home buttons.
			this.LoadToolBar();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			Advancement.CheckPage("AdvEagle");
			LoadPage(_pageData);
		}

		private async void LoadPage(AdvPageData pageData)
		{
			try
			{
				// The loading dialog is disposed when the using block ends, which is after Content
				// is replaced, or before the error alert if anything throws.
				using (UserDialogs.Instance.Loading("Loading"))
				{
					//Header
					TMHeader myLabel = new TMHeader(true);
					myLabel.Text = "Eagle";
					Title = "Eagle";

					TMHeaderGrid Header = new TMHeaderGrid();

					Image Previous = new Xamarin.Forms.Image();
					Previous.Source = "Previous.png";

					Image Next = new Xamarin.Forms.Image();
					Next.Source = "Next.png";
					Next.HorizontalOptions = LayoutOptions.End;

					var PreviousTap = new TapGestureRecognizer();
					// If CheckPage reports the Life page, the tap pops back to it; otherwise it
					// records this page in _PreviousPage and pushes a new Life page.
					PreviousTap.Tapped += async (s, e) =>
					{
						if (Advancement.CheckPage("AdvLife"))
							await Navigation.PopAsync();
						else
						{
							Advancement._PreviousPage.Add("AdvEagle");
							await Navigation.PushAsync(new AdvLife(_pageData));
						}
					};
					Previous.GestureRecognizers.Add(PreviousTap);

					// Reused for the Next arrow, which reaches Palm by the same pop-or-push rule.
					PreviousTap = new TapGestureRecognizer();
					PreviousTap.Tapped += async (s, e) =>
					{
						if (Advancement.CheckPage("AdvPalm"))
							await Navigation.PopAsync();
						else
						{
							Advancement._PreviousPage.Add("AdvEagle");
							await Navigation.PushAsync(new AdvPalm(_pageData));
						}
					};
					Next.GestureRecognizers.Add(PreviousTap);
					Header.Children.Add(Previous, 0, 0);
					Header.Children.Add(myLabel, 1, 0);
					Header.Children.Add(Next, 2, 0);

					TMLabel html = new TMLabel(true);
					html.TextColor = Color.Blue;
					html.Text = "see full requirement text";
					html.FontSize = 10;
					var tap = new TapGestureRecognizer();
					tap.Tapped += button_Clicked;
					html.GestureRecognizers.Add(tap);

					TMStackLayout layout = new TMStackLayout(true, true);

					await Task.Run(() =>
					{
						//Labels
						string[] LabelList = _pageData.pageAdvanceLabels.EagleNew.Split('\t');
						string[] FlagList = _pageData.pageAdv.EagleNew.Split('\t');
						var MBNames = AdvMeritBadge.GetAllBadges(true);
						string[] MBList = _pageData.pageAdv.BadgeList.Split('\t');
						string[] DateList = _pageData.pageAdv.DateList.Split('\t');

						int MBCount = 10;
						if (!String.IsNullOrEmpty(_pageData.pageAdv.MBNeededEagle))
						{
							TMLabel mbs = new TMLabel(true);
							mbs.Text = _pageData.pageAdv.MBNeededEagle;
							mbs.HorizontalOptions = LayoutOptions.End;
							layout.Children.Add(mbs);
						}
						List<NameDateData> LVData = new List<NameDateData>();
						NameDateData lvlist = new NameDateData();
						// Eagle badges sit at fixed positions: with MBCount 10 and offset 11, MBi
						// runs 11 through 20, so BadgeList and DateList need at least 21
						// tab-separated fields.
						for (int MBi = 11; MBi < MBCount + 11; MBi++)
						{
							lvlist = new NameDateData();
							lvlist.name = TSIFunctions.MBLabel(MBNames.FirstOrDefault(mb => mb.Number == MBList[MBi]).Name);
							lvlist.date = TSIFunctions.RDate(DateList[MBi]);
							LVData.Add(lvlist);
						}

						//break
						lvlist = new NameDateData();
						// A blank row separates badges from requirements, and the tap handler
						// ignores it because its name is empty.
						lvlist.name = "";
						lvlist.date = "";
						LVData.Add(lvlist);

						//Add the requirments
						for (int i = 0; i < LabelList.Length; i++)
						{
							// Requirement i pairs label i with flag i, so FlagList needs at least
							// as many fields as LabelList; id keeps i so a tap can build the
							// matching Changes record.
							lvlist = new NameDateData();
							lvlist.name = LabelList[i];
							lvlist.date = TSIFunctions.RDate(FlagList[i]);
							lvlist.id = i;
							TellaRa.Models.Changes newC = new TellaRa.Models.Changes() { TSIRecno = _pageData.pageAdv.TSIRecno, Item = "EagleNew", ItemNumber = i.ToString() };
							// A recorded change for this requirement replaces the stored date with
							// its Value and colors the row by whether it has been uploaded.
							TellaRa.Models.Changes c = TSIFunctions.CheckChanges(newC);
							if (c != null)
							{
								lvlist.color = Models.Changes.ColorNotUploaded;
								if (c.Uploaded)
									lvlist.color = Models.Changes.ColorUploaded;
								lvlist.date = c.Value;
							}
							LVData.Add(lvlist);
						}

						//List
						LV = new TMAdvList();
						LV.ItemTapped += LV_ItemTapped;
						LV.ItemsSource = LVData;
						layout.Children.Add(LV);
					});

					TMLabel scoutname = new TMLabel(true);
					scoutname.FontAttributes = FontAttributes.Bold;
					scoutname.Text = pageData.pageScout.Name;

					TMStackLayout page = new TMStackLayout(true, true);
					page.Children.Add(scoutname);
					page.Children.Add(Header);
					page.Children.Add(layout);
					page.Children.Add(html);

					Content = page;
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert("Error", ex.Message, "OK");
			}
		}
		void button_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new AdvRankDetails("eagle"));
		}
		private async void LV_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			NameDateData lvdata = (e.Item as NameDateData);
			if (lvdata == null)
				return;
			if (lvdata.name == "")
				return;
			// The badge placeholder row opens the merit badge list instead of a picker.
			if (lvdata.name == "____________________MB")
			{
				await Navigation.PushAsync(new AdvMeritBadges(_pageData));
				return;
			}

			// Only rows with a recorded change or an unset date of __/__/__ can be edited; any
			// other row returns without clearing the selection.
			if (lvdata.color == Models.Changes.ColorNotUploaded || lvdata.color == Models.Changes.ColorUploaded || lvdata.date == "__/__/__")
			{
				Changes newC = new Changes();
				newC.Description = lvdata.name;
				newC.TSIRecno = _pageData.pageAdv.TSIRecno;
				newC.Item = "EagleNew";
				newC.ItemNumber = lvdata.id.ToString();
				newC.Value = lvdata.date;
				newC.ScoutName = _pageData.pageScout.Name;
				// A non-empty message from CheckRecordNumber is shown in place of the picker.
				string d = TSIFunctions.CheckRecordNumber(newC.TSIRecno);
				if (d != "")
				{
					await DisplayAlert("Important", d, "OK");
				}
				else
				{
					ShowPicker(newC);
				}
			}
			else
			{
				return;
			}
			LV.SelectedItem = null;
		}

		public void ShowPicker(Changes change)
		{
			Navigation.PushAsync(new datepicker(change));
		}


	}
}
