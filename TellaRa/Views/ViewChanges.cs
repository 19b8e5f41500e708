/*
 * Builds a page that lists stored changes grouped under each scout's name, with a bold header row
 * per name and a colored row per change. LoadData reads all changes, collects the distinct names,
 * sorts them and builds ChangesCellData rows whose SortString keys place each name's rows after
 * its header. It then sorts that list and binds it to a new list view. The clear buttons delete
 * one change or the whole changes table, and both then call LoadData, which rebuilds the entire
 * page content.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.ViewCells;
using TellaRa.Formats;

namespace TellaRa.Views
{
    public class ViewChanges : TMContentPage
    {
        /// <summary>
        /// Recreated on every LoadData call; clear_Clicked reads its selected item.
        /// </summary>
        MenuListView lv;

        public ViewChanges() : base(true)
        {
            LoadToolBar();
            LoadData();
        }

        private async void LoadToolBar()
        {
            ToolbarItem toolbarItem = new ToolbarItem
            {
                Icon = new FileImageSource { File = "home.png" },
                Name = "Home",
                Command = new Command(goHome)
            };

            ToolbarItems.Add(toolbarItem);

        }

        private async void goHome()
        {
            await Navigation.PopToRootAsync();
        }

        private void LoadData()
        {
            // Any exception while building shows its message in an alert and leaves the current
            // Content in place.
            try
            {

                TMHeader lblHeader = new TMHeader(true);
                lblHeader.Text = "Changes";
                TMLabel lblUploaded = new TMLabel(true);
                lblUploaded.TextColor = Models.Changes.ColorUploaded;
                lblUploaded.Text = "Red = Uploaded Waiting For Approval";
                TMLabel lblNotUploaded = new TMLabel(true);
                lblNotUploaded.TextColor = Models.Changes.ColorNotUploaded;
                lblNotUploaded.Text = "Green = Changed Waiting For Sync/Upload";

                DependencyService.Get<ISQLite>().GetConnection();
                List<Changes> lc = App.Database.GetChanges().ToList();

                List<ChangesCellData> cdata = new List<ChangesCellData>();
                List<string> ScoutNames = new List<string>();

                // Collects distinct scout names by linear search; their order doesn't matter
                // because the list is sorted next.
                for (int i = 0; i < lc.Count; i++)
                {
                    bool found = false;
                    for (int x = 0; x < ScoutNames.Count; x++)
                    {
                        if (lc[i].ScoutName == ScoutNames[x])
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        ScoutNames.Add(lc[i].ScoutName);
                    }
                }

                ScoutNames.Sort();

                for (int x = 0; x < ScoutNames.Count; x++)
                {
                    // The group prefix is 100 plus the name's index, so it stays three digits for
                    // up to 900 names and string order of prefixes follows numeric order.
                    int sortvalue = 100;
                    ChangesCellData ccdnameheader = new ChangesCellData();
                    ccdnameheader.name = ScoutNames[x];
                    // id -1 marks a header row, which clear_Clicked ignores.
                    ccdnameheader.id = -1;
                    ccdnameheader.font = FontAttributes.Bold;
                    // The header key is prefix, "0" and name, for example "1000Adams"; the "0"
                    // puts it ahead of item rows in the same group whose text starts with a
                    // letter.
                    ccdnameheader.SortString = (sortvalue + x).ToString() + "0" + ccdnameheader.name;
                    cdata.Add(ccdnameheader);

                    for (int i = 0; i < lc.Count; i++)
                    {

                        if (ScoutNames[x] == lc[i].ScoutName)
                        {
                            ChangesCellData ccd = new ChangesCellData();
                            ccd.id = lc[i].ID;
                            ccd.name = lc[i].Item + " - " + lc[i].Description;
                            ccd.date = lc[i].Value;
                            // A value of TRUE, in any letter case, shows as Complete.
                            if (ccd.date.ToUpper() == "TRUE")
                            {
                                ccd.date = "Complete";
                            }
                            // Every NEW in the combined item and description text is removed, and
                            // the date column shows NEW instead.
                            if (ccd.name.Contains("PartialNEW"))
                            {
                                ccd.date = " NEW";
                                ccd.name = ccd.name.Replace("NEW", "");
                            }
                            ccd.font = FontAttributes.None;
                            if (lc[i].Uploaded)
                            {
                                // The flag digit follows the name, so for identical names a
                                // not-yet-uploaded row (0) sorts before an uploaded one (1).
                                ccd.SortString = (sortvalue + x).ToString() + ccd.name + "1" + ccd.date;
                                ccd.color = Models.Changes.ColorUploaded;
                            }
                            else
                            {
                                ccd.SortString = (sortvalue + x).ToString() + ccd.name + "0" + ccd.date;
                                ccd.color = Models.Changes.ColorNotUploaded;
                            }
                            cdata.Add(ccd);
                        }
                    }
                }
                cdata.Sort();

                lv = new MenuListView();
                DataTemplate dt = new DataTemplate(typeof(ChangesCell));
                lv.ItemTemplate = dt;
                lv.HasUnevenRows = true;
                lv.BackgroundColor = Color.White;
                lv.VerticalOptions = LayoutOptions.FillAndExpand;
                lv.HorizontalOptions = LayoutOptions.Start;
                lv.ItemsSource = cdata;
                TMButton btnclear = new TMButton();
                btnclear.Text = "Clear Selected";
                btnclear.Clicked += clear_Clicked;

                TMButton btnclearall = new TMButton();
                btnclearall.Text = "Clear All Changes";
                btnclearall.Clicked += clearall_Clicked;

                TMStackLayout stack = new TMStackLayout(true, true);
                stack.Children.Add(lblHeader);
                stack.Children.Add(lblNotUploaded);
                stack.Children.Add(lblUploaded);
                stack.Children.Add(lv);
                stack.Children.Add(btnclear);
                stack.Children.Add(btnclearall);

                Content = stack;
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Returns at most the first |maxLength| characters, and null or empty input unchanged; for
        /// example Left("Scouting", -3) gives "Sco".
        /// </summary>
        string Left(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;
            maxLength = Math.Abs(maxLength);

            return (value.Length <= maxLength
                   ? value
                   : value.Substring(0, maxLength)
                   );
        }

        private async void clearall_Clicked(object sender, EventArgs e)
        {
            // Dropping and recreating the table removes every stored change, whatever its Uploaded
            // flag. Answering No skips the drop, and the page reloads either way.
            if (await DisplayAlert("Clear all Changes?", "All changes that have not yet been uploaded will be cleared.", "Yes", "No"))
            {
                var db = DependencyService.Get<ISQLite>().GetConnection();
                db.DropTable<Models.Changes>();
                db.CreateTable<Models.Changes>();
            }
            LoadData();
        }

        private async void clear_Clicked(object sender, EventArgs e)
        {
            // With no selection the alert is shown and the page still reloads.
            if (lv.SelectedItem == null)
            {
                await DisplayAlert("Select Change", "Please select a change to clear", "OK");
            }
            else
            {
                ChangesCellData ccd = lv.SelectedItem as ChangesCellData;
                // Header rows carry id -1 and return without deleting or reloading.
                if (ccd.id == -1)
                    return;

                App.Database.DeleteChange(ccd.id);
            }
            LoadData();
        }

    }
}
