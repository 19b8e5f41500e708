/*
 * Shows one tab-separated group from a scout's advancement record as a tappable list, picking the
 * group at run time by the property name in _noa. LoadPage reads that property from pageAdv for
 * the values and from pageAdvanceLabels for the labels, then pairs the two by tab position. For
 * each position it overlays any stored change and colours the item by whether that change was
 * uploaded. The list is rebuilt on every appearance. Tapping an item that has a stored change or
 * shows "__/__/__" builds a Changes record and, unless CheckRecordNumber returns a message, opens
 * the datepicker page with it.
 */
using Acr.UserDialogs;
using TellaRa.Formats;
using TellaRa.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TellaRa.ViewCells;
using Xamarin.Forms;

namespace TellaRa
{
    public class AdvNOASub : TMContentPage
    {
        private AdvPageData _pageData;

        private TMAdvList LV;

        /// <summary>
        /// Property name read by reflection from both pageAdv and pageAdvanceLabels; also the Item
        /// of every change looked up or built here.
        /// </summary>
        private string _noa;

        /// <summary>
        /// Header text, page title, and prefix of each change Description.
        /// </summary>
        private string _title;

        public AdvNOASub(AdvPageData pageData, string title, string noa) : base(true)
        {
            _title = title;
            _noa = noa;
            _pageData = pageData;
            LoadToolBar();
        }

        /// <summary>
        /// Reloads on every appearance, including the return from the datepicker page, so a change
        /// saved there shows with its colour.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            LoadPage(_pageData);
        }

        private async void LoadToolBar()
        {
            ToolbarItem item = new ToolbarItem();
            item.Icon = "home.png";
            item.Name = "Home";
            item.Command = new Command(goHome);
            base.ToolbarItems.Add(item);
        }

        private async void goHome()
        {
            await base.Navigation.PopToRootAsync();
        }

        private async void LoadPage(AdvPageData pageData)
        {
            try
            {
                // Disposing the dialog at the end of the block hides it on success or failure.
                using (Acr.UserDialogs.IProgressDialog LoadIndicator = UserDialogs.Instance.Loading("Loading", null, null, true, null))
                {
                    TMHeader Header = new TMHeader(true);
                    Header.Text = _title;
                    base.Title = _title;
                    StackLayout layout = new TMStackLayout(true, true);
                    // The await resumes before the name label and header are stacked above the
                    // built list.
                    await Task.Run(delegate
                    {
                        try
                        {
                            object obj = _pageData.pageAdv;
                            // GetDeclaredProperty gives null if _noa is not declared directly on
                            // the type, and a null value fails at ToString; both errors reach the
                            // outer catch and become an alert.
                            List<string> dates = obj.GetType().GetTypeInfo().GetDeclaredProperty(_noa)
                                .GetValue(obj).ToString()
                                .Split('\t')
                                .ToList();
                            object o = _pageData.pageAdvanceLabels;
                            List<string> labels = o.GetType().GetTypeInfo().GetDeclaredProperty(_noa).GetValue(o).ToString()
                                .Split('\t')
                                .ToList();
                            List<NameDateData> items = new List<NameDateData>();
                            // Labels drive the loop, so dates[i] is the value at the same tab
                            // position.
                            for (int i = 0; i < labels.Count; i++)
                            {
                                // Empty labels are skipped but i still advances, so ids keep
                                // original positions: labels "A\t\tC" give ids 0 and 2.
                                if (!string.IsNullOrEmpty(labels[i]))
                                {
                                    NameDateData nd = new NameDateData();
                                    nd.name = labels[i];
                                    // A label ending in a space gets no date from the record; the
                                    // label is non-empty here, so the index is valid.
                                    if (nd.name[nd.name.Length - 1] != ' ')
                                    {
                                        nd.date = TSIFunctions.RDate(dates[i]);
                                    }
                                    nd.id = i;
                                    // A non-null result for this record, group and position
                                    // replaces the date with its Value and sets the colour by
                                    // Uploaded.
                                    Changes changes = TSIFunctions.CheckChanges(new Changes
                                    {
                                        TSIRecno = _pageData.pageAdv.TSIRecno,
                                        Item = _noa,
                                        ItemNumber = nd.id.ToString()
                                    }, null);
                                    if (changes != null)
                                    {
                                        nd.color = Changes.ColorNotUploaded;
                                        if (changes.Uploaded)
                                        {
                                            nd.color = Changes.ColorUploaded;
                                        }
                                        nd.date = changes.Value;
                                    }
                                    items.Add(nd);
                                }
                            }
                            LV = new TMAdvList();
                            LV.ItemTapped += LV_ItemTapped;
                            LV.ItemsSource = items;
                            layout.Children.Add(LV);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

);
                    TMLabel boldLabel = new TMLabel(true);
                    boldLabel.FontAttributes = FontAttributes.Bold;
                    boldLabel.Text = pageData.pageScout.Name;
                    TMStackLayout stackLayout = new TMStackLayout(true, true);
                    stackLayout.Children.Add(boldLabel);
                    stackLayout.Children.Add(Header);
                    stackLayout.Children.Add(layout);
                    base.Content = stackLayout;
                }
            }
            catch (Exception ex)
            {
                // Exceptions rethrown inside Task.Run arrive here through the await.
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        private void button_Clicked(object sender, EventArgs e)
        {
            base.Navigation.PushAsync(new AddScoutSpecialAward(_pageData));
        }

        private async void LV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (!(e.Item is NameDateData discription))
            {
                return;
            }
            // Only items with a stored change or the "__/__/__" value open the editor; other taps
            // do nothing.
            if (discription.color == Changes.ColorNotUploaded || discription.color == Changes.ColorUploaded
                || discription.date == "__/__/__")
            {
                Changes change = new Changes();
                change.Description = _title + " - " + discription.name;
                change.TSIRecno = _pageData.pageAdv.TSIRecno;
                change.Item = _noa;
                change.ItemNumber = discription.id.ToString();
                change.Value = discription.date;
                change.ScoutName = _pageData.pageScout.Name;
                // A non-empty message blocks editing: it is shown and the highlight cleared
                // without opening the picker.
                string record = TSIFunctions.CheckRecordNumber(change.TSIRecno);
                if (record != "")
                {
                    await DisplayAlert("Important", record, "OK");
                    LV.SelectedItem = null;
                    return;
                }
                ShowPicker(change);
                LV.SelectedItem = null;
            }
        }

        public void ShowPicker(Changes change)
        {
            base.Navigation.PushAsync(new datepicker(change));
        }
    }
}
