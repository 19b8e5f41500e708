using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Flurl.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandInPhone;
using SyncService;
using TellaRa.Models;
using Xunit;

namespace TellaRa.Tests
{
	// The sync page and View Changes against the sync replacement (issue 4)
	public class SyncTests
	{
		const string Date = "11/20/26";

		[Fact]
		public void SyncFillsTablesUploadsChangesAndClearsWhatTheDownloadShows()
		{
			// No using here: Restart below replaces the server, and finally disposes whichever is
			// current.
			var server = TestSupport.StartServer();
			try
			{
				using var phone = TestSupport.OldSitePhone();
				// It returns to the main page so the next step starts there.
				string ViewChanges() { var screen = phone.ViewChanges(); phone.Do("toolbar Home"); return screen; }
				var troop = server.Snapshot();
				Assert.Equal(troop["scoutList"].Count(), App.Database.GetScouts().Count());
				Assert.Equal(troop["adultList"].Count(), App.Database.GetAdults().Count());
				Assert.Equal(troop["Activities"].Count(), App.Database.GetActivities().Count());
				// The old site does not apply changes itself; it keeps them for approval, as
				// checked below.
				Assert.False(App.Database.GetPermissions().Single().AutoProcess);
				Assert.Matches(@"Last synced on: \d", phone.Screen);

				// an edited activity, and a rank requirement date entered on the phone
				var activity = App.Database.GetActivities().First();
				activity.Remarks = "Meet at the church lot";
				// Updated marks the activity to be uploaded; it does not make a row in the changes
				// table.
				activity.Updated = "yes";
				App.Database.SaveItem(activity);
				var lifePage = phone.EnterLifeDate();
				Assert.Contains($"5 Position of Responsibility (6 months) | {Date} (green)", lifePage);
				Assert.Single(App.Database.GetChanges());
				Assert.Contains($"LifeNew - 5 Position of Responsibility (6 months) | {Date} (green)", ViewChanges());

				// uploaded; the old site keeps it for approval, so the download does not show it: red
				Assert.Contains("Sync Complete", phone.Sync());
				var kept = Assert.Single(server.PendingChanges());
				Assert.Equal(("102", "LifeNew", "3", Date), ((string)kept["TSIRecno"], (string)kept["Item"], (string)kept["ItemNumber"], (string)kept["Value"]));
				Assert.Equal("Meet at the church lot", (string)server.Snapshot()["Activities"].Single(a => (string)a["TSIRecno"] == activity.TSIRecno)["Remarks"]);
				// The change stays after upload, marked Uploaded, until a download shows its date.
				Assert.True(App.Database.GetChanges().Single().Uploaded);
				Assert.Equal(troop["scoutList"].Count(), App.Database.GetScouts().Count());
				// Red marks a change that was uploaded but is not yet in the download.
				Assert.Contains($"LifeNew - 5 Position of Responsibility (6 months) | {Date} (red)", ViewChanges());

				// a wrong password: the server's message, nothing changed
				Assert.Contains("Settings Saved", phone.SaveSettings("2002", "oldtimer", "knots", "\"LanroLix Web Settings\""));
				phone.Do("answer OK");
				phone.Do("toolbar Home");
				// The tables are serialized before and after the sync to prove it changed nothing.
				var before = JsonConvert.SerializeObject((App.Database.GetPermissions(), App.Database.GetChanges(), App.Database.GetScouts(), App.Database.GetSettings()));
				Assert.Contains("Invalid user ID or password", phone.Sync());
				Assert.Equal(before, JsonConvert.SerializeObject((App.Database.GetPermissions(), App.Database.GetChanges(), App.Database.GetScouts(), App.Database.GetSettings())));
				phone.SaveSettings("2002", "oldtimer", "knots & hitches", "\"LanroLix Web Settings\"");
				phone.Do("answer OK");
				phone.Do("toolbar Home");

				// the service answers the merit badge download with an HTTP error (404): the alert names the service, not the address called
				var failed = phone.Sync(c => { if (c.Request.RequestUri.AbsolutePath.Contains("/GetMeritBadges/")) c.Request.Method = HttpMethod.Post; }, null);
				Assert.Contains("** Download error: Call failed with status code 404 (Not Found): POST LanroLix Web Service", failed);
				phone.Do("answer OK");   // the sync goes on: Sync Complete

				// the web site answers one download with a message (the UserID changed there meanwhile): shown, the sync stops, nothing lost
				foreach (var call in new[] { "/scoutList/", "/GetActivityData/" })
				{
					Assert.Contains("Invalid user ID or password", phone.Sync(null, c =>
					{
						if (c.Request.RequestUri.AbsolutePath.Contains(call))
							c.Response.Content = new StringContent(new HttpClient().GetStringAsync(c.Request.RequestUri.ToString().Replace("/oldtimer/", "/newtimer/")).Result);
					}));
					Assert.DoesNotContain("Sync Complete", phone.Screen);
					Assert.Equal(troop["scoutList"].Count(), App.Database.GetScouts().Count());
					Assert.Equal(troop["Activities"].Count(), App.Database.GetActivities().Count());
				}

				// approved on the web site: the next download shows the date and the change is gone
				server = PhoneSteps.Restart(server, data => SetSlot(data, "102", "LifeNew", 3, Date));
				Assert.Contains("Sync Complete", phone.Sync());
				Assert.Empty(App.Database.GetChanges());
				// Slot 3 of the tab-separated field matches ItemNumber 3 of the change.
				Assert.Equal(Date, App.Database.GetAdv("102").LifeNew.Split('\t')[3]);
				Assert.Empty(PhoneSteps.Rows(ViewChanges()));
			}
			finally { server.Dispose(); }
		}

		[Fact]
		public void ViewChangesListsByScoutClearsOneAndAll()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			TSIFunctions.SaveChange(new Changes { TSIRecno = "102", ScoutName = "Noah Bennett", Item = "LifeNew", ItemNumber = "3", Description = "5 Position of Responsibility (6 months)", Value = Date });
			TSIFunctions.SaveChange(new Changes { TSIRecno = "102", ScoutName = "Noah Bennett", Item = "NOA0", ItemNumber = "3", Description = "Hiking - 3", Value = Date, Uploaded = true });
			TSIFunctions.SaveChange(new Changes { TSIRecno = "101", ScoutName = "Liam Carter", Item = "MeritBadge", ItemNumber = "152", Description = "Sustainability*", Value = Date });

			var rows = PhoneSteps.Rows(phone.ViewChanges());
			// Changes are grouped under a heading row per scout, in name order; the uploaded one
			// shows red.
			Assert.Equal(new[] { "Liam Carter | ", $"MeritBadge - Sustainability* | {Date} (green)",
				"Noah Bennett | ", $"LifeNew - 5 Position of Responsibility (6 months) | {Date} (green)", $"NOA0 - Hiking - 3 | {Date} (red)" }, rows);

			Assert.Contains("Please select a change to clear", phone.Tap("Clear Selected"));
			phone.Do("answer OK");
			phone.TapRow("Noah Bennett");   // a scout's heading is no change
			phone.Tap("Clear Selected");
			// Nothing was cleared: all 3 changes are still there.
			Assert.Equal(3, App.Database.GetChanges().Count());
			phone.TapRow("LifeNew");
			Assert.DoesNotContain("LifeNew", phone.Tap("Clear Selected"));
			Assert.Equal(new[] { "MeritBadge", "NOA0" }, App.Database.GetChanges().Select(c => c.Item).OrderBy(i => i));

			Assert.Contains("Clear all Changes?", phone.Tap("Clear All Changes"));
			Assert.Contains("list (0 rows)", phone.Do("answer Yes"));
			Assert.Empty(App.Database.GetChanges());
		}

		// One pending change of each kind the sync reconciles (RemoveFromChangesTable).
		static Changes[] EachKind() => new[]
		{
			new Changes { TSIRecno = "103", ScoutName = "Ethan Brooks", Item = "StarNew", ItemNumber = "2", Description = "4 Service Project (6 hours)", Value = Date },
			new Changes { TSIRecno = "101", ScoutName = "Liam Carter", Item = "PalmNew", ItemNumber = "1,0", Description = "2 Scout spirit", Value = Date },
			new Changes { TSIRecno = "103", ScoutName = "Ethan Brooks", Item = "MeritBadge", ItemNumber = "8", Description = "First Aid*", Value = Date },
			new Changes { TSIRecno = "102", ScoutName = "Noah Bennett", Item = "SpecialAward", ItemNumber = " ", Description = "50-Miler Award", Value = Date },
			new Changes { TSIRecno = "104", ScoutName = "Mason Reyes", Item = "ScoutSwimming", ItemNumber = "2", Description = "Swimmer", Value = Date },
			new Changes { TSIRecno = "103", ScoutName = "Ethan Brooks", Item = "Nova2", ItemNumber = "3", Description = "Nova - 3", Value = Date },
			new Changes { TSIRecno = "102", ScoutName = "Noah Bennett", Item = "NOA0", ItemNumber = "3", Description = "NOA - 3", Value = Date },
			new Changes { TSIRecno = "104", ScoutName = "Mason Reyes", Item = "PartialNEW", ItemNumber = "52", Description = "Fishing", Value = "", Info = "2025\t1a,1b,1c,1d,2,3,4,5,6a,6b,7,8,9,10" },
			new Changes { TSIRecno = "102", ScoutName = "Noah Bennett", Item = "Partial", ItemNumber = "3,4,2022", Description = "Citizenship In Nation - Req't 3c", Value = "True" },
		};

		[Fact]
		public void ChangesOfEachKindAreClearedWhenTheDownloadShowsThem()
		{
			using var server = TestSupport.StartServer();   // LanroLix Web 2.0: changes applied at once
			using var phone = TestSupport.SyncedPhone();
			foreach (var change in EachKind())
				TSIFunctions.SaveChange(change);

			// the upload cannot reach the server: the sync stops there and says so, the changes stay to be uploaded
			Assert.Contains("** Upload Error", phone.Sync(PhoneSteps.Unreachable("/UploadFile/"), null));
			Assert.DoesNotContain("Sync Complete", phone.Screen);
			Assert.All(App.Database.GetChanges(), c => Assert.False(c.Uploaded));

			Assert.Contains("Sync Complete", phone.Sync());

			Assert.Empty(App.Database.GetChanges());
			Adv liam = App.Database.GetAdv("101"), noah = App.Database.GetAdv("102"), ethan = App.Database.GetAdv("103");
			Assert.Equal(Date, ethan.StarNew.Split('\t')[2]);
			Assert.Equal(Date, liam.CurrentPalmNew.Split('\t')[1]);
			// DateList runs parallel to BadgeList: the date sits at the index of badge 8.
			Assert.Equal(Date, ethan.DateList.Split('\t')[Array.IndexOf(ethan.BadgeList.Split('\t'), "8")]);
			// The award name is followed directly by its date.
			Assert.Contains("50-Miler Award" + Date, noah.SpecialAwards);
			Assert.Equal(("2", Date), (App.Database.GetScout("104").SwimmingLevel, App.Database.GetScout("104").SwimmingDate));
			Assert.Equal(Date, ethan.Nova2.Split('\t')[3]);
			Assert.Equal(Date, noah.NOA0.Split('\t')[3]);
			Assert.Contains(App.Database.GetPartials("104"), p => p.BadgeNumber == "52");
			// From Partial 3,4,2022: badge 3, and flag 4 is set.
			Assert.Equal('1', App.Database.GetPartials("102").Single(p => p.BadgeNumber == "3").ReqtsComplete[4]);
		}

		[Fact]
		public void ChangesTheDownloadDoesNotShowStayAsUploaded()
		{
			using var server = TestSupport.StartServer();   // old site: changes kept for approval
			using var phone = TestSupport.OldSitePhone();
			foreach (var change in EachKind())
				TSIFunctions.SaveChange(change);

			Assert.Contains("Sync Complete", phone.Sync());

			// The old site keeps all nine, one pending change each.
			Assert.Equal(EachKind().Length, server.PendingChanges().Length);
			var left = App.Database.GetChanges().ToList();
			// Nothing is cleared; every kind is still there and marked uploaded.
			Assert.Equal(EachKind().Select(c => c.Item).OrderBy(i => i), left.Select(c => c.Item).OrderBy(i => i));
			Assert.All(left, c => Assert.True(c.Uploaded));
		}

		/// <summary>
		/// Replaces one tab-separated slot of a scout's field; the slot must already exist or the
		/// index throws.
		/// </summary>
		static void SetSlot(JObject troop, string recno, string field, int slot, string value)
		{
			var adv = troop["AdvList"].Single(a => (string)a["TSIRecno"] == recno);
			var slots = ((string)adv[field]).Split('\t');
			slots[slot] = value;
			adv[field] = string.Join("\t", slots);
		}
	}

	// Steps on the phone shared by the sync and logic tests
	static class PhoneSteps
	{
		/// <summary>From the main page: Sync; the screen with the alert the sync ended with; back on the main page.</summary>
		public static string Sync(this Phone phone)
		{
			phone.Do("toolbar Sync");
			var screen = phone.Tap("SyncBoard.png");
			// The returned screen holds the alert the sync ended with; OK closes that alert.
			phone.Do("answer OK");
			phone.Do("toolbar Home");
			return screen;
		}

		/// <summary>As Sync, with Flurl's events on each of the app's calls set as given while it runs (a network fault, another answer).</summary>
		public static string Sync(this Phone phone, Action<HttpCall> beforeCall, Action<HttpCall> afterCall)
		{
			(FlurlHttp.GlobalSettings.BeforeCall, FlurlHttp.GlobalSettings.AfterCall) = (beforeCall, afterCall);
			// The handlers are global to Flurl, so they are reset even if the sync throws, leaving
			// them unset for later tests.
			try { return phone.Sync(); }
			finally { FlurlHttp.GlobalSettings.BeforeCall = FlurlHttp.GlobalSettings.AfterCall = null; }
		}

		/// <summary>For Sync's beforeCall: each call whose path holds the text fails as when the network is down.</summary>
		public static Action<HttpCall> Unreachable(string call) => c =>
		{
			if (c.Request.RequestUri.AbsolutePath.Contains(call))
				throw new HttpRequestException("Network is unreachable");
		};

		/// <summary>From the main page: Sync > View Changes (staying there).</summary>
		public static string ViewChanges(this Phone phone)
		{
			phone.Do("toolbar Sync");
			return phone.Tap("ChangesBoard.png");
		}

		/// <summary>From the main page: Noah Bennett's Life requirement "5 Position of Responsibility" dated; the Life page after.</summary>
		public static string EnterLifeDate(this Phone phone)
		{
			phone.Tap("ScoutManagement300w.png");
			phone.TapRow("Noah Bennett");
			phone.Do("answer Advancement");
			phone.Tap("RankAdv.png");
			phone.Tap("LifeBoard.png");
			phone.TapRow("5 Position of Responsibility");
			phone.Do($"date {phone.Find("date ")} 11/20/26");
			var screen = phone.Tap("button \"OK\"");
			phone.Do("toolbar Home");
			return screen;
		}

		/// <summary>The rows of the lists on the screen, as the phone shows them.</summary>
		public static string[] Rows(string screen) => screen.Split('\n').Where(l => l.StartsWith("    row "))
			.Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();


		/// <summary>The sync replacement started again from a copy of its troop as edited (e.g. a change approved on the web site).</summary>
		public static SyncServer Restart(SyncServer server, Action<JObject> edit)
		{
			var troop = server.Snapshot();
			edit(troop);
			// A new name each time, so two restarts never share a file.
			var file = Path.Combine(Path.GetTempPath(), "tellara-troop-" + Guid.NewGuid().ToString("N") + ".json");
			File.WriteAllText(file, troop.ToString());
			server.Dispose();
			var restarted = SyncServer.Start(0, file);
			File.Delete(file);
			// The app reads the service address from this variable, so it is pointed at the
			// restarted server.
			Environment.SetEnvironmentVariable("TELLARA_SYNC_URL", restarted.BaseUrl);
			return restarted;
		}
	}
}
