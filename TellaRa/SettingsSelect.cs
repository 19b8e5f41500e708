/*
 * Builds a page that offers two settings screens, plus a toolbar with Home and Sync items. Before
 * opening either settings screen, each button handler reads the stored settings and the pending
 * changes. It shows an alert instead of navigating when changes are pending and the first settings
 * row's server name points the other way. The Sync item first checks that at least one settings
 * row exists. If none exists, it offers to open a new copy of this chooser instead of the sync
 * page.
 */
using System;
using System.Linq;
using TellaRa.Formats;
using TellaRa.Models;
using Xamarin.Forms;

namespace TellaRa
{
    public class SettingsSelect : TMContentPage
    {
        private TMButton SettingsNew;
        private TMButton SettingsOld;

        public SettingsSelect() : base(true)
        {
            //Fill toolbar
            LoadToolBar();

            TMStackLayout NotesSV = new TMStackLayout(false, true);

            var header = new TMHeader(true);
            header.Text = "Select LanroLix Web Version";

            this.Title = "Settings Select";

            NotesSV.Children.Add(header);

            var lbl = new TMLabel(true);
            lbl.Text = "My Troop is using LanroLix Web (released prior to 2016)";
            NotesSV.Children.Add(lbl);

            SettingsOld = new TMButton();
            SettingsOld.Text = "LanroLix Web Settings";
            SettingsOld.Clicked += SettingsOld_Clicked;
            NotesSV.Children.Add(SettingsOld);

            var lbl2 = new TMLabel(true);
            lbl2.Text = "My Troop is using LanroLix Web v2.0 (released fall of 2016)";
            NotesSV.Children.Add(lbl2);

            SettingsNew = new TMButton();
            SettingsNew.Text = "LanroLix Web 2.0 Settings";
            SettingsNew.Clicked += SettingsNew_Clicked;
            NotesSV.Children.Add(SettingsNew);

            var scroll = new TMScrollView(true);
            scroll.Content = NotesSV;

            Content = scroll;
        }

        private void LoadToolBar()
        {
            ToolbarItems.Add(new ToolbarItem { Icon = "home.png", Name = "Home", Command = new Command(goHome) });
            ToolbarItems.Add(new ToolbarItem { Icon = "sync.png", Name = "Sync", Command = new Command(ShowSyncPage) });
        }

        private void ShowSyncPage()
        {
            UpLoadDownload();
        }

        private async System.Threading.Tasks.Task UpLoadDownload()
        {
            if (await CheckSettings())
                await Navigation.PushAsync(new UploadDownload());
        }

        /// <summary>
        /// Returns true only when at least one settings row is stored. Otherwise it shows a confirm
        /// alert and returns false for either answer, pushing a new SettingsSelect page only when
        /// the user taps OK.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> CheckSettings()
        {
            var conn = DependencyService.Get<ISQLite>().GetConnection();
            // CreateTable makes sure the Settings table exists before the rows are counted, and
            // sqlite-net leaves an existing table as it is.
            conn.CreateTable<Settings>();

            if (App.Database.GetSettings().Count() == 0)
            {
                var ans = await DisplayAlert("Web Account Settings", "You must first configure your web account settings and then sync with your TM Web database.", "OK", "Cancel");
                if (ans == true)
                {
                    Navigation.PushAsync(new SettingsSelect());
                    return false;
                }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Pops every pushed page, returning to the navigation root.
        /// </summary>
        private async void goHome()
        {
            await Navigation.PopToRootAsync();
        }

        private async void SettingsOld_Clicked(object sender, EventArgs e)
        {
            var conn = DependencyService.Get<ISQLite>().GetConnection();

            var s = App.Database.GetSettings();
            var t = App.Database.GetChanges();
            var list = s.ToList();
            // Only the first settings row is checked, and ToLower makes the comparison ignore
            // case. Example: a server of "TMWeb" with two pending changes shows the alert, while
            // zero changes or no stored settings opens SettingsPage.
            if (list.Count() > 0 && list[0].Server.ToLower() == "tmweb" && t.Count() > 0)
                await DisplayAlert("Unsynced Changes", "You still have changes that have either not been synced or approved.  Please click the sync icon in your tool bar, then click View Changes and Clear All Changes before switching sites.", "OK");
            else
                Navigation.PushAsync(new SettingsPage());
        }

        private async void SettingsNew_Clicked(object sender, EventArgs e)
        {
            var conn = DependencyService.Get<ISQLite>().GetConnection();

            var s = App.Database.GetSettings();
            var t = App.Database.GetChanges();
            var list = s.ToList();
            // This is the reverse of the old-version check: it blocks when the first row's server
            // is anything other than "tmweb" and changes are pending. With no stored settings,
            // SettingsPageNew opens directly.
            if (list.Count() > 0 && list[0].Server.ToLower() != "tmweb" && t.Count() > 0)
                await DisplayAlert("Unsynced Changes", "You still have changes that have either not been synced or approved.  Please click the sync icon in your tool bar, then click View Changes and Clear All Changes before switching sites.", "OK");
            else
                Navigation.PushAsync(new SettingsPageNew());
        }
    }
}
