/*
 * Exercises the Scouts list, each advancement page and the medical page for a synced troop,
 * checking the screen text and the pending changes that the pages write. Open goes from the Scouts
 * tile through a scout's row and the Advancement answer to an optional tile; DateRow taps a row,
 * sets the date and confirms; Change reads the single pending change for a record and item. Values
 * saved on the phone show the Green marker after them. Two tests call AdvFunctions through
 * reflection to check the service hours and leadership months that the progress report uses.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using StandInPhone;
using TellaRa.Models;
using Xunit;

namespace TellaRa.Tests
{
	// Scouts and their advancement (issue 3): Scouts list, each advancement page, medical information
	public class ScoutTests
	{
		/// <summary>
		/// Marker printed after a value that was changed on the phone.
		/// </summary>
		const string Green = "(green)";

		/// <summary>Scouts > scout > Advancement > tile.</summary>
		static string Open(Phone phone, string scout, string tile = null)
		{
			phone.Tap("ScoutManagement300w.png");
			phone.TapRow(scout);
			var screen = phone.Do("answer Advancement");
			// With no tile given, the advancement menu screen is returned.
			return tile == null ? screen : phone.Tap(tile);
		}

		/// <summary>Taps the row, sets the date on the date picker and confirms.</summary>
		static string DateRow(Phone phone, string row, string date)
		{
			phone.TapRow(row);
			// The date control is taken to be control 2 on the pages that use this helper.
			phone.Do($"date 2 {date}");
			return phone.Tap("\"OK\"");
		}

		static Changes Change(string recno, string item) =>
			App.Database.GetChanges().Single(c => c.TSIRecno == recno && c.Item == item);

		[Fact]
		public void ScoutsListsTheTroopByNameAndOffersAdvancementOrMedical()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			var screen = phone.Tap("ScoutManagement300w.png");
			Assert.Contains("list (6 rows)", screen);
			Assert.Contains("row 0: Ethan Brooks | 1st Class - Fox Patrol", screen);
			Assert.Contains("row 5: Owen Patel | Tenderfoot - Wolf Patrol", screen);
			// Tapping a scout row offers Advancement, Medical Information or Cancel; Cancel goes
			// back to the list.
			Assert.Contains("[Advancement] [Medical Information] [Cancel]", phone.Do("row 2 1"));
			Assert.StartsWith("== Scout Management ==", phone.Do("answer Cancel"));
			phone.Do("row 2 1");
			Assert.Contains("label \"Liam Carter\"", phone.Do("answer Advancement"));
		}

		[Fact]
		public void RankRequirementDateIsSavedAsPendingChangeAndCanBeCleared()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			Open(phone, "Lucas Kim", "RankAdv.png");
			phone.Tap("TenderfootBoard.png");

			// dated by the web site: no date picker
			Assert.StartsWith("== Tenderfoot ==", phone.TapRow("1a Camping gear"));

			// the date picker left with the back button saves nothing
			phone.TapRow("2b Food safety");
			// Leaving with back keeps the placeholder date and writes no change.
			Assert.Contains("2b Food safety | __/__/__", phone.Do("back"));
			Assert.Empty(App.Database.GetChanges());

			Assert.Contains("2b Food safety | 12/01/26 " + Green, DateRow(phone, "2b Food safety", "12/01/26"));
			var change = Change("106", "TenderfootNew");
			// The change keeps the row's text as its Description.
			Assert.Equal(("12/01/26", "2b Food safety"), (change.Value, change.Description));

			phone.TapRow("2b Food safety");
			// Clear Date stores the placeholder as the pending value, still green, rather than
			// removing the change.
			Assert.Contains("2b Food safety | __/__/__ " + Green, phone.Tap("Clear Date"));
			Assert.Equal("__/__/__", Change("106", "TenderfootNew").Value);
		}

		[Fact]
		public void MeritBadgeDateIsRecordedUnderTheBadgeNumber()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			Open(phone, "Ethan Brooks", "MeritBadges.png");
			Assert.Contains("Environmental Science* | 07/24/26", phone.Screen);
			Assert.Contains("Camping* | 11/20/26 " + Green, DateRow(phone, "Camping*", "11/20/26"));
			// ItemNumber is the badge's number, 1 for this badge.
			Assert.Equal("1", Change("103", "MeritBadge").ItemNumber);

			// a pending date on a badge the web site lists in slot 0 is re-dated under its number (7), not the slot
			App.Database.SaveItem(new Changes { TSIRecno = "103", Item = "MeritBadge", ItemNumber = "7", Description = "Environmental Science*", Value = "07/25/26" });
			phone.Do("back");
			phone.Tap("MeritBadges.png");
			// Re-dating updates that change under 7 instead of adding one for slot 0, leaving
			// exactly two badge changes.
			Assert.Contains("Environmental Science* | 08/01/26 " + Green, DateRow(phone, "Environmental Science*", "08/01/26"));
			Assert.Equal(new[] { "1", "7" }, App.Database.GetChanges().Where(c => c.Item == "MeritBadge").Select(c => c.ItemNumber).OrderBy(n => n));
		}

		[Fact]
		public void PartialMeritBadgeIsAddedAndARequirementTicked()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			var screen = Open(phone, "Ethan Brooks", "PartialMBs.png");
			Assert.Contains("row 0: Camping* (2024) | Complete: 1a, 1b, 1c, 2, 3a, 3b, 4a", screen);

			phone.Do("toolbar Add");
			// The picker's index for the badge is read from the screen text.
			var index = Regex.Match(phone.Screen, @"(\d+) Animal Science").Groups[1].Value;
			phone.Do($"pick {phone.Find("picker \"Badges\"")} {index}");
			screen = phone.Tap("\"Add\"");
			Assert.Contains("row 0: Animal Science (2025) | Complete: ", screen);
			// Adding the badge records a PartialNEW change holding the badge number.
			Assert.Equal("18", Change("103", "PartialNEW").ItemNumber);

			Assert.Contains("Animal Science (2025) 0%", phone.TapRow("Animal Science"));
			// The trailing space keeps requirements such as 10 from matching 1.
			Assert.Contains("[checked.png] " + Green, phone.Tap("button \"1 "));
			// The tick is stored as badge number, requirement position and year, with Value True.
			Assert.Equal(("18,0,2025", "True"), (Change("103", "Partial").ItemNumber, Change("103", "Partial").Value));
			Assert.Contains("row 0: Animal Science (2025) | Complete: 1 ", phone.Do("back"));
		}

		[Fact]
		public void PartialMeritBadgeDetailsShowTheSyncedRequirements()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.OldSitePhone();   // the old site's sync stores merit badge details

			Open(phone, "Ethan Brooks", "PartialMBs.png");
			phone.TapRow("Camping*");
			var screen = phone.Tap("button \"Camping* (2024)");
			Assert.StartsWith("== MB Reqt's ==", screen);
			Assert.Contains("label \"Camping* (2024)\"", screen);
			Assert.Contains("web: Camping MB (2024) Requirements", screen);

			// a badge listed without a year has no requirements to show
			App.Database.SaveItem(new PartialMB { TSIRecno = "103", BadgeNumber = "28", BadgeName = "Beekeeping#", Year = "", ReqtList = "1,2",
				ReqtsComplete = new string('0', 100), StartDate = "", LastProgress = "", Remarks = "", Update = "" });
			phone.Do("toolbar Home");
			Open(phone, "Ethan Brooks", "PartialMBs.png");
			phone.TapRow("Beekeeping#");
			// With an empty Year, nothing follows Year: in the lookup message.
			Assert.Contains("web: Unable to find requirements list for Beekeeping# Number: 28 Year:", phone.Tap("button \"Beekeeping# ("));
		}

		[Fact]
		public void SpecialAwardIsAddedWithADate()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			Assert.Contains("list (0 rows)", Open(phone, "Ethan Brooks", "SpecialAwards.png"));
			phone.Do("toolbar Add");
			phone.Do($"pick {phone.Find("picker")} 3");
			phone.Do($"date {phone.Find("date ")} 11/28/26");
			Assert.Contains("row 0: Mile Swim BSA | 11/28/26 " + Green, phone.Tap("\"OK\""));
			Assert.Equal("11/28/26", Change("103", "SpecialAward").Value);
		}

		[Fact]
		public void NoaAndNovaRequirementsAreDated()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			Open(phone, "Ethan Brooks", "NOABoard.png");
			phone.TapRow("Camping");
			Assert.Contains("Earn First Class rank | 12/02/26 " + Green, DateRow(phone, "Earn First Class rank", "12/02/26"));
			// Back on the list, the program row has no date but turns green because one of its
			// requirements is pending.
			Assert.Contains("row 0: Camping | __/__/__ " + Green, phone.Do("back"));
			Assert.Equal("12/02/26", Change("103", "NOA0").Value);

			phone.Do("back");
			phone.Tap("NovaBoard.png");
			phone.TapRow("Whoosh!");
			Assert.Contains("3 Related merit badge | 12/05/26 " + Green, DateRow(phone, "3 Related merit badge", "12/05/26"));
			Assert.Equal("12/05/26", Change("103", "Nova2").Value);
		}

		[Fact]
		public void ProgressReportListsTheRemainingRequirements()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			var screen = Open(phone, "Ethan Brooks", "Progress.png");
			Assert.Contains("Next Rank: Star", screen);
			// Only the text between the Remaining and Complete headings is checked.
			var remaining = screen.Substring(screen.IndexOf("Requirements Remaining"), screen.IndexOf("Requirements Complete") - screen.IndexOf("Requirements Remaining"));
			Assert.Contains("4 Service Project (6 hours) (1 more hours)", remaining);
			Assert.Contains("5 Position of Responsibility (4 months) (", remaining);
			Assert.Contains("7 Board of review", remaining);
			Assert.DoesNotContain("Scout spirit", remaining);
		}

		[Fact]
		public void RankDetailsShowTheRankRequirements()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			Open(phone, "Ethan Brooks", "RankAdv.png");
			phone.Tap("StarBoard.png");
			Assert.Contains("web: Star ", phone.Tap("see full requirement text"));
			Assert.Contains("Earn six merit badges, four of them from the Eagle-required list", phone.Screen);
			// The rank requirement pages are embedded resources of the App assembly; one per rank
			// must be there.
			var names = typeof(App).Assembly.GetManifestResourceNames();
			foreach (var rank in new[] { "scout", "tenderfoot", "secondclass", "firstclass", "star", "life", "eagle", "palm" })
				Assert.Contains($"TellaRa.RankRequirements.rank_{rank}.html", names);
		}

		[Fact]
		public void MedicalInformationCallsOrTextsAndIsGatedByPermission()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			phone.Tap("ScoutManagement300w.png");
			phone.Do("row 2 0");
			var screen = phone.Do("answer Medical Information");
			Assert.StartsWith("== Scout Medical ==", screen);
			Assert.Contains("Doctor: Dr. Ben Ortiz", screen);
			phone.Tap("Phone: 555-0131");
			phone.Do("answer Call");
			phone.Tap("Phone: 555-0172");
			phone.Do("answer Text");
			Assert.Contains("dial 555-0131", phone.Printed);
			Assert.Contains("text to 555-0172: ", phone.Printed);

			var permissions = App.Database.GetPermissions().Single();
			// Setting ScoutMedical to false in the stored permissions refuses the page the next
			// time it is opened.
			permissions.ScoutMedical = false;
			App.Database.SaveItem(permissions);
			phone.Do("back");
			phone.Do("row 2 0");
			Assert.Contains("does not have access to Scout Medical data", phone.Do("answer Medical Information"));
		}

		// AdvFunctions (internal) is what the progress report counts with
		static object Adv(string method, params object[] args) =>
			typeof(App).Assembly.GetType("TellaRa.AdvFunctions").GetMethod(method).Invoke(null, args);

		[Fact]
		public void ServiceHoursCountHoursMarkedOrTheActivityAmount()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			// 103: "2" hours at the food bank, "X" (attended: the 3 hours) at the trail cleanup
			Assert.Equal(5.0, Adv("GetServProjTotal", "103", "", false));
			Assert.Equal(3.0, Adv("GetServProjTotal", "103", App.Database.GetActivities().Single(a => a.Title == "Trail Cleanup").StartDate, false));
			Assert.Equal(3.0, Adv("GetServProjTotal", "103", "", true));
			// 105: "*" at the food bank counts nothing
			Assert.Equal(3.0, Adv("GetServProjTotal", "105", "", false));
		}

		[Fact]
		public void LeadershipMonthsAddUpAcrossPositions()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			// 102, Star since 05/16/26: Scribe to 05/31/26, then Patrol Leader from 06/01/26; Life needs 6 months
			var pageData = new AdvPageData { pageAdv = App.Database.GetAdv("102"), pageScout = App.Database.GetScout("102") };
			var args = new object[] { pageData, "", "10/01/26" };
			// CheckLpReqt returns 47 for the earlier as-of date and 0 for the later one; the later
			// call also writes a date into args[1] through its parameter, which is why the array
			// is kept in a variable.
			Assert.Equal(47, Adv("CheckLpReqt", args));
			args = new object[] { pageData, "", "12/10/26" };
			Assert.Equal(0, Adv("CheckLpReqt", args));
			Assert.Equal(new DateTime(2026, 11, 17), Convert.ToDateTime(args[1]));
		}
	}
}
