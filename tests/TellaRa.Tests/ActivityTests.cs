/*
 * Drives the Activities screens of a Phone synced against a freshly started server, and checks
 * both the screen text and the records in App.Database. Every test creates its own server and
 * phone with using declarations, so both are disposed when the test ends. OpenActivity reuses the
 * activity list when it is already on screen, and Plain makes 12-hour times comparable with
 * ordinary text. The tests cover the six-month list window, adding, editing and deleting, keeping
 * dates under a day-first culture, refusing to delete synced activities, uploading attendance at
 * sync, and service hours in the progress report.
 */
using System.Globalization;
using System.Linq;
using TellaRa.Models;
using Xunit;

namespace TellaRa.Tests
{
	// Activities: list, add, edit, delete, attendance (issue 8)
	public class ActivityTests
	{
		// en-US times put a narrow no-break space before AM/PM
		static string Plain(string screen) => screen.Replace('\u202F', ' ');

		/// <summary>
		/// Returns the screen text that the tap on the Activities tile produces, as every Phone
		/// action here does.
		/// </summary>
		static string OpenActivities(StandInPhone.Phone phone) => phone.Tap("Activities.png");

		static string OpenActivity(StandInPhone.Phone phone, string title)
		{
			// A row can only be tapped from the activity list, so the list is opened first unless
			// the current screen already starts with its heading.
			if (!phone.Screen.StartsWith("== Activity Management")) OpenActivities(phone);
			return phone.TapRow(title);
		}

		[Fact]
		public void ListShowsTheLastSixMonths()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			// The seeded activity's SortString lies before the list window, so the row count stays
			// at the six synced activities and its name must not appear.
			App.Database.SaveItem(new Activity { TSIRecno = "490", Name = "Old Campout", Details = "Old Campout", SortString = "2025-01-10T08:00:00" });
			var screen = OpenActivities(phone);
			Assert.Contains("list (6 rows)", screen);
			Assert.Contains("Food Bank Drive / Maple Falls Food Bank", screen);
			Assert.DoesNotContain("Old Campout", screen);
		}

		[Fact]
		public void AddedActivityShowsInListAndDetailsAndCanBeEditedAndDeleted()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			// A synced activity loses its end time here, so the last part of the test can see what
			// an edit-and-save fills in.
			var hike = App.Database.GetActivities().Single(a => a.Title == "Winter Hike");
			hike.EndTime = "";   // an activity from the web site without an end time
			App.Database.SaveItem(hike);
			OpenActivities(phone);
			// Ten days ahead stays inside the window whatever today is.
			var day = System.DateTime.Today.AddDays(10);   // inside the list's last six months
			var edit = phone.Do("toolbar Add");
			Assert.Contains("New Activity", edit);
			// Each control is addressed by the index Find returns for its label plus one, the
			// control that follows the label; picker item 1 is the type that the details page
			// later shows as Hiking.
			phone.Do($"pick {phone.Find("picker")} 1");
			phone.Do($"type {phone.Find("Title:") + 1} Ridge Walk");
			phone.Do($"date {phone.Find("Activity Date:") + 1} {day:MM/dd/yy}");
			phone.Do($"time {phone.Find("Start Time:") + 1} 09:30");
			phone.Do($"time {phone.Find("End Time:") + 1} 14:00");
			phone.Do($"type {phone.Find("Amount:") + 1} 5");
			phone.Do($"type {phone.Find("Location:") + 1} Eagle Ridge");
			phone.Do($"type {phone.Find("Remarks:") + 1} Bring water");
			// The list row joins the long date, the start time in parentheses, the title and the
			// location.
			Assert.Contains($"{day:ddd, MMM d yyyy}   (9:30 AM) | Ridge Walk / Eagle Ridge", Plain(phone.Tap("\"Save\"")));

			var details = Plain(OpenActivity(phone, "Ridge Walk"));
			// The details page echoes every entered value, with the 24-hour times in 12-hour form:
			// 14:00 shows as 2:00 PM.
			foreach (var text in new[] { "\"Hiking\"", $"\"{day:MM/dd/yy}\"", "\"9:30 AM\"", "\"2:00 PM\"", "\"5\"", "\"Eagle Ridge\"", "\"Bring water\"" })
				Assert.Contains(text, details);

			phone.Do("toolbar Edit");
			phone.Do($"type {phone.Find("Title:") + 1} Ridge Hike");
			phone.Do($"type {phone.Find("Miles:") + 1} 0.0");
			Assert.Contains("label \"Ridge Hike\"", phone.Tap("\"Save\""));
			var edited = App.Database.GetActivities().Single(a => a.Title == "Ridge Hike");
			// The activity added on the phone carries TSIRecno -1, and the Miles value typed on
			// edit is what Amount now holds: 0 replaces the 5 entered when adding.
			Assert.Equal(("-1", "0"), (edited.TSIRecno, edited.Amount));

			// Delete asks for confirmation; Yes returns to the list, which is back to its six
			// synced rows.
			Assert.Contains("** Delete Activity?", phone.Do("toolbar Delete"));
			var list = phone.Do("answer Yes");
			Assert.Contains("list (6 rows)", list);
			Assert.DoesNotContain("Ridge Hike", list);

			// saved again without an end time set: the end of the day
			OpenActivity(phone, "Winter Hike");
			phone.Do("toolbar Edit");
			phone.Tap("\"Save\"");
			// Plain is needed here as well, because the stored end time uses the same narrow space
			// as the screen.
			Assert.Equal("11:59 PM", Plain(App.Database.GetActivities().Single(a => a.Title == "Winter Hike").EndTime));
		}

		[Fact]
		public void ActivityAddedAndEditedOnADayFirstPhoneKeepsItsDate()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			OpenActivities(phone);
			// Both the current and the default thread culture switch to day-first en-GB after the
			// list is open, while the date is still typed month-first, so a parse that followed
			// the culture would swap day and month.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-GB");
			var day = System.DateTime.Today.AddDays(10);
			phone.Do("toolbar Add");
			phone.Do($"type {phone.Find("Title:") + 1} Ridge Walk");
			phone.Do($"date {phone.Find("Activity Date:") + 1} {day:MM/dd/yy}");
			phone.Tap("\"Save\"");
			OpenActivity(phone, "Ridge Walk");
			phone.Do("toolbar Edit");
			phone.Tap("\"Save\"");
			// SortString must begin with the ISO form of the intended day after both saves; a swap
			// would read 04/03 as the 4th of the 3rd month and move or reject the date.
			Assert.StartsWith($"{day:yyyy-MM-dd}T", App.Database.GetActivities().Single(a => a.Title == "Ridge Walk").SortString);
		}

		[Fact]
		public void ActivityFromTheWebSiteCannotBeDeleted()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			OpenActivity(phone, "Troop Meeting");
			// The count of six proves the refused delete removed nothing.
			Assert.Contains("** Can not delete:", phone.Do("toolbar Delete"));
			Assert.Equal(6, App.Database.GetActivities().Count());
		}

		[Fact]
		public void AttendanceIsSavedAndUploadedAtTheNextSync()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			OpenActivity(phone, "Court of Honor");
			phone.Tap("Attendance");
			// Tapping rows 0 and 6 marks one scout and one adult with X; each tap also sets the
			// activity's Updated to yes.
			phone.Do($"row {phone.Find("list (")} 0");
			var screen = phone.Do($"row {phone.Find("list (")} 6");
			Assert.Contains("row 0: X | Liam Carter", screen);
			Assert.Contains("row 6: X | Daniel Carter", screen);
			Assert.Equal("yes", App.Database.GetActivities().Single(a => a.Title == "Court of Honor").Updated);

			phone.Do("toolbar Home");
			// the upload cannot reach the server: the sync stops, the attendance stays to be uploaded
			Assert.Contains("** Upload Error", phone.Sync(PhoneSteps.Unreachable("/UploadActivities/"), null));
			Assert.Equal("yes", App.Database.GetActivities().Single(a => a.Title == "Court of Honor").Updated);
			phone.Do("toolbar Sync");
			Assert.Contains("Sync Complete", phone.Tap("SyncBoard.png"));
			var uploaded = server.Snapshot()["Activities"].Single(a => (string)a["TSIRecno"] == "505");
			// ScoutMarkers holds one tab-separated field per scout: the first marked X and the
			// other five empty.
			Assert.Equal("X\t\t\t\t\t", (string)uploaded["ScoutMarkers"]);
			Assert.StartsWith("X", (string)uploaded["AdultMarkers"]);
		}

		[Fact]
		public void ServiceHoursMarkedCountInTheProgressReport()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			// Opens the first scout's progress report from Home unless Home is already shown, so
			// it works wherever the previous step left the phone.
			string Progress()
			{
				if (!phone.Screen.StartsWith("== LanroLix Mobile")) phone.Do("toolbar Home");
				phone.Tap("ScoutManagement300w.png");
				phone.Do($"row {phone.Find("list (")} 0");   // Ethan Brooks, First Class: 5 of 6 hours
				phone.Do("answer Advancement");
				return phone.Tap("Progress.png");
			}
			void MarkEthanAtFoodBank()
			{
				phone.Do("toolbar Home");
				OpenActivity(phone, "Food Bank Drive");
				phone.Tap("Attendance");
				phone.Do($"row {phone.Find("list (")} 2");
			}

			// He has 5 of 6 hours, 2 of them from this activity: 1 left; the first tap drops his 2
			// hours, giving 3 left; the second marks him attended, so the activity's 3 hours make
			// 6 and nothing is left.
			Assert.Contains("Service Project (6 hours) (1 more hours)", Progress());
			MarkEthanAtFoodBank();   // his 2 hours taken off
			Assert.Contains("Service Project (6 hours) (3 more hours)", Progress());
			MarkEthanAtFoodBank();   // attended: the activity's 3 hours
			Assert.DoesNotContain("more hours", Progress());
		}
	}
}
