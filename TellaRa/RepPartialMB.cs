/*
 * Shows three Xamarin.Forms pages from the advancement screens: a report that lists every scout
 * with a partial merit badge for a badge picked from a dropdown, and two near-identical pages that
 * list the National Outdoor Award and NOVA award items for one scout. The report page fills its
 * picker once when built. It rebuilds its list whenever the page appears or the selection changes,
 * merging stored partials from App.Database with partials found only in the change log. The award
 * pages rebuild their whole content on every appearance. Their list items and change-log lookups
 * share the key "NOA"+index or "Nova"+index with the sub-pages they open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;

namespace TellaRa
{
    public class RepPartialMB : Formats.TMContentPage
    {
        /// <summary>
        /// Badge library used for the picker names and for building a new partial on tap; it comes
        /// from the local table or from AdvMeritBadge.GetAllBadges, depending on the server
        /// setting.
        /// </summary>
        List<AdvMeritBadge> MBs;
        Formats.TMRepPartialList LV;
        /// <summary>
        /// Index 0 of this picker is always the "Select Badge" placeholder, and LoadList treats
        /// index 0 as no badge chosen.
        /// </summary>
        Picker PickerBadges;
        /// <summary>
        /// LoadPage runs to completion here, because nothing is awaited outside its catch block.
        /// PickerBadges and LV therefore exist before OnAppearing calls LoadList.
        /// </summary>
        public RepPartialMB() : base(true)
        {
            LoadToolBar();
            LoadPage();
        }
        /// <summary>
        /// Reloads the list each time the page shows, so partials edited on the AdvPartialMB page
        /// are reflected on return.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            LoadList();
        }
        async void LoadToolBar()
        {
            ToolbarItem tbi = new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) };
            ToolbarItems.Add(tbi);
        }
        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }
        /// <summary>
        /// Builds the badge library, the picker and the list view inside a loading dialog, then
        /// sets the page content. Any exception is shown as an alert instead of propagating.
        /// </summary>
        async void LoadPage()
        {
            try
            {
                using (var progress = UserDialogs.Instance.Loading("Loading", null, null, true))
                {
                    DependencyService.Get<ISQLite>().GetConnection();
                    var settings = App.Database.GetSettings().ToList();
                    this.MBs = new List<AdvMeritBadge>();
                    // With no settings row, MBs stays empty and the picker ends up holding only
                    // the placeholder.
                    if (settings.Count() > 0)
                    {
                        //if not using tmweb then get merit badge library from database
                        if (settings[0].Server.ToLower() != "tmweb")
                        {
                            var mbsl = App.Database.GetMeritBadges();
                            foreach (var m in mbsl.OrderBy(m => m.Name).ToList())
                            {
                                MBs.Add(new AdvMeritBadge { Name = m.Name, Number = m.Number, Reqts = m.Requirements, Year = m.Year });
                            }
                        }
                        else
                            MBs = AdvMeritBadge.GetAllBadges(true, false);
                    }
                    // Sorts again because the GetAllBadges branch is not ordered here.
                    MBs = MBs.OrderBy(mb => mb.Name).ToList();

                    var Header = new Formats.TMHeader(true);
                    Header.Text = "Partial MB in Progress";
                    Title = "Partial MB in Progress";
                    PickerBadges = new Formats.TMPicker();
                    PickerBadges.Title = "Badges";
                    PickerBadges.VerticalOptions = LayoutOptions.CenterAndExpand;
                    // The picker must be filled before LoadList, which reads
                    // PickerBadges.SelectedIndex.
                    LoadPicker();
                    var blayout = new Formats.TMStackLayout(true, true);
                    LV = new Formats.TMRepPartialList();
                    LoadList();
                    LV.ItemTapped += LV_ItemTapped;
                    blayout.Children.Add(LV);
                    var total = new Formats.TMStackLayout(true, true);
                    total.Children.Add(Header);
                    total.Children.Add(PickerBadges);
                    total.Children.Add(blayout);
                    Content = total;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        private void PickerBadges_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadList();
        }
        /// <summary>
        /// Adds each badge name from MBs, sorted, then puts the placeholder at the top and selects
        /// it.
        /// </summary>
        private void LoadPicker()
        {
            List<string> names = new List<string>();
            foreach (AdvMeritBadge m in MBs)
            {
                // Names containing "#" and empty names are left out of the picker.
                if ((!m.Name.Contains("#") & m.Name != ""))
                {
                    names.Add(m.Name);
                }
            }
            var changes = App.Database.GetChanges().ToList();
            names.Sort();
            foreach (string n in names)
            {
                PickerBadges.Items.Add(n);
            }
            PickerBadges.Items.Insert(0, "Select Badge");
            PickerBadges.SelectedIndex = 0;
            // The handler is attached only after SelectedIndex is set to 0, so the initial
            // selection does not trigger an extra LoadList.
            PickerBadges.SelectedIndexChanged += PickerBadges_SelectedIndexChanged;
        }
        /// <summary>
        /// For the selected badge, collects stored partials plus partials recorded only as
        /// "PartialNEW" changes. It matches each one to a scout by TSIRecno and builds a row of
        /// completed and open requirements. Rows are pushed into LV, and errors are shown as an
        /// alert.
        /// </summary>
        private void LoadList()
        {
            try
            {
                // Requirement data for change-log partials always comes from GetAllBadges, not
                // from MBs.
                var mbs = AdvMeritBadge.GetAllBadges(true, false).OrderBy(o => o.Name).ToList();
                var repPartials = App.Database.GetPartials();
                var scouts = App.Database.GetScouts().OrderBy(o => o.Name).ToList();
                var dataList = new List<ViewCells.ReportPartialMBData>();
                var data = new ViewCells.ReportPartialMBData();
                if(PickerBadges.SelectedIndex != 0)
                {
                    var badgeName = PickerBadges.Items[PickerBadges.SelectedIndex];
                    var pList = repPartials.Where(p => (p.BadgeName == badgeName)).ToList();
                    // Returns change entries whose description is the badge name, so partials not
                    // yet stored in the database can still be listed.
                    var chgList = TSIFunctions.GetItemsFromChangesByDescription(badgeName,"PartialNEW"); //get active partial badges

                    //create partial from AdvMeritBadge if scout has one in changes
                    if (chgList.Count > 0)
                    {
                        int cntAdd = 0;
                        foreach (var item in chgList)
                        {
                            var mbInfo = mbs.FirstOrDefault(b => b.Number == item.ItemNumber);
                            if (mbInfo != null)
                            {
                                var mb = new Models.PartialMB();
                                // IDs continue after the stored ones; with 3 stored partials and
                                // two matching changes, the new ones get IDs 4 and 5.
                                mb.ID = pList.Count + cntAdd + 1;
                                mb.TSIRecno = item.TSIRecno;
                                mb.BadgeName = item.Description;
                                mb.BadgeNumber = item.ItemNumber;
                                mb.ReqtList = mbInfo.Reqts;
                                mb.Year = mbInfo.Year;
                                mb.ReqtsComplete = "0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"; //default no reqts completed, since it's from changes
                                mb.Remarks = "";
                                mb.LastProgress = "";
                                mb.StartDate = "";
                                mb.Update = item.Uploaded.ToString(); // set update to uploaded, so it does not show up in list to upload as new partial
                                pList.Add(mb);
                                cntAdd++;
                            }
                        }
                    }

                    if (pList.Count > 0)
                    {
                        int i = 0;
                        foreach (var pMB in pList)
                        {
                            data = new ViewCells.ReportPartialMBData();
                            // A partial whose TSIRecno matches no scout produces no row, and the
                            // row counter i does not advance.
                            var scout = scouts.FirstOrDefault(s => s.TSIRecno == pMB.TSIRecno)?.Name; //find scouts from the list tsirecnos
                            if(scout != null)
                            {
                                data.Name = scout;
                                data.Id = i++;
                                // Encodes badge number and scout record number, for example
                                // "27~1001"; LV_ItemTapped splits this on '~' to find the partial
                                // again.
                                data.SortString = pMB.BadgeNumber + "~" + pMB.TSIRecno;
                                StringBuilder details = new StringBuilder();
                                // ReqtList is comma-separated and ReqtsComplete holds one
                                // character per requirement position. With "1,2a,2b" and "101",
                                // requirements 1 and 2b are complete.
                                var listReqt = pMB.ReqtList.Split(',').ToList();
                                var yr = pMB.Year;
                                var cList = pMB.ReqtsComplete;
                                details.Append("Reqt's Year: " + yr + "\n");
                                details.Append("Complete: ");
                                List<int> changesR = new List<int>();
                                string compR = "";
                                for (int k = 0; k < listReqt.Count; k++)
                                {
                                    // A '1' in the stored string counts as complete. Otherwise a
                                    // pending change for that position can still mark it complete.
                                    if (cList[k] == '1')
                                    {
                                        details.Append(listReqt[k] + ", ");
                                        compR = compR + "`" + listReqt[k] + "`"; //complete from db, not fill in, since it needs to be open reqts
                                    }
                                    else
                                    {
                                        //check for changes
                                        var nC = new Models.Changes();
                                        nC.TSIRecno = pMB.TSIRecno;
                                        nC.Item = "Partial";
                                        // Change key is badge number, requirement position and
                                        // year, for example "27,1,2019" for the second requirement
                                        // of badge 27.
                                        nC.ItemNumber = pMB.BadgeNumber + "," + k.ToString() + "," + pMB.Year;
                                        nC.Description = pMB.BadgeName;
                                        var chg = TSIFunctions.CheckChanges(nC);
                                        if (chg != null && chg.Value == "True")
                                        {
                                            details.Append(listReqt[k] + ", ");
                                            compR = compR + "`" + listReqt[k] + "`"; //complete from db and change, not filled in, since it needs to be open reqts
                                            changesR.Add(k);
                                        }
                                    }
                                }
                                details.Append("\n");

                                // compR wraps each completed requirement in backticks, for example
                                // "`1``2b`", and GetMBStatus derives the open requirements from
                                // it.
                                var reqtStatus = MeritBadgeStatus.GetMBStatus(pMB.BadgeNumber, yr, pMB.ReqtList, compR,true);
                                var reqtsOpen = reqtStatus.ReqtsOpen;
                                var rOpen = "";
                                foreach (var rO in reqtsOpen)
                                    rOpen += rO + ",";
                                // Joins the open requirements with commas and drops the trailing
                                // comma, for example "2a,3".
                                rOpen = rOpen.TrimEnd(',');
                                details.Append("Reqt's Open: " + rOpen);

                                data.Details = details.ToString();
                                dataList.Add(data);
                            }
                        }
                    }
                }
                // Adds a single message row when a badge is chosen but no row was built. When that
                // row was never filled, it has no SortString, so tapping it does nothing.
                if(dataList.Count == 0 & PickerBadges.SelectedIndex != 0)
                {
                    data.Name = "No scouts are currently working on this badge.";
                    dataList.Add(data);
                }
                LV.ItemsSource = dataList;
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Opens the stored partial for the tapped scout and badge. Partials that exist only in the
        /// change log are not stored, so for them a new blank partial is built from MBs.
        /// </summary>
        async void LV_ItemTapped(object sender, ItemTappedEventArgs args)
        {
            var a = args.Item as ViewCells.ReportPartialMBData;
            if (a == null || a.SortString == null)
                return;
            var badgeandRecno = a.SortString.Split('~');
            // Index 1 is the scout record number and index 0 the badge number, as written by
            // LoadList.
            var pMBs = App.Database.GetPartials(badgeandRecno[1]);
            var pMB = pMBs.FirstOrDefault(pb => pb.BadgeNumber == badgeandRecno[0]);
            if(pMB != null)
                await Navigation.PushAsync(new AdvPartialMB(pMB, a.Name));
            else
            {
                // If the badge number is not in MBs, the tap is ignored.
                var badge = MBs.FirstOrDefault(b => b.Number == badgeandRecno[0]);
                if (badge == null)
                    return;
                var newpMB = new Models.PartialMB();
                // ID follows the count of this scout's stored partials; a scout with 2 stored
                // partials gets ID 3.
                newpMB.ID = pMBs.Count + 1;
                newpMB.TSIRecno = badgeandRecno[1];
                newpMB.BadgeName = badge.Name;
                newpMB.BadgeNumber = badge.Number;
                newpMB.ReqtList = badge.Reqts;
                newpMB.Year = badge.Year;
                newpMB.ReqtsComplete = "0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000"; //default no reqts completed, since it's from changes
                newpMB.Remarks = "";
                newpMB.LastProgress = "";
                newpMB.StartDate = "";
                newpMB.Update = "";
                await Navigation.PushAsync(new AdvPartialMB(newpMB, a.Name));
            }
        }

    }

    /// <summary>
    /// Lists one scout's National Outdoor Award items with completion dates, coloured by upload
    /// state, and opens AdvNOASub for a tapped item.
    /// </summary>
    public class AdvNOA : Formats.TMContentPage
    {
        Models.AdvPageData _pageData;
        Formats.TMAdvList LV;
        /// <summary>
        /// Only the toolbar is built here; the content is built in OnAppearing.
        /// </summary>
        public AdvNOA(Models.AdvPageData pageData) : base(true)
        {
            _pageData = pageData;
            LoadToolBar();
        }
        /// <summary>
        /// Rebuilding on every appearance lets dates and colours changed on AdvNOASub show when
        /// returning to this page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            LoadPage(_pageData);
        }
        async void LoadToolBar()
        {
            ToolbarItem tbi = new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) };
            ToolbarItems.Add(tbi);
        }
        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }
        /// <summary>
        /// Builds the item list inside Task.Run under a loading dialog, then stacks the scout name,
        /// the header and the list as the page content.
        /// </summary>
        async void LoadPage(Models.AdvPageData pageData)
        {
            try
            {

                using (var progress = UserDialogs.Instance.Loading("Loading", null, null, true))
                {
                    var Header = new Formats.TMHeader(true);
                    Header.Text = "National Outdoor Awards";
                    Title = "National Outdoor Awards";
                    var layout = new Formats.TMStackLayout(true, true);
                    await Task.Run(() =>
                    {
                        var compDates = TSIFunctions.GetNOACompleteDates(_pageData.pageAdv);
                        var nts = new List<string>();
                        // Labels are tab-separated, and positions holding an empty label are
                        // skipped but keep their index.
                        nts = _pageData.pageAdvanceLabels.NOA.Split('\t').ToList();
                        var dataList = new List<ViewCells.NameDateData>();
                        for (int i = 0; i < nts.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(nts[i]))
                            {
                                var data = new ViewCells.NameDateData();
                                data.name = nts[i];
                                // compDates is indexed by the same position as the labels, so it
                                // must have at least as many entries as there are labels.
                                data.date = compDates[i];
                                data.id = i;
                                dataList.Add(data);
                                //update color if the data is uploaded or an uploaded
                                var eChg = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = pageData.pageAdv.TSIRecno, Item = "NOA" + i.ToString(), ItemNumber = "all" });
                                // Items with a change entry get the not-uploaded colour, switched
                                // to the uploaded colour once that change is uploaded; items
                                // without a change keep the default.
                                if (eChg != null)
                                {
                                    data.color = Models.Changes.ColorNotUploaded;
                                    if(eChg.Uploaded)
                                        data.color = Models.Changes.ColorUploaded;
                                }
                            }
                        }
                        // A new list view replaces the old one on each load, and the tap handler
                        // is attached to the new instance.
                        LV = new Formats.TMAdvList();
                        LV.ItemTapped += LV_ItemTapped;
                        LV.ItemsSource = dataList;
                        layout.Children.Add(LV);
                    });
                    var Label = new Formats.TMLabel(true);
                    Label.FontAttributes = FontAttributes.Bold;
                    Label.Text = pageData.pageScout.Name;
                    var Layout = new Formats.TMStackLayout(true, true);
                    Layout.Children.Add(Label);
                    Layout.Children.Add(Header);
                    Layout.Children.Add(layout);
                    Content = Layout;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Opens the sub-page with the key "NOA"+id, the same key used for the colour lookup, then
        /// clears the selection after navigation.
        /// </summary>
        async void LV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var data = e.Item as ViewCells.NameDateData;
            if (data == null)
                return;
            await Navigation.PushAsync(new AdvNOASub(_pageData, data.name, "NOA" + data.id.ToString()));
            LV.SelectedItem = null;
        }
        /// <summary>
        /// Pushes a date picker page for the given change.
        /// </summary>
        public void ShowPicker(Models.Changes change)
        {
            Navigation.PushAsync(new datepicker(change));
        }
    }
    /// <summary>
    /// Same structure as AdvNOA, using the NOVA labels, the NOVA completion dates and the
    /// "Nova"+index key.
    /// </summary>
    public class AdvNova : Formats.TMContentPage
    {
        Models.AdvPageData _pageData;
        Formats.TMAdvList LV;
        public AdvNova(Models.AdvPageData pageData) : base(true)
        {
            _pageData = pageData;
            LoadToolBar();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Rebuilds the content on every appearance so edits made on AdvNovaSub are shown.
            LoadPage(_pageData);
        }
        async void LoadToolBar()
        {
            ToolbarItem tbi = new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) };
            ToolbarItems.Add(tbi);
        }
        async void goHome()
        {
            await Navigation.PopToRootAsync();
        }
        async void LoadPage(Models.AdvPageData pageData)
        {
            try
            {

                using (var progress = UserDialogs.Instance.Loading("Loading", null, null, true))
                {
                    var Header = new Formats.TMHeader(true);
                    Header.Text = "NOVA Awards";
                    Title = "NOVA Awards";
                    var layout = new Formats.TMStackLayout(true, true);
                    await Task.Run(() =>
                    {
                        // Dates come from GetNovaCompleteDates and are read by label position, as
                        // on the NOA page.
                        var compDates = TSIFunctions.GetNovaCompleteDates(_pageData.pageAdv);
                        var nts = new List<string>();
                        // Tab-separated NOVA labels; empty ones are skipped but keep their index
                        // for the date and key.
                        nts = _pageData.pageAdvanceLabels.Nova.Split('\t').ToList();
                        var dataList = new List<ViewCells.NameDateData>();
                        for (int i = 0; i < nts.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(nts[i]))
                            {
                                var data = new ViewCells.NameDateData();
                                data.name = nts[i];
                                data.date = compDates[i];
                                data.id = i;
                                dataList.Add(data);
                                //update color if the data is uploaded or an uploaded
                                var eChg = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = pageData.pageAdv.TSIRecno, Item = "Nova" + i.ToString(), ItemNumber = "all" });
                                // Colour shows whether the "Nova"+index change exists and whether
                                // it has been uploaded.
                                if (eChg != null)
                                {
                                    data.color = Models.Changes.ColorNotUploaded;
                                    if (eChg.Uploaded)
                                        data.color = Models.Changes.ColorUploaded;
                                }
                            }
                        }
                        LV = new Formats.TMAdvList();
                        LV.ItemTapped += LV_ItemTapped;
                        LV.ItemsSource = dataList;
                        layout.Children.Add(LV);
                    });
                    var Label = new Formats.TMLabel(true);
                    Label.FontAttributes = FontAttributes.Bold;
                    Label.Text = pageData.pageScout.Name;
                    var Layout = new Formats.TMStackLayout(true, true);
                    Layout.Children.Add(Label);
                    Layout.Children.Add(Header);
                    Layout.Children.Add(layout);
                    Content = Layout;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        async void LV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var data = e.Item as ViewCells.NameDateData;
            if (data == null)
                return;
            // The key passed to the sub-page matches the one used for the colour lookup in
            // LoadPage.
            await Navigation.PushAsync(new AdvNovaSub(_pageData, data.name, "Nova" + data.id.ToString()));
            LV.SelectedItem = null;
        }
        /// <summary>
        /// Pushes a date picker page for the given change.
        /// </summary>
        public void ShowPicker(Models.Changes change)
        {
            Navigation.PushAsync(new datepicker(change));
        }
    }


}
