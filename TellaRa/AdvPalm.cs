/*
 * Shows a scout's progress toward the current palm as one list: five merit badges with their
 * dates, a blank separator row, then each palm requirement with its date. OnAppearing calls
 * LoadPage, so the whole page is rebuilt from current data each time it is shown again, for
 * example after returning from the date picker. Each requirement row has a Changes key, item
 * "PalmNew" with "index,CurrentPalmNum". LoadPage uses that key to find a stored change and colour
 * the row, and LV_ItemTapped builds the same key for the picker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using TellaRa.Formats;
using TellaRa.Models;
using TellaRa.ViewCells;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace TellaRa
{
	public class AdvPalm : TMContentPage
    {
        /// <summary>
        /// Kept for the tap handlers, which read the scout record number, name and current palm
        /// number from it.
        /// </summary>
        AdvPageData _pageData;
        /// <summary>
        /// The requirement list; a new instance replaces it on each LoadPage, and its selection is
        /// cleared after some taps.
        /// </summary>
        TMAdvList LV;
		/// <summary>
		/// Only stores the data and adds the toolbar; the content is built in OnAppearing instead.
		/// </summary>
		public AdvPalm (AdvPageData pageData) : base(true)
        {
            _pageData = pageData;
            LoadToolBar();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Advancement.CheckPage("AdvPalm");
            LoadPage(_pageData);
        }
        /// <summary>
        /// Adds a Home button that pops the whole navigation stack back to the root page.
        /// </summary>
        async void LoadToolBar()
        {
            ToolbarItem Home = new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) };
            ToolbarItems.Add(Home);
        }
        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }
        async void LoadPage(AdvPageData pageData)
        {
            try
            {
                // The loading dialog stays up until the using block ends, which includes the
                // awaited list build below.
                using (UserDialogs.Instance.Loading("Loading"))
                {
                    Title = "Palms";
                    TMHeader currentPalm = new TMHeader(true);
                    currentPalm.Text = pageData.pageAdv.CurrentPalmName;

                    TMHeaderGrid Header = new TMHeaderGrid();
                    Image previous = new Image() { Source = "Previous.png" };
                    TapGestureRecognizer previousClicked = new TapGestureRecognizer();
                    // When Advancement.CheckPage returns true for AdvEagle, the arrow pops back to
                    // the page beneath. Otherwise it records AdvPalm in Advancement._PreviousPage
                    // and pushes a new Eagle page with the same data.
                    previousClicked.Tapped += async (s, e) =>
                    {
                        if (Advancement.CheckPage("AdvEagle"))
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            Advancement._PreviousPage.Add("AdvPalm");
                            await Navigation.PushAsync(new AdvEagle(_pageData));
                        }
                    };
                    previous.GestureRecognizers.Add(previousClicked);
                    Header.Children.Add(previous, 0, 0);
                    Header.Children.Add(currentPalm, 1, 0);
                    
                    TMLabel html = new TMLabel(true) { TextColor = Color.Blue };
                    html.Text = "see full requirement text";
                    html.FontSize = 10;
                    TapGestureRecognizer tap = new TapGestureRecognizer();
                    tap.Tapped += button_Clicked;
                    html.GestureRecognizers.Add(tap);

                    TMStackLayout layout = new TMStackLayout(true, true);
                    // Builds the list rows inside Task.Run; the controls below are assembled only
                    // after this completes, so the list sits between the header and the link.
                    await Task.Run(() =>
                    {
                        //Add the Required Items
                        string[] PalmList = pageData.pageAdvanceLabels.PalmsNew.Split('\t');
                        // PalmList holds requirement names and ResultsList their dates, paired by
                        // index, so ResultsList needs at least as many entries as PalmList.
                        string[] ResultsList = pageData.pageAdv.CurrentPalmNew.Split('\t');
                        List<AdvMeritBadge> badges = AdvMeritBadge.GetAllBadges(true, false);
                        // MBList and DateList are parallel: entry i is a badge number and entry i
                        // of DateList is its date.
                        string[] MBList = pageData.pageAdv.BadgeList.Split('\t');
                        string[] DateList = pageData.pageAdv.DateList.Split('\t');

                        //Required to Earn Current Palm
                        int c2 = (1 + pageData.pageAdv.CurrentPalmNum) * 5 + 20; int c1 = c2 - 4;
                        // c1..c2 selects five consecutive badge slots per palm. CurrentPalmNum 0
                        // gives c2 = (1+0)*5+20 = 25 and c1 = 21, so slots 21 to 25;
                        // CurrentPalmNum 1 gives slots 26 to 30.
                        List<NameDateData> NameDateDataList = new List<NameDateData>();

                        NameDateData data = new NameDateData();

                        for (int i = c1; i <= c2; i++)
                        {
                            data = new NameDateData();
                            // The display name comes from matching the badge number stored at slot
                            // i against the full list from GetAllBadges.
                            data.name = TSIFunctions.MBLabel(badges.FirstOrDefault(mb => mb.Number == MBList[i]).Name);
                            data.date = TSIFunctions.RDate(DateList[i]);
                            NameDateDataList.Add(data);
                        }

                        // Empty row separating badges from requirements; LV_ItemTapped ignores
                        // taps on it because its name is empty.
                        data = new NameDateData();
                        data.name = "";
                        data.date = "";
                        NameDateDataList.Add(data);
                        
                        for (int i = 0; i < PalmList.Length; i++)
                        {
                            data = new NameDateData();
                            data.name = PalmList[i];
                            data.date = TSIFunctions.RDate(ResultsList[i]);
                            // id is the requirement's index in PalmList and becomes the first part
                            // of the change key.
                            data.id = i;
                            var Change = new Changes()
                            {
                                TSIRecno = _pageData.pageAdv.TSIRecno,
                                Item = "PalmNew",
                                ItemNumber = data.id.ToString() + "," + _pageData.pageAdv.CurrentPalmNum.ToString(),
                            };
                            // A stored change for this requirement replaces the date from
                            // ResultsList and sets the row colour, with different colours for
                            // uploaded and not-uploaded changes. Rows without a change keep their
                            // defaults.
                            var change = TSIFunctions.CheckChanges(Change);
                            if (change != null)
                            {
                                data.color = Changes.ColorNotUploaded;
                                if (change.Uploaded == true)
                                {
                                    data.color = Changes.ColorUploaded;
                                }
                                data.date = change.Value;
                            }
                            NameDateDataList.Add(data);
                        }

                        LV = new TMAdvList();
                        LV.ItemTapped += this.LV_ItemTapped;

                        LV.ItemsSource = NameDateDataList;
                        layout.Children.Add(LV);
                    });
                    //Display Name
                    TMLabel NameLabel = new TMLabel(true) { FontAttributes = FontAttributes.Bold };
                    NameLabel.Text = pageData.pageScout.Name;


                    TMStackLayout StackLayout = new TMStackLayout(true, true);
                    StackLayout.Children.Add(NameLabel);
                    StackLayout.Children.Add(Header);
                    StackLayout.Children.Add(layout);
                    StackLayout.Children.Add(html);

                    Content = StackLayout;
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the page is reported in an alert showing its
                // message.
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Opens the full palm requirement text; the navigation task is not awaited.
        /// </summary>
        private void button_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AdvRankDetails("palm"));
        }
        private async void LV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            
            // Taps are filtered in order. Non-NameDateData items and the blank separator are
            // ignored, and the merit-badge row opens the merit badge page. Other rows open the
            // date picker only if they have a stored change or still show the date "__/__/__".
            var item = e.Item as NameDateData;
            if (item == null) { return; }
            if (item.name == "") { return; }
            if (item.name == "____________________MB")
            {
                await Navigation.PushAsync(new AdvMeritBadges(_pageData));
                return;
            }
            else
            {
                if (item.color == Changes.ColorNotUploaded || item.color == Changes.ColorUploaded || item.date == "__/__/__")
                {
                    // Uses the same Item and ItemNumber format as the lookup in LoadPage; for
                    // example, id 2 at CurrentPalmNum 1 gives "2,1". The picker therefore works on
                    // the same entry that colours this row.
                    var Change = new Changes()
                    {
                        Description = item.name,
                        TSIRecno = _pageData.pageAdv.TSIRecno,
                        Item = "PalmNew",
                        ItemNumber = item.id.ToString() + "," + _pageData.pageAdv.CurrentPalmNum.ToString(),
                        Value = item.date,
                        ScoutName = _pageData.pageScout.Name
                    };
                    // A non-empty message from CheckRecordNumber is shown instead of the picker,
                    // so the row cannot be edited.
                    var recordnumbercheck = TSIFunctions.CheckRecordNumber(Change.TSIRecno);
                    if (recordnumbercheck != "")
                    {
                        await DisplayAlert("Important", recordnumbercheck, "OK");
                    }
                    else
                    {
                        ShowPicker(Change);
                    }
                }
                else
                {
                    return;
                }
            }
            // Reached only after the alert or picker path; the early returns above leave the list
            // selection as it was.
            LV.SelectedItem = null;
        }
        /// <summary>
        /// Pushes the date picker for the given change without awaiting the navigation.
        /// </summary>
        public void ShowPicker(Changes change)
        {
            Navigation.PushAsync(new datepicker(change));
        }
    }
}
