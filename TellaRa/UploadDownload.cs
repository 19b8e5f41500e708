/*
 * Runs a two-way sync between the device database and a web service, started from a page whose two
 * tappable images either sync or open the change list. syncData drives the steps: credentials from
 * the first settings row, a permissions download and checks, uploads of pending changes and
 * updated activities when allowed, then downloads that each replace a whole local table. As
 * advancement and partial badge rows arrive, local change rows the server already reflects are
 * deleted. All steps share the webstring, changeslist and credential fields, so they depend on
 * syncData's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Reflection;
using Xamarin.Forms;
using TellaRa.Models;
using TellaRa.Formats;
using System.Net.Http.Headers;
using Acr.UserDialogs;
using Flurl.Http;

namespace TellaRa
{
    public class UploadDownload : TMContentPage
    {

        /// <summary>
        /// Holds the last request URL built by any step. Every request overwrites it, and the catch
        /// blocks use it to take the URL out of error text.
        /// </summary>
        string webstring;
        /// <summary>
        /// Service root that every endpoint path is appended to; it is set at the start of each
        /// sync.
        /// </summary>
        string webstringBase;

        /// <summary>
        /// Credentials from the settings row. UserID and Password hold their ConvertSpecialToASCII
        /// form, and all four values go through TSIFunctions.EncodeString as URL path segments.
        /// </summary>
        string UserID;
        string Password;
        string Server;
        string CustomerNumber;
        /// <summary>
        /// Snapshot of the changes table taken at the start of DownloadData. RemoveFromChangesTable
        /// matches against this list rather than the live table, so rows it deletes from the
        /// database stay in the list for the rest of the sync.
        /// </summary>
        IEnumerable<Changes> changesdata;
        List<Changes> changeslist;


        /// <summary>
        /// Builds the page: a home toolbar button, plus two images whose taps either run a sync
        /// under a loading overlay or push the change viewer.
        /// </summary>
        public UploadDownload() : base(true)
        {
            LoadToolBar();

            Title = "Sync";
            TMLabel lblHome1 = new TMLabel(true) { Text = "Click 'Sync' to upload new data changes and download latest data from LanroLix Web" };
            TMLabel lblHome2 = new TMLabel(true) { Text = "Click 'View Changes' to view/clear changes made to the database on this device" };


            Image imgSync = new Image() { Source = "SyncBoard.png", BackgroundColor = Color.White };
            var tgrSync = new TapGestureRecognizer();
            tgrSync.Tapped += async (s, e) =>
            {
                // The using block keeps the loading overlay on screen until syncData finishes,
                // including every early return, and then disposes it.
                using (UserDialogs.Instance.Loading("Syncing...")) { await syncData(); }
            };
            imgSync.GestureRecognizers.Add(tgrSync);

            Image imgChanges = new Image() { Source = "ChangesBoard.png",BackgroundColor=Color.White };
            var tgrChanges = new TapGestureRecognizer();
            tgrChanges.Tapped += async (s, e) =>
            {
                await Navigation.PushAsync(new Views.ViewChanges());
            };
            imgChanges.GestureRecognizers.Add(tgrChanges);


            StackLayout HomeLayout = new StackLayout() { VerticalOptions = LayoutOptions.StartAndExpand, Orientation = StackOrientation.Vertical,Padding=new Thickness(0,20,0,20) };

            HomeLayout.Children.Add(lblHome1);
            HomeLayout.Children.Add(imgSync);
            HomeLayout.Children.Add(lblHome2);
            HomeLayout.Children.Add(imgChanges);
            Content = HomeLayout;
        }

        /// <summary>
        /// Adds a toolbar item whose command pops back to the root page of the navigation stack.
        /// </summary>
        async void LoadToolBar()
        {
            var homeButton = new ToolbarItem
            {
                Icon="home.png",
                Name = "Home",
                Command = new Command(goHome),
            };
            this.ToolbarItems.Add(homeButton);
          }
        async void goHome()
        {
            await Navigation.PopToRootAsync();

        }


        /// <summary>
        /// Reports whether any row is left in the changes table. syncData calls it after the
        /// download has deleted the rows the server reflected, so true means some changes still
        /// remain.
        /// </summary>
        private bool IsChanges()
        {
            var p = App.Database.GetChanges().ToList<Changes>();
            if (p.Count > 0)
            {
                return true;
            }
            return false;



        }
        /// <summary>
        /// Runs one sync. Each step that returns false has already shown its own alert, so this
        /// method just stops. The order matters: credentials come before any URL, the base URL
        /// before the permissions request, permissions before deciding what to upload, and uploads
        /// before the download that replaces local tables and prunes changes.
        /// </summary>
        private async Task syncData()
        {

            if ((await GetSettings()) == false)
                return;
            // The base URL comes from the TELLARA_SYNC_URL environment variable when it is set,
            // and from a fixed default otherwise.
            webstringBase = Environment.GetEnvironmentVariable("TELLARA_SYNC_URL") ?? "https://syncservice.example/api/Sync/";

            if ((await DownloadPermissions()) == false)
                return;
            // Reads back the permission record that DownloadPermissions has just stored.
            Permissions permission=await TSIFunctions.GetPermissions();

            // These server message values stop the sync with an explanatory alert before anything
            // is uploaded.
            if (permission.Message == "MOBILEOFF")
            {
                this.DisplayAlert("Mobile Access Denied", "Please have your administrator turn on mobile access under File-TM Mobile on your TM Web site.", "OK");
                return;
            }
            if (permission.Message == "UPDATETMWEB")
            {
                this.DisplayAlert("New Features Added", "New features have been added.  Please have your administrator complete the following steps from the main LanroLix program.  1: Update LanroLix to the lastest version.  2: Go to File>LanroLix Web and click the sync button.", "OK");
                return;
            }
            // TSIFunctions.CheckDatabaseversion checks the permission record, and a false result
            // stops the sync before any upload.
            if (TSIFunctions.CheckDatabaseversion(permission) == false)
            {
                this.DisplayAlert("New Features Added", "Please make sure you have the lastest update for TM Mobile and then sync your data to get the latest database changes.", "OK");
                return;

            }

            // Changes are uploaded only when the account may upload. Otherwise they stay in the
            // table, which decides the final alert.
            if (permission.CanUpload)
            {
                if ((await UploadData()) == false)
                    return;
            }
            // Activities are uploaded only for an access level of WRITE or ADD, compared after
            // upper-casing, so 'write' or 'Add' also qualify.
            if (permission.Activities.ToUpper() == "WRITE" || permission.Activities.ToUpper() == "ADD")
            {
                if ((await UploadActivities()) == false)
                    return;
            }

             
            // Only a download that succeeds in full stamps the sync time and shows a completion
            // alert.
            if ((await DownloadData()))
            {

                var database = DependencyService.Get<ISQLite>().GetConnection();
                List<Models.Settings> settings = App.Database.GetSettings().ToList<Settings>();
                if (settings.Count() > 0)
                {
                    // The 'g' format gives the short date and short time of the current culture.
                    settings[0].LastSyncDate = System.DateTime.Now.ToString("g");
                    App.Database.SaveItem(settings[0]);

                }

                // Chooses the completion alert. With AutoProcess and changes still present, it
                // shows an upload notice. Without upload rights and with changes present, it says
                // nothing was sent. Otherwise it shows a plain completion message.
                if (permission.AutoProcess && IsChanges())
                {



                    this.DisplayAlert("Sync Complete", "Data changes have been uploaded. If any advancement/date conflicts were detected, these can be viewed through the File>TM Mobile option on your LanroLix Web site.", "OK");

                }
                else if (!(permission.CanUpload) && IsChanges())
                {
                      this.DisplayAlert("Sync Complete", "Your account currently does not have update authorization for Advancement. Changes to your data have not been uploaded.", "OK");
                }
                else
                this.DisplayAlert("Sync Complete", "Sync Complete", "OK");

            }


        }
        /// <summary>
        /// Fetches the account's permission record and, on success, replaces the local Permissions
        /// table with that single row. It returns false after showing an alert for a server
        /// message, a timeout or any other failure.
        /// </summary>
        private async Task<bool> DownloadPermissions()
        {
            try
            {
                // GetPermissionData
                DateTime dateVal = System.DateTime.Now;
                // The current tick count is appended as a query string, so each request URL
                // differs from the last one.
                long random = dateVal.Ticks;
                webstring = webstringBase + "GetPermissionData/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password)+ "?" + random.ToString();
                var database = DependencyService.Get<ISQLite>().GetConnection();
                using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
                {
                    string filejsonstring = sr.ReadToEnd();
                    Permissions newdata = Newtonsoft.Json.JsonConvert.DeserializeObject<Permissions>(filejsonstring);

                    // A non-empty title from TSIFunctions.CheckServerMessage means the server sent
                    // a message instead of data. The alert is shown, and the stored permissions
                    // stay as they were, because the table drop comes after this check.
                    if (TSIFunctions.CheckServerMessage(newdata.Message).Title != "")
                    {
                        AlertMessage message = TSIFunctions.CheckServerMessage(newdata.Message);
                        DisplayAlert(message.Title, message.Text, message.Accept);
                        return false;
                    }

                    // Dropping and recreating the table before saving leaves exactly one
                    // Permissions row, the new one.
                    database.DropTable<Permissions>();
                    database.CreateTable<Permissions>();
                    App.Database.SaveItem(newdata);

                }
            }
            catch (FlurlHttpTimeoutException)
            {
                // The timeout catch has to come before the FlurlHttpException catch, because C#
                // rejects a catch for a derived exception placed after its base type.
                DisplayAlert("Download error", "Connection has timed out.", "OK");
                return false;
            }
            catch (FlurlHttpException e)
            {
                e.Message.Replace(webstring, "LanroLix Web Service");
                DisplayAlert("Download error", "Unable to Download Permissions", "OK");
                return false;
            }
            catch (Exception e)
            {
                e.Message.Replace(webstring, "LanroLix Web Service");
                DisplayAlert("Download error", "Unable to Download Permissions", "OK");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Refreshes the merit badge detail table unless the server name is 'tmweb' in any letter
        /// case. It sends the first stored badge's Number, or the word 'empty', and keeps the local
        /// table when badges exist and the server answers with version CURRENT. Errors are shown as
        /// alerts but not returned, so a failure here does not fail DownloadData.
        /// </summary>
        private async Task GetMeritBadges()
        {
            if (Server.ToLower() == "tmweb")
                return;
            try
            {
  
                var database = DependencyService.Get<ISQLite>().GetConnection();

                // 'empty' goes into the URL whenever there is no usable badge number: no rows, a
                // blank Number, or a failed read.
                string badgenumber = "empty";

                List<Models.MeritBadgeDetail> badges = new List<Models.MeritBadgeDetail>();

                try
                {
                    var badgequery = App.Database.GetMeritBadgeDetails();
                    badges = badgequery.ToList<MeritBadgeDetail>();
                    if (badges.Count>0)
                    {
                        badgenumber = badges[0].Number;
                    }
                    if (badgenumber == "")
                        badgenumber = "empty";

                }
                catch
                {
                    badgenumber = "empty";
                }
                webstring = webstringBase + "GetMeritBadges/" + badgenumber;



                using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
                {
                    string filejsonstring = sr.ReadToEnd();
                    Models.MeritBadgeDetails returneddata = Newtonsoft.Json.JsonConvert.DeserializeObject<MeritBadgeDetails>(filejsonstring);

                    // Both conditions are needed: when the local table is empty, the download is
                    // stored even if the server reports CURRENT.
                    if (badges.Count>0 && returneddata.version == "CURRENT")
                        return;
                    
                    // Otherwise the table is rebuilt from the returned list, so badges missing
                    // from the response disappear locally.
                    database.DropTable<Models.MeritBadgeDetail>();
                    database.CreateTable<Models.MeritBadgeDetail>();


                    int count = returneddata.Badges.Count;
                    for (int i = 0; i < count; i++)
                    {
                        App.Database.SaveItem(returneddata.Badges[i]);
                    }

                }
            }
            catch (FlurlHttpTimeoutException)
            {
                DisplayAlert("Download error", "Connection has timed out.", "OK");
            }
            catch (FlurlHttpException e)
            {
                // Replacing webstring in the error text puts the service name in the alert instead
                // of the request URL.
                DisplayAlert("Download error", e.Message.Replace(webstring, "LanroLix Web Service"), "OK");
            }
            catch (Exception e)
            {
                DisplayAlert("Download error", e.Message.Replace(webstring, "LanroLix Web Service"), "OK");
            }

        }


        /// <summary>
        /// Posts every pending change as one JSON list, and returns true without a request when
        /// there is nothing to send. Only an 'OK' reason phrase marks the changes as uploaded. Any
        /// other reply returns true with nothing marked, and an exception returns false after an
        /// alert.
        /// </summary>
        private async Task<bool> UploadData()
        {
            // These locals hide the changesdata and changeslist fields, which DownloadData fills
            // later.
            var changesdata = App.Database.GetChanges();
            List<Changes> changeslist=changesdata.ToList<Changes>();
            if (changeslist.Count == 0)
                return true;

            try
            {
                webstring = webstringBase + "UploadFile/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password);
                var p = await webstring.PostJsonAsync(changeslist);
                if (p.ReasonPhrase == "OK")
                {

                    // Each sent change goes to TSIFunctions.SaveChange as a copy with Uploaded set
                    // and OldValue set to the Value that was sent. The copy carries no ID.
                    for (int i = 0; i < changeslist.Count; i++)
                    {
                        TSIFunctions.SaveChange(new Changes
                            {
                                TSIRecno = changeslist[i].TSIRecno,
                                Description = changeslist[i].Description,
                                Item = changeslist[i].Item,
                                ItemNumber = changeslist[i].ItemNumber,
                                Value = changeslist[i].Value,
                                OldValue = changeslist[i].Value,
                                Info=changeslist[i].Info,
                                ScoutName=changeslist[i].ScoutName,
                                Uploaded = true
                            
                            });

                    }



                }

            }
            catch (Exception)
            {
                DisplayAlert("Upload Error", "Unable to Upload Changes", "OK");
                return false;
            }
            return true;

        }

        /// <summary>
        /// Sends only activities whose Updated field is non-empty, and returns true without a
        /// request when there are none. The response is not examined, so only an exception counts
        /// as failure, and its message is shown in the alert.
        /// </summary>
        private async Task<bool> UploadActivities()
        {
            var activities = App.Database.GetActivities().ToList<Activity>();
            List<Activity> updatedActivities = new List<Activity>();
            for (int i = 0; i < activities.Count; i++)
            {
                if (!String.IsNullOrEmpty(activities[i].Updated))
                {
                    updatedActivities.Add(activities[i]);
                }
            }

            if (updatedActivities.Count == 0)
                return true;
            try
            {
                webstring = webstringBase + "UploadActivities/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password);
                await webstring.PostJsonAsync(updatedActivities);

            }
            catch (Exception e)
            {
                DisplayAlert("Upload Error", e.Message, "OK");
                return false;
            }
            return true;
        }


        /// <summary>
        /// Loads the credentials and server name from the first settings row into the fields that
        /// every URL is built from. UserID and Password are stored in their ConvertSpecialToASCII
        /// form. The method returns true whenever it completes.
        /// </summary>
        private async Task<bool> GetSettings()
        {
            var database = DependencyService.Get<ISQLite>().GetConnection();
            List<Models.Settings> settings = App.Database.GetSettings().ToList<Settings>();
            CustomerNumber = settings[0].CustomerNumber;
            UserID = settings[0].UserID;
            Password = settings[0].Password;
            UserID=ConvertSpecialToASCII(UserID);
            Password=ConvertSpecialToASCII(Password);
            Server = settings[0].Server;

            return true;

        }

        /// <summary>
        /// Rewrites each character whose numeric code appears in the table as that code in
        /// parentheses, and copies every other character unchanged. For example, 'a' (not listed)
        /// followed by a character with code 45 becomes 'a(45)'. An empty input returns an empty
        /// string.
        /// </summary>
        private string ConvertSpecialToASCII(string text)
        {
            string newstring = "";

            int[] codetochange1 = new int[] { 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 
                                                43, 44, 45, 46, 47, 58, 59, 
                                                60, 61, 62, 63, 64, 91, 92, 93, 94, 95, 
                                                96, 123, 124, 125, 126 };

            for (int i = 0; i < text.Length; i++)
            {
                char character1 = text[i];

                bool known = false;
                // Every table entry is compared. The codes are unique, so at most one matches, and
                // 'known' only stops the plain copy.
                for (int x = 0; x < codetochange1.Length; x++)
                {
                    if (System.Convert.ToInt32(character1) == codetochange1[x])
                    {
                        newstring = newstring + "(" + codetochange1[x].ToString() + ")";
                        known = true;
                    }

                }
                if (known == false)
                {
                    newstring = newstring + character1.ToString();
                }


            }

            return newstring;

        }

        /// <summary>
        /// Downloads the data sets in order and returns false at the first one that fails or
        /// returns a server message. Members, adults, scouts and misc labels come first. Pending
        /// change IDs are then remapped against the new members table, and only after that are
        /// advancement labels, advancement records and badge records downloaded, because those
        /// downloads prune changes by TSIRecno. Activity data follows, then the badge details.
        /// </summary>
        private async Task<bool> DownloadData()
        {
            try
            {
                // The snapshot of pending changes is taken before any table is replaced, and the
                // pruning steps read from this list.
                changesdata = App.Database.GetChanges();
                changeslist = changesdata.ToList<Changes>();

                if ((await Downloadmembers()) == false) return false;
                if ((await DownloadadultList()) == false) return false;
                if ((await DownloadscoutList()) == false) return false;
                if ((await DownloadMiscLabels()) == false) return false;

                // One tick value serves as the query string of the activity request below.
                DateTime dateVal = System.DateTime.Now;
                long random = dateVal.Ticks;

                var database = DependencyService.Get<ISQLite>().GetConnection();
                List<Models.Members> members= App.Database.GetMembers().ToList<Models.Members>();

                // The remapping applies only when the server name is not 'tmweb' in any letter
                // case.
                if (Server.ToLower() != "tmweb")
                {
                    bool newrecord = false;
                    for (int a = 0; a < changeslist.Count; a++)
                    {
                        // Convert.ToInt32 expects each TSIRecno to be numeric. One value of 10000
                        // or more is enough to start the remap pass, so the scan stops there.
                        if (System.Convert.ToInt32(changeslist[a].TSIRecno) >= 10000)
                        {
                            newrecord = true;
                            break;
                        }
                    }

                    if (newrecord)
                    {
                        for (int i = 0; i < members.Count; i++)
                        {
                            // For each scout member with a WebRecno, every change whose TSIRecno
                            // is 10000 or more and equals that WebRecno takes the member's
                            // TSIRecno instead. For example, a change with TSIRecno '10005' and a
                            // scout member with WebRecno '10005' and TSIRecno '42' ends up with
                            // TSIRecno '42'. Only the in-memory list changes, which lets the
                            // pruning steps match the new numbers.
                            if (members[i].Type == "scout" && !String.IsNullOrEmpty(members[i].WebRecno))
                            {
                                for (int x = 0; x < changeslist.Count; x++)
                                {
                                    if (System.Convert.ToInt32(changeslist[x].TSIRecno) >= 10000 && members[i].WebRecno == changeslist[x].TSIRecno)
                                    {
                                        changeslist[x].TSIRecno = members[i].TSIRecno;
                                    }
                                }
                            }
                        }
                    }
                }

                // These run after the remap so that RemoveFromChangesTable sees the updated
                // TSIRecno values.
                if ((await DownloadAdvLabels()) == false) return false;
                if ((await DownloadAdv()) == false) return false;
                if ((await DownloadAdvMeritbadges()) == false) return false;

                webstring = webstringBase + "GetActivityData/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password)+ "?" + random.ToString();

                var databaseActivity = DependencyService.Get<ISQLite>().GetConnection();

                using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
                {
                    string filejsonstring = sr.ReadToEnd();
                    Models.ActivityData returnData = Newtonsoft.Json.JsonConvert.DeserializeObject<ActivityData>(filejsonstring);
                    // A server message stops the sync before the Activity table is dropped, so the
                    // old rows are kept.
                    if (TSIFunctions.CheckServerMessage(returnData.Message).Title != "")
                    {
                        AlertMessage message = TSIFunctions.CheckServerMessage(returnData.Message);
                        DisplayAlert(message.Title, message.Text, message.Accept);
                        return false;
                    }
                    database.DropTable<Models.Activity>();
                    database.CreateTable<Models.Activity>();
                    int count = returnData.Activity.Count;
                    for (int i = 0; i < count; i++)
                    {
                        App.Database.SaveItem(returnData.Activity[i]);
                    }
                    // Badge details are fetched last. GetMeritBadges handles its own errors, so
                    // this method still returns true if that fetch fails.
                    await GetMeritBadges();
                }



                return true;
            }

            catch (FlurlHttpTimeoutException)
            {
                DisplayAlert("Download error", "Connection has timed out.", "OK");
                return false;
            }
            catch (FlurlHttpException e)
            {
                e.Message.Replace(webstring, "LanroLix Web Service");
                DisplayAlert("Download error", "Unable to download", "OK");
                return false;
            }
            catch (Exception e)
            {
                // An error whose text mentions a relative URI is reported as a timeout, and every
                // other failure gets a general message.
                if (e.Message.Contains("This operation is not supported for a relative URI"))
                {
                    DisplayAlert("Download error", "Unable to download - TimedOut", "OK");
                    return false;
                }
                else
                {

                    e.Message.Replace(webstring, "LanroLix Web Service");
                    DisplayAlert("Download error", "Unable to download", "OK");
                    return false;
                }
            }
        }

        /// <summary>
        /// Decompresses a GZip byte array in memory and decodes the result as UTF-8 text. The inner
        /// using closes the GZip stream before the output is read.
        /// </summary>
        public static String Unzip(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new System.IO.Compression.GZipStream(msi, System.IO.Compression.CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }
                var result = mso.ToArray();
                return Encoding.UTF8.GetString(result, 0, result.Length);
            }
        }

        /// <summary>
        /// Fetches the members set and replaces the local Members table with it. As in the other
        /// GetWebData downloads, the response body is a JSON string of GZip bytes that Unzip turns
        /// into JSON for a WebData object. It returns false after an alert when the server sends a
        /// message, while network and parse errors pass up to DownloadData's handlers.
        /// </summary>
        public async Task<bool> Downloadmembers()
        {

            // members
            DateTime dateVal = System.DateTime.Now;
            long random = dateVal.Ticks;
            webstring = webstringBase + "GetWebData/members/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password) + "?" + random.ToString();
            using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
            {
                string zippedData = sr.ReadToEnd();
                // Newtonsoft reads a JSON string into byte[] by decoding it as base64, so the body
                // must be a base64 string of the compressed bytes.
                string filejsonstring = Unzip(Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(zippedData));
                var database = DependencyService.Get<ISQLite>().GetConnection();
                WebData membersData = Newtonsoft.Json.JsonConvert.DeserializeObject<WebData>(filejsonstring);


                // The message is checked before the table is dropped, so a refused request leaves
                // the previous members in place.
                if (TSIFunctions.CheckServerMessage(membersData.Message).Title != "")
                {
                    AlertMessage message = TSIFunctions.CheckServerMessage(membersData.Message);
                    DisplayAlert(message.Title, message.Text, message.Accept);
                    return false;
                }

                int count3 = membersData.members.Count;
                // Dropping and recreating the table means members missing from the response no
                // longer exist locally.
                database.DropTable<Models.Members>();
                database.CreateTable<Models.Members>();


                for (int i = 0; i < count3; i++)
                {
                    App.Database.SaveItem(membersData.members[i]);

                }
            }
            return true;
        }
        /// <summary>
        /// Fetches the adult list and rebuilds two tables from one response: Adult from adultList
        /// and MBC from MBCList. A server message leaves both tables untouched.
        /// </summary>
        public async Task<bool> DownloadadultList()
        {

            // adults
            DateTime dateVal = System.DateTime.Now;
            long random = dateVal.Ticks;
            webstring = webstringBase + "GetWebData/adultList/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password) + "?" + random.ToString();
            using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
            {
                string zippedData = sr.ReadToEnd();
                string filejsonstring = Unzip(Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(zippedData));
                var database = DependencyService.Get<ISQLite>().GetConnection();
                WebData adultData = Newtonsoft.Json.JsonConvert.DeserializeObject<WebData>(filejsonstring);

                if (TSIFunctions.CheckServerMessage(adultData.Message).Title != "")
                {
                    AlertMessage message = TSIFunctions.CheckServerMessage(adultData.Message);
                    DisplayAlert(message.Title, message.Text, message.Accept);
                    return false;
                }

                int count = adultData.adultList.Count;
                database.DropTable<Models.Adult>();
                database.CreateTable<Models.Adult>();


                for (int i = 0; i < count; i++)
                {
                    App.Database.SaveItem(adultData.adultList[i]);
                }
                int count2 = adultData.MBCList.Count;
                database.DropTable<Models.MBC>();
                database.CreateTable<Models.MBC>();


                for (int i = 0; i < count2; i++)
                {
                    App.Database.SaveItem(adultData.MBCList[i]);
                }


            }

            return true;
        }


        /// <summary>
        /// Fetches the scout list and rebuilds the Scout table from it. A server message returns
        /// false before the table is touched.
        /// </summary>
        public async Task<bool> DownloadscoutList()
        {


            DateTime dateVal = System.DateTime.Now;
            long random = dateVal.Ticks;
            webstring = webstringBase + "GetWebData/scoutList/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password) + "?" + random.ToString();
            using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
            {
                string zippedData = sr.ReadToEnd();
                string filejsonstring = Unzip(Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(zippedData));
                var database = DependencyService.Get<ISQLite>().GetConnection();
                WebData scoutData = Newtonsoft.Json.JsonConvert.DeserializeObject<WebData>(filejsonstring);
                if (TSIFunctions.CheckServerMessage(scoutData.Message).Title != "")
                {
                    AlertMessage message = TSIFunctions.CheckServerMessage(scoutData.Message);
                    DisplayAlert(message.Title, message.Text, message.Accept);
                    return false;
                }

                int count = scoutData.scoutList.Count;
                database.DropTable<Models.Scout>();
                database.CreateTable<Models.Scout>();


                for (int i = 0; i < count; i++)
                {
                    App.Database.SaveItem(scoutData.scoutList[i]);
                }


            }

            return true;
        }

        /// <summary>
        /// Fetches the misc labels and stores the single MiscLabels object as the only row of a
        /// rebuilt table.
        /// </summary>
        public async Task<bool> DownloadMiscLabels()
        {


            DateTime dateVal = System.DateTime.Now;
            long random = dateVal.Ticks;
            webstring = webstringBase + "GetWebData/MiscLabels/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password) + "?" + random.ToString();
            using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
            {
                string zippedData = sr.ReadToEnd();
                string filejsonstring = Unzip(Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(zippedData));
                var database = DependencyService.Get<ISQLite>().GetConnection();
                WebData miscdata = Newtonsoft.Json.JsonConvert.DeserializeObject<WebData>(filejsonstring);
                if (TSIFunctions.CheckServerMessage(miscdata.Message).Title != "")
                {
                    AlertMessage message = TSIFunctions.CheckServerMessage(miscdata.Message);
                    DisplayAlert(message.Title, message.Text, message.Accept);
                    return false;
                }

                database.DropTable<Models.MiscLabels>();
                database.CreateTable<Models.MiscLabels>();

                App.Database.SaveItem(miscdata.MiscLabels);

            }

            return true;
        }

        /// <summary>
        /// Works like DownloadMiscLabels, but for the AdvanceLabels object, which is stored as the
        /// only row of the AdvLabels table.
        /// </summary>
        public async Task<bool> DownloadAdvLabels()
        {
            DateTime dateVal = System.DateTime.Now;
            long random = dateVal.Ticks;
            webstring = webstringBase + "GetWebData/AdvLabels/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password) + "?" + random.ToString();
            using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
            {
                string zippedData = sr.ReadToEnd();
                string filejsonstring = Unzip(Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(zippedData));
                var database = DependencyService.Get<ISQLite>().GetConnection();
                WebData aLabelData = Newtonsoft.Json.JsonConvert.DeserializeObject<WebData>(filejsonstring);
                if (TSIFunctions.CheckServerMessage(aLabelData.Message).Title != "")
                {
                    AlertMessage message = TSIFunctions.CheckServerMessage(aLabelData.Message);
                    DisplayAlert(message.Title, message.Text, message.Accept);
                    return false;
                }

                database.DropTable<Models.AdvLabels>();
                database.CreateTable<Models.AdvLabels>();

                App.Database.SaveItem(aLabelData.AdvanceLabels);
            }

            return true;
        }
   
        /// <summary>
        /// Rebuilds the Adv table and, after saving each record, prunes the pending changes that
        /// record now covers, passing the response's AdvanceLabels object along. Pruning reads the
        /// changeslist field, so DownloadData must have filled it first.
        /// </summary>
        public async Task<bool> DownloadAdv()
        {
            DateTime dateVal = System.DateTime.Now;
            long random = dateVal.Ticks;


            webstring = webstringBase + "GetWebData/Adv/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password) + "?" + random.ToString();
            using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
            {
                string zippedData = sr.ReadToEnd();
                string filejsonstring = Unzip(Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(zippedData));

                var database = DependencyService.Get<ISQLite>().GetConnection();
                WebData returneddata = Newtonsoft.Json.JsonConvert.DeserializeObject<WebData>(filejsonstring);


                if (TSIFunctions.CheckServerMessage(returneddata.Message).Title != "")
                {
                    AlertMessage message = TSIFunctions.CheckServerMessage(returneddata.Message);
                    DisplayAlert(message.Title, message.Text, message.Accept);
                    return false;
                }

                int Advcount = returneddata.AdvList.Count;
                database.DropTable<Models.Adv>();
                database.CreateTable<Models.Adv>();

                for (int i = 0; i < Advcount; i++)
                {
                    App.Database.SaveItem(returneddata.AdvList[i]);
                    // Pruning runs for each record right after that record is saved.
                    await RemoveFromChangesTable(returneddata.AdvList[i], returneddata.AdvanceLabels);
                }

            }
            return true;
        }
        /// <summary>
        /// Rebuilds the PartialMB table and prunes pending partial-badge changes for each saved
        /// record, then rebuilds the MeritBadge table. Like DownloadAdv, it relies on DownloadData
        /// having filled changeslist.
        /// </summary>
        public async Task<bool> DownloadAdvMeritbadges()
        {
            DateTime dateVal = System.DateTime.Now;
            long random = dateVal.Ticks;


            webstring = webstringBase + "GetWebData/Meritbadges/" + TSIFunctions.EncodeString(Server) + "/" + TSIFunctions.EncodeString(CustomerNumber) + "/" + TSIFunctions.EncodeString(UserID) + "/" + TSIFunctions.EncodeString(Password) + "?" + random.ToString();
            using (TextReader sr = new StreamReader(await webstring.GetStreamAsync(), true))
            {
                string zippedData = sr.ReadToEnd();
                string filejsonstring = Unzip(Newtonsoft.Json.JsonConvert.DeserializeObject<byte[]>(zippedData));
                var database = DependencyService.Get<ISQLite>().GetConnection();
                WebData returneddata = Newtonsoft.Json.JsonConvert.DeserializeObject<WebData>(filejsonstring);


                if (TSIFunctions.CheckServerMessage(returneddata.Message).Title != "")
                {
                    AlertMessage message = TSIFunctions.CheckServerMessage(returneddata.Message);
                    DisplayAlert(message.Title, message.Text, message.Accept);
                    return false;
                }

                int partialsCount = returneddata.Partials.Count;
                database.DropTable<Models.PartialMB>();
                database.CreateTable<Models.PartialMB>();

                for (int i = 0; i < partialsCount; i++)
                {
                    App.Database.SaveItem(returneddata.Partials[i]);
                    await RemoveFromChangesTable(returneddata.Partials[i]);
                }


                int MBcount = returneddata.MeritBadges.Count;
                database.DropTable<Models.MeritBadge>();
                database.CreateTable<Models.MeritBadge>();

                for (int i = 0; i < MBcount; i++)
                {
                    App.Database.SaveItem(returneddata.MeritBadges[i]);
                }

            }


            return true;
        }

        /// <summary>
        /// Deletes a scout's pending partial-badge changes that the downloaded partial record now
        /// reflects. A PartialNEW row for the same badge and TSIRecno is deleted outright, and so
        /// is any Partial row for the scout whose ItemNumber has fewer than three comma-separated
        /// parts. Rows with three or more parts are kept for template matching: first the LAST and
        /// START entries, then one entry per requirement position. TSIFunctions.CheckChanges does
        /// the matching against changeslist, and each match is deleted from the database by ID.
        /// </summary>
        async Task RemoveFromChangesTable(PartialMB partial)
        {
            var changeLine = (from cl in changeslist where cl.Item == "PartialNEW" && cl.ItemNumber == partial.BadgeNumber && cl.TSIRecno == partial.TSIRecno select cl).FirstOrDefault();
            if (changeLine != null)
                App.Database.DeleteChange(changeLine.ID);

            // Collects only the scout's Partial rows in the three-part form. If there are none,
            // nothing is left to match.
            List<Models.Changes> changesForScout = new List<Models.Changes>();
            for (int i = 0; i <= changeslist.Count - 1; i++)
            {
                if (changeslist[i].Item == "Partial" && changeslist[i].TSIRecno == partial.TSIRecno)
                {
                    // For example, 'ABC,2,X' splits into three parts and is kept, while 'ABC'
                    // splits into one part and is deleted.
                    string[] changeLine2 = changeslist[i].ItemNumber.Split(',');
                    if (changeLine2.Length < 3)
                    {
                        App.Database.DeleteChange(changeslist[i].ID);
                    }
                    else
                    {
                        changesForScout.Add(changeslist[i]);
                    }
                }
            }

            if (changesForScout.Count == 0)
                return;

            Models.Changes changesToCheck = new Models.Changes();
            changesToCheck.Item = "Partial";
            changesToCheck.TSIRecno = partial.TSIRecno;
            // Templates use the three-part ItemNumber form: the badge number, then LAST, START or
            // a requirement index, then Year.
            changesToCheck.ItemNumber = partial.BadgeNumber + ",LAST," + partial.Year;
            changesToCheck.Description = partial.BadgeName + " - Last Progress";
            Models.Changes result1 = TSIFunctions.CheckChanges(changesToCheck, changeslist);
            if (result1 != null)
                App.Database.DeleteChange(result1.ID);

            changesToCheck = new Models.Changes();
            changesToCheck.Item = "Partial";
            changesToCheck.TSIRecno = partial.TSIRecno;
            changesToCheck.ItemNumber = partial.BadgeNumber + ",START," + partial.Year;
            changesToCheck.Description = partial.BadgeName + " - Started";
            result1 = TSIFunctions.CheckChanges(changesToCheck, changeslist);
            if (result1 != null)
                App.Database.DeleteChange(result1.ID);

            // When the badge appears in the scout's tab-separated BadgeList, every requirement
            // position is checked, not only the completed ones. This reads the Adv table that
            // DownloadAdv rebuilt earlier in the same sync.
            bool badgeIsInList = App.Database.GetAdv(partial.TSIRecno).BadgeList.Split('\t').ToList().Contains(partial.BadgeNumber);

            // Position i is checked when character i of ReqtsComplete is not '0'. For example,
            // ReqtsComplete '010' checks only position 1, unless the badge is in BadgeList, in
            // which case positions 0, 1 and 2 are all checked.
            for (int i = 0; i < partial.ReqtsComplete.Length; i++)
            {
                if (partial.ReqtsComplete[i] != '0' || badgeIsInList)
                {
                    // The template object from the START check is reused, and its fields are reset
                    // here on each pass.
                    changesToCheck.Item = "Partial";
                    changesToCheck.TSIRecno = partial.TSIRecno;
                    changesToCheck.ItemNumber = partial.BadgeNumber + "," + i.ToString() + "," + partial.Year;
                    // ' MB' is removed from the badge name before the description is built, so
                    // 'Knots MB' gives 'Knots - Req't '.
                    changesToCheck.Description = partial.BadgeName.Replace(" MB", "") + " - Req't ";


                    result1 = TSIFunctions.CheckChanges(changesToCheck, changeslist);
                    if (result1 != null)
                        App.Database.DeleteChange(result1.ID);

                }
            }
        }


        /// <summary>
        /// Deletes a scout's pending changes that the downloaded advancement record already holds.
        /// A first pass over changeslist notes which change kinds exist for this TSIRecno. For each
        /// noted kind, the matching tab-separated field of the record is scanned, and every
        /// non-empty slot i is matched through TSIFunctions.CheckChanges with ItemNumber i. Any hit
        /// is deleted by ID.
        /// </summary>
        async Task RemoveFromChangesTable(Adv advancement, AdvLabels advLabels)
        {
            bool Uploadscout = false; bool UploadTenderfoot = false; bool UploadSecondClass = false;
            bool UploadFirstClass = false; bool UploadStar = false; bool UploadLife = false; bool UploadEagle = false; bool UploadCurrentPalm = false;
            bool UploadscoutNew = false; bool UploadTenderfootNew = false; bool UploadSecondClassNew = false;
            bool UploadFirstClassNew = false; bool UploadStarNew = false; bool UploadLifeNew = false; bool UploadEagleNew = false; bool UploadCurrentPalmNew = false;
            bool UploadMeritBadge = false; bool UploadSpecialAward = false; bool UploadswimmingFlag = false;
            List<string> OtherNOVA = new List<string>();
            List<string> OtherNOA = new List<string>();


            // The flags only gate the scans below, so the field of a kind with no pending change
            // is never split.
            for (int i = 0; i < changeslist.Count; i++)
            {
                if (changeslist[i].Item == "ScoutNew" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadscoutNew = true;
                if (changeslist[i].Item == "TenderfootNew" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadTenderfootNew = true;
                if (changeslist[i].Item == "SecondClassNew" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadSecondClassNew = true;
                if (changeslist[i].Item == "FirstClassNew" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadFirstClassNew = true;
                if (changeslist[i].Item == "StarNew" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadStarNew = true;
                if (changeslist[i].Item == "LifeNew" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadLifeNew = true;
                if (changeslist[i].Item == "EagleNew" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadEagleNew = true;
                if (changeslist[i].Item == "PalmNew" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadCurrentPalmNew = true;


                if (changeslist[i].Item == "Scout" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    Uploadscout = true;
                if (changeslist[i].Item == "Tenderfoot" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadTenderfoot = true;
                if (changeslist[i].Item == "SecondClass" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadSecondClass = true;
                if (changeslist[i].Item == "FirstClass" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadFirstClass = true;
                if (changeslist[i].Item == "Star" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadStar = true;
                if (changeslist[i].Item == "Life" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadLife = true;
                if (changeslist[i].Item == "Eagle" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadEagle = true;
                if (changeslist[i].Item == "Palm" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadCurrentPalm = true;
                if (changeslist[i].Item == "MeritBadge" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadMeritBadge = true;
                if (changeslist[i].Item == "SpecialAward" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadSpecialAward = true;
                if (changeslist[i].Item == "ScoutSwimming" && changeslist[i].TSIRecno == advancement.TSIRecno)
                    UploadswimmingFlag = true;
                // Items whose name contains 'Nova' or 'NOA' are collected by name, duplicates
                // included, and are de-duplicated later.
                if (changeslist[i].Item.Contains("Nova") && changeslist[i].TSIRecno == advancement.TSIRecno)
                    OtherNOVA.Add(changeslist[i].Item);
                if (changeslist[i].Item.Contains("NOA") && changeslist[i].TSIRecno == advancement.TSIRecno)
                    OtherNOA.Add(changeslist[i].Item);

            }

            if (Uploadscout)
            {
                // A slot counts as present when its text is non-empty. For example, a field of
                // 'a', tab, tab, 'b' splits into three slots, and positions 0 and 2 are checked.
                string[] Scout = advancement.Scout.Split('\t');
                for (int i = 0; i < Scout.Length; i++)
                {
                    if (Scout[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "Scout", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }
            }


            if (UploadTenderfoot)
            {
                string[] Tenderfoot = advancement.Tenderfoot.Split('\t');
                for (int i = 0; i < Tenderfoot.Length; i++)
                {
                    if (Tenderfoot[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "Tenderfoot", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);

                    }
                }
            }
            if (UploadSecondClass)
            {
                string[] SecondClass = advancement.SecondClass.Split('\t');
                for (int i = 0; i < SecondClass.Length; i++)
                {
                    if (SecondClass[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "SecondClass", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);

                    }
                }
            }
            // First Class
            if (UploadFirstClass)
            {
                string[] FirstClass = advancement.FirstClass.Split('\t');
                for (int i = 0; i < FirstClass.Length; i++)
                {
                    if (FirstClass[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "FirstClass", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);

                    }
                }
            }
            if (UploadStar)
            {
                string[] Star = advancement.Star.Split('\t');
                for (int i = 0; i < Star.Length; i++)
                {
                    if (Star[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "Star", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);

                    }
                }
            }
            if (UploadLife)
            {
                string[] Life = advancement.Life.Split('\t');
                for (int i = 0; i < Life.Length; i++)
                {
                    if (Life[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "Life", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);

                    }
                }
            }
            // Eagle
            if (UploadEagle)
            {
                string[] Eagle = advancement.Eagle.Split('\t');
                for (int i = 0; i < Eagle.Length; i++)
                {
                    if (Eagle[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "Eagle", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);

                    }
                }
            }
            // Current Palms
            if (UploadCurrentPalm)
            {
                // Palm changes use the ItemNumber form 'slot,palm number', and the non-empty slots
                // are matched against the current palm number first.
                string[] Palm = advancement.CurrentPalm.Split('\t');

                for (int i = 0; i < Palm.Length; i++)
                {
                    if (Palm[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "Palm", ItemNumber = i.ToString() + "," + advancement.CurrentPalmNum.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }


                // Then every slot, empty or not, is matched against each earlier palm number from
                // 0 to CurrentPalmNum minus one. For example, with three slots and CurrentPalmNum
                // 2, the ItemNumbers '0,0', '0,1', '1,0', '1,1', '2,0' and '2,1' are tried. With
                // CurrentPalmNum 0, the inner loop does nothing.
                for (int i = 0; i < Palm.Length; i++)
                {
                    Models.Changes result = new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "Palm" };
                    for (int x = advancement.CurrentPalmNum, y = 0; y < x; y++)
                    {
                        result.ItemNumber = i.ToString() + "," + y.ToString();
                        Models.Changes palmResult = TSIFunctions.CheckChanges(result, changeslist);
                        if (palmResult != null)
                            App.Database.DeleteChange(palmResult.ID);
                    }
                }

            }

            // The 'New' kinds repeat the same slot scan, each against its own field, from ScoutNew
            // through EagleNew.
            if (UploadscoutNew)
            {
                string[] ScoutNew = advancement.ScoutNew.Split('\t');
                for (int i = 0; i < ScoutNew.Length; i++)
                {
                    if (ScoutNew[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "ScoutNew", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }
            }


            if (UploadTenderfootNew)
            {
                string[] TenderfootNew = advancement.TenderfootNew.Split('\t');
                for (int i = 0; i < TenderfootNew.Length; i++)
                {
                    if (TenderfootNew[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "TenderfootNew", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }
            }

            if (UploadSecondClassNew)
            {
                string[] SecondClassNew = advancement.SecondClassNew.Split('\t');
                for (int i = 0; i < SecondClassNew.Length; i++)
                {
                    if (SecondClassNew[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "SecondClassNew", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);

                    }
                }
            }

            // First Class
            if (UploadFirstClassNew)
            {
                string[] FirstClassNew = advancement.FirstClassNew.Split('\t');
                for (int i = 0; i < FirstClassNew.Length; i++)
                {
                    if (FirstClassNew[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "FirstClassNew", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }
            }

            if (UploadStarNew)
            {
                string[] StarNew = advancement.StarNew.Split('\t');
                for (int i = 0; i < StarNew.Length; i++)
                {
                    if (StarNew[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "StarNew", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }
            }

            if (UploadLifeNew)
            {
                string[] LifeNew = advancement.LifeNew.Split('\t');
                for (int i = 0; i < LifeNew.Length; i++)
                {
                    if (LifeNew[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "LifeNew", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }
            }

            // Eagle
            if (UploadEagleNew)
            {
                string[] EagleNew = advancement.EagleNew.Split('\t');
                for (int i = 0; i < EagleNew.Length; i++)
                {
                    if (EagleNew[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "EagleNew", ItemNumber = i.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }
            }

            // Current Palms
            if (UploadCurrentPalmNew)
            {
                // The new-palm field goes through the same two passes, taking its slots from
                // CurrentPalmNew but its palm numbers from CurrentPalmNum.
                string[] PalmNew = advancement.CurrentPalmNew.Split('\t');
                for (int i = 0; i < PalmNew.Length; i++)
                {
                    if (PalmNew[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "PalmNew", ItemNumber = i.ToString() + "," + advancement.CurrentPalmNum.ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }


                for (int i = 0; i < PalmNew.Length; i++)
                {
                    Models.Changes result = new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "PalmNew" };
                    for (int x = advancement.CurrentPalmNum, y = 0; y < x; y++)
                    {
                        result.ItemNumber = i.ToString() + "," + y.ToString();
                        Models.Changes palmResult = TSIFunctions.CheckChanges(result, changeslist);
                        if (palmResult != null)
                            App.Database.DeleteChange(palmResult.ID);
                    }
                }

            }



            if (UploadMeritBadge)
            {
                // Merit badge changes are keyed by badge number. Each non-empty date at position i
                // is paired with the badge at the same position in BadgeList, so the two tab lists
                // are expected to line up.
                string[] Dates = advancement.DateList.Split('\t');
                string[] Badges = advancement.BadgeList.Split('\t');
                for (int i = 0; i < Dates.Length; i++)
                {
                    if (Dates[i] != "")
                    {
                        Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "MeritBadge", ItemNumber = Badges[i].ToString() }, changeslist);
                        if (result != null)
                            App.Database.DeleteChange(result.ID);
                    }
                }
            }

          if (UploadSpecialAward)
            {
                // Each non-empty entry is split into a name and an 8-character value, both taken
                // around its last nine characters, and the final character is dropped. For
                // example, 'AwardABCDEFGH!' gives the name 'Award' and the value 'ABCDEFGH'. The
                // pair is matched on Description and OldValue rather than on ItemNumber.
                string[] AwardsUsed = advancement.SpecialAwards.Split('\t');
                List<string> awardlist =new List<string>();
                List<string> valuelist = new List<string>();
                for (int i = 0; i < AwardsUsed.Length; i++)
                {
                    if (!string.IsNullOrEmpty(AwardsUsed[i]))
                    {
                        awardlist.Add(AwardsUsed[i].Substring(0, AwardsUsed[i].Length - 9));
                        valuelist.Add(AwardsUsed[i].Substring(AwardsUsed[i].Length-9, 8));
                    }
                }

                for (int i = 0; i < awardlist.Count; i++)
                {
                    Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = "SpecialAward", Description = awardlist[i], OldValue = valuelist[i] }, changeslist);
                    if (result != null)
                        App.Database.DeleteChange(result.ID);
                }
            }

            if (UploadswimmingFlag)
            {
                // This takes every ScoutSwimming change in the list, for any scout. It deletes
                // each one whose Value and ItemNumber equal that scout's stored SwimmingDate and
                // SwimmingLevel, read from the Scout table that DownloadscoutList rebuilt earlier.
                List<Models.Changes>  SwimmingQuery= changeslist.Where(c => c.Item == "ScoutSwimming").ToList();

                for (int i = 0; i < SwimmingQuery.Count; i++)
                {
                    Models.Scout scoutpassed = App.Database.GetScout(SwimmingQuery[i].TSIRecno);
                    if (scoutpassed.SwimmingDate == SwimmingQuery[i].Value  & scoutpassed.SwimmingLevel == SwimmingQuery[i].ItemNumber)
                    {
                        App.Database.DeleteChange(SwimmingQuery[i].ID);
                    }
                }



                
            }



            if (OtherNOVA.Count > 0)
            {
                // Each distinct Nova item name is read by reflection as a property of the same
                // name declared on the Adv type, so each such name must match a declared property.
                // The value is split on tabs and scanned like the fixed fields.
                List<string> NovaItemNames = OtherNOVA.Distinct().ToList<string>();
                foreach (var item in NovaItemNames)
                {
                    string[] AwardsUsed = advancement.GetType().GetTypeInfo().GetDeclaredProperty(item).GetValue(advancement).ToString().Split('\t');

                    for (int i = 0; i < AwardsUsed.Length; i++)
                    {
                        if (AwardsUsed[i] != "")
                        {
                            Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = item, ItemNumber = i.ToString() }, changeslist);

                            if (result != null)
                                App.Database.DeleteChange(result.ID);
                        }
                    }
                }
            }
            if (OtherNOA.Count > 0)
            {
                // NOA items are handled the same way as the Nova items above.
                List<string> NOAItemNames = OtherNOA.Distinct().ToList<string>();
                foreach (var item in NOAItemNames)
                {
                    string[] AwardsUsed = advancement.GetType().GetTypeInfo().GetDeclaredProperty(item).GetValue(advancement).ToString().Split('\t');

                    for (int i = 0; i < AwardsUsed.Length; i++)
                    {
                        if (AwardsUsed[i] != "")
                        {
                            Models.Changes result = TSIFunctions.CheckChanges(new Models.Changes { TSIRecno = advancement.TSIRecno, Item = item, ItemNumber = i.ToString() }, changeslist);

                            if (result != null)
                                App.Database.DeleteChange(result.ID);
                        }
                    }
                }
            }
        }

    }
}
