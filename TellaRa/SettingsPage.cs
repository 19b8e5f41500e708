/*
 * Builds a settings form for server, customer number, user ID, password and a startup PIN,
 * pre-filled from the first stored settings row. The constructor reads the stored settings once
 * into listSettings, which the PIN and save handlers then reuse. olduserid keeps the loaded user
 * ID so that saving can tell whether it changed. Saving checks the fields and tests a normalized
 * copy of the customer number, then replaces the whole settings table with one new row that keeps
 * the existing PIN. When a server is passed in, the picker is left out of the layout and the
 * passed value stands as the selected server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;
using Flurl.Http;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace TellaRa
{
    public class SettingsPage : TMContentPage
    {
        Picker PickerServer;
        /// <summary>
        /// Server name that OnSave checks and stores; set from the constructor argument,
        /// overwritten by picker selection changes, and set to empty when the picker selection is
        /// cleared.
        /// </summary>
        string SelectedServer;
        TMEntry EntryCustomer;
        TMEntry EntryUserID;
        TMEntry EntryPassword;
        TMButton RequirePin;
        /// <summary>
        /// Settings rows read in the constructor; only index 0 is used, and OnSave updates this
        /// list only on the branch where the user stays on this page.
        /// </summary>
        List<Models.Settings> listSettings;
        TMButton saveButton;
        /// <summary>
        /// User ID as loaded or last saved here; it stays null when no settings row existed, so the
        /// first save counts as a new user ID.
        /// </summary>
        string olduserid;

        /// <summary>
        /// A non-null server leaves the server label and picker out of the layout and skips picker
        /// preselection, so SelectedServer keeps the passed value.
        /// </summary>
        public SettingsPage(string server = null) : base(true)
        {

            LoadToolBar();
            TMHeader lblHeader = new TMHeader(true);
            lblHeader.Text = "Settings";
            Title = "Settings";
            TMStackLayout stack = new TMStackLayout(false, true);
            stack.Children.Add(lblHeader);
            TMLabel lblServer = new TMLabel(true) { Text = "Server:" };
            if (server == null) stack.Children.Add(lblServer);

            PickerServer = new TMPicker();
            PickerServer.Title = "Server";
            PickerServer.VerticalOptions = LayoutOptions.CenterAndExpand;
            PickerServer.Items.Add("TroopMasterWeb1");
            PickerServer.Items.Add("TroopMasterWeb2");
            PickerServer.Items.Add("TroopMasterWeb3");
            PickerServer.Items.Add("TroopMasterWeb4");
            PickerServer.Items.Add("TroopMasterWeb5");
            if (server == null) stack.Children.Add(PickerServer);
            // Set before the handler is attached, so the preselection below, which runs only when
            // server is null, fires the handler and replaces this value.
            SelectedServer = server;
            PickerServer.SelectedIndexChanged += PickerServer_SelectedIndexChanged;

            TMLabel lblCustomer = new TMLabel(true) { Text = "Customer#:" };
            stack.Children.Add(lblCustomer);

            EntryCustomer = new TMEntry();
            stack.Children.Add(EntryCustomer);

            TMLabel lblUserID = new TMLabel(true) { Text = "UserID:" };
            stack.Children.Add(lblUserID);

            EntryUserID = new TMEntry();
            stack.Children.Add(EntryUserID);

            TMLabel lblPassword = new TMLabel(true) { Text = "Password:" };
            stack.Children.Add(lblPassword);

            EntryPassword = new TMEntry();
            EntryPassword.IsPassword = true;
            stack.Children.Add(EntryPassword);

            RequirePin = new TMButton();
            RequirePin.Text = "Require Pin on Startup";
            RequirePin.Clicked += RequirePin_Clicked;

            DependencyService.Get<ISQLite>().GetConnection();
            IEnumerable<Models.Settings> settings = App.Database.GetSettings(); 
            listSettings = settings.ToList<Models.Settings>();

            // With no stored row the entries stay empty, olduserid stays null and the PIN button
            // keeps its require text.
            if (listSettings.Count() > 0)
            {
                for (int i = 0; i < PickerServer.Items.Count; i++)
                {
                    // Matching is by exact string; a stored server that is not one of the five
                    // items leaves the picker unselected and SelectedServer null, so OnSave asks
                    // for a server.
                    if (server == null && PickerServer.Items[i] == listSettings[0].Server)
                    {
                        PickerServer.SelectedIndex = i;
                        break;
                    }
                }

                EntryCustomer.Text = listSettings[0].CustomerNumber;
                EntryUserID.Text = listSettings[0].UserID;
                olduserid = EntryUserID.Text;
                EntryPassword.Text = listSettings[0].Password;
                // The button text also records PIN state: PromptForPin reads it to choose its
                // branch.
                if (string.IsNullOrEmpty(listSettings[0].Pin))
                {
                    RequirePin.Text = "Require Pin on Startup";
                }
                else
                {
                    RequirePin.Text = "Change Startup Pin";
                }
            }
            
            stack.Children.Add(saveButton = new TMButton() { Text = "Save Changes" });
            saveButton.Clicked += OnSave;
            stack.Children.Add(RequirePin);

            TMScrollView sv = new TMScrollView(true);
            sv.Content = stack;

            Content = sv;
            // Neither this call nor the alert below can be awaited from a constructor, so both run
            // without blocking page construction.
            CheckUnsycnedChanges();
            // Any one of the three fields being empty, including when no row was stored, shows the
            // instructions alert.
            if (string.IsNullOrEmpty(EntryUserID.Text) || string.IsNullOrEmpty(EntryPassword.Text) || string.IsNullOrEmpty(EntryCustomer.Text)) 
            {
                DisplayAlert("Settings", "To view your account settings, Login to TroopMaster Web in your internet browser, then go to File>TM Mobile and click the instructions link at the top.","OK");
            }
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

        private void RequirePin_Clicked(object sender, EventArgs e)
        {
            // A stored row must exist because the PIN is written into listSettings[0].
            if (listSettings.Count() == 0)
            {
                DisplayAlert("Web Account Settings", "Please enter and save your web account settings before creating a Pin", "OK");
                return;
            }
            PromptForPin();
        }

        /// <summary>
        /// Both branches run the same steps and differ only in the prompt title. An empty entry is
        /// accepted and clears the PIN, which resets the button to the require text. Entering 1234
        /// stores "1234" and switches the button to Change Startup Pin. Input that fails IsNumeric
        /// shows an alert and leaves the stored PIN untouched.
        /// </summary>
        private async void PromptForPin()
        {
            string pin;
             
            if (RequirePin.Text == "Require Pin on Startup")
            {
                PromptConfig pc = new PromptConfig();
                pc.Message = "";
                pc.OkText = "OK";
                pc.Title = "Enter Pin";
                pc.IsCancellable = false;
                pc.SetInputMode(InputType.Number);
                PromptResult pr = await UserDialogs.Instance.PromptAsync(pc);
                pin = pr.Text;

                // Empty text bypasses the numeric check so that the PIN can be cleared.
                if (!pin.IsNumeric() && pin != "")
                {
                    await DisplayAlert("Invalid Pin", "Your Pin must be numeric.", "OK");
                    return;
                }
                listSettings[0].Pin = pin;
                // Writes back the whole loaded row object, so its other fields are saved as they
                // currently stand in listSettings[0].
                App.Database.SaveItem(listSettings[0]);
                if (pin != "")
                {
                    RequirePin.Text = "Change Startup Pin";
                }
                else
                {
                    RequirePin.Text = "Require Pin on Startup";
                }
            }
            else
            {
                PromptConfig pc = new PromptConfig();
                pc.Message = "";
                pc.OkText = "OK";
                pc.Title = "Enter New Pin";
                pc.IsCancellable = false;
                pc.SetInputMode(InputType.Number);
                PromptResult pr = await UserDialogs.Instance.PromptAsync(pc);
                pin = pr.Text;

                if (!pin.IsNumeric() && pin != "")
                {
                    await DisplayAlert("Invalid Pin", "Your Pin must be numeric.", "OK");
                    return;
                }
                listSettings[0].Pin = pin;
                App.Database.SaveItem(listSettings[0]);
                if (pin != "")
                {
                    RequirePin.Text = "Change Startup Pin";
                }
                else
                {
                    RequirePin.Text = "Require Pin on Startup";
                }
            }
        }

        private void PickerServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means no selection; the empty string makes OnSave report a missing server.
            if (PickerServer.SelectedIndex == -1)
            {
                SelectedServer = "";
                return;
            }
            SelectedServer = PickerServer.Items[PickerServer.SelectedIndex];
        }

        private async void CheckUnsycnedChanges()
        {
            // One change with Uploaded false is enough to offer the sync page; an empty changes
            // table shows nothing.
            List<Changes> lc = App.Database.GetChanges().ToList();
            bool showmessage = false;
            for (int i = 0; i < lc.Count; i++)
            {
                if (lc[i].Uploaded == false)
                {
                    showmessage = true;
                    break;
                }
            }

            if (showmessage)
            {
                if (await DisplayAlert("Sync Changes?", "You have changes that have not yet been synced.  Before changing your settings we recommend that you sync these changes with the web site. Would you like to sync these changes?", "Yes", "No"))
                {
                    await Navigation.PushAsync(new UploadDownload());
                }
            }
        }

        private async void OnSave(object sender, EventArgs e)
        { 
            // Checks server, customer number, user ID and password in that order, stopping at the
            // first empty one with its own alert.
            if (string.IsNullOrEmpty(SelectedServer))
            {
                await DisplayAlert("Incomplete Settings", "Please select a server", "OK");
                return;
            }
            if (string.IsNullOrEmpty(EntryCustomer.Text))
            {
                await DisplayAlert("Incomplete Settings", "Please enter your customer number", "OK");
                return;
            }
            if (string.IsNullOrEmpty(EntryUserID.Text))
            {
                await DisplayAlert("Incomplete Settings", "Please enter your UserID", "OK");
                return;
            }
            if (string.IsNullOrEmpty(EntryPassword.Text))
            {
                await DisplayAlert("Incomplete Settings", "Please enter your Password", "OK");
                return;
            }

            // The format check works on this copy; the value stored is the unmodified entry text.
            string test = EntryCustomer.Text;

            // Values containing lowercase "test" or "local" skip the format check entirely.
            if (!test.Contains("test") && !test.Contains("local"))
            {
                // Example: "t123" becomes "123", padded to "00123" (length 5), then "000123",
                // which parses and has length 6, so it passes. Digit strings of 3 to 6 characters
                // reach length 6; "12" becomes "0012" and is rejected.
                test = test.ToUpper().Replace("T", "");
                if (test.Length <= 4)
                {
                    test = "00" + test;
                }
                if (test.Length == 5)
                {
                    test = "0" + test;
                }

                int i = 0;
                if (!int.TryParse(test.Trim(), out i) || test.Length != 6)
                {
                    await DisplayAlert("Customer Number incorrect", "Please contact your administrator for the correct Settings or Login to TroopMaster Web and go to File>TM-Mobile and click on the instructions link.", "OK");
                    return;
                }
            }
            var db = DependencyService.Get<ISQLite>().GetConnection();
            // Dropping and recreating the table leaves exactly the one row saved below.
            db.DropTable<Models.Settings>();
            db.CreateTable<Models.Settings>();

            Models.Settings saveSettings = new Models.Settings();
            saveSettings.Server = SelectedServer;
            saveSettings.CustomerNumber = EntryCustomer.Text;
            saveSettings.UserID = EntryUserID.Text;
            saveSettings.Password = EntryPassword.Text;
            // The new row replaces the old one, so the PIN is copied from the loaded row, or left
            // empty when none existed.
            if (listSettings.Count == 0)
            {
                saveSettings.Pin = "";
            }
            else
            {
                saveSettings.Pin = listSettings[0].Pin;
            }
            App.Database.SaveItem(saveSettings);

            // A changed user ID, including a first save where olduserid is null, offers the sync
            // screen. Declining keeps the user here, with listSettings and olduserid pointing at
            // the new row so later PIN changes and saves use it.
            if (olduserid != EntryUserID.Text)
            {
                if (await DisplayAlert("New UserID", "You have entered a new UserID would you like to goto the sync screen at this time?", "Yes", "No"))
                {
                    await Navigation.PushAsync(new UploadDownload());
                    // The sync page is pushed before this page is removed, so going back from it
                    // skips the settings page.
                    Navigation.RemovePage(this);
                }
                else
                {
                    if (listSettings.Count == 0)
                    {
                        listSettings.Add(saveSettings);
                    }
                    else
                    {
                        listSettings[0] = saveSettings;
                    }
                    olduserid = saveSettings.UserID;
                }
            }
            else
            {
                // User ID unchanged: confirm the save and return to the previous page.
                await DisplayAlert("Settings Saved", "Your Settings have been saved.", "OK");
                await Navigation.PopAsync();
            }

        }
    }
}
