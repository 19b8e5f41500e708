/*
 * Walks through the adult pages and the Misc page's swimming, report and group message screens,
 * and checks what the Phone prints for calls, texts and e-mails. Each test starts a server and a
 * synced phone. SetPermissions rewrites the stored permissions record in place, so a test can see
 * the pages as a restricted user without syncing again. Pick reads an item's index from a picker's
 * line of screen text and picks that index, so the tests don't rely on the order of items.
 */
using System.Linq;
using System.Text.RegularExpressions;
using StandInPhone;
using TellaRa.Models;
using Xunit;

namespace TellaRa.Tests
{
	// Adults, the Misc page's swimming and reports, group texts and e-mails (issue: adults, reports, swimming, group messages, phone service)
	public class AdultMiscTests
	{
		[Fact]
		public void AdultPersonalAndMedicalPagesShowTheAdultsData()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			// The leader tile opens the adult list; all four adults must be listed.
			var screen = phone.Tap("leader300w.png");
			foreach (var name in new[] { "Daniel Carter", "Maria Reyes", "Robert Kim", "Sarah Bennett" })
				Assert.Contains(name, screen);

			phone.TapRow("Daniel Carter");
			screen = phone.Tap("PersonalAdultBoard.png");
			Assert.StartsWith("== Adult Personal ==", screen);
			foreach (var text in new[] { "BSA ID: 40012201", "Spouse: Emily Carter", "12 Cedar Lane", "Maple Falls, WA 98244",
				"Home: 555-0110", "Cell: 555-0111", "dan.carter@mail.example", "Position: Scoutmaster" })
				Assert.Contains(text, screen);
			// Tapping a phone number offers Call or Text; Call adds a dial line to Printed.
			Assert.Contains("** [Call] [Text]", phone.Tap("Cell: 555-0111"));
			phone.Do("answer Call");
			Assert.Contains("dial 555-0111", phone.Printed);
			"555-0110".StartActivityForResult(new Android.Content.Intent(Android.Content.Intent.ActionDial, Android.Net.Uri.Parse("tel:555-0110")));
			// A dial intent started through the string's StartActivityForResult extension lands in
			// Printed the same way.
			Assert.Contains("dial 555-0110", phone.Printed);

			phone.Do("back");
			screen = phone.Tap("MedicalInfo.png");
			Assert.StartsWith("== Adult Medical ==", screen);
			foreach (var text in new[] { "Emergency Contact 1: Emily Carter", "Doctor: Dr. Ben Ortiz", "Insurance Co: Evergreen Health Plan",
				"Policy Number: EHP-0172", "Policy Group: G-4410", "Tetanus: 03/03/23", "Form A: 04/15/26" })
				Assert.Contains(text, screen);
			phone.Tap("Phone: 555-0172");
			phone.Do("answer Text");
			// No message body is typed, so the printed text line ends right after the colon and
			// space.
			Assert.Contains("text to 555-0172: ", phone.Printed);
		}

		[Fact]
		public void AdultPermissionsLimitOrForbidThePages()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			// AdultPersonal set to NONE hides fields such as the ID and the position but keeps the
			// contact numbers; AdultMedical set to false refuses the medical page entirely.
			SetPermissions(p => { p.AdultPersonal = "NONE"; p.AdultMedical = false; });
			phone.Tap("leader300w.png");
			phone.TapRow("Daniel Carter");

			var screen = phone.Tap("PersonalAdultBoard.png");
			Assert.Contains("Cell: 555-0111", screen);
			Assert.DoesNotContain("BSA ID", screen);
			Assert.DoesNotContain("Position", screen);
			phone.Do("back");
			// A refused page raises an alert that must be answered with OK before the next tap.
			Assert.Contains("** Password Protected: Your LanroLix Web 'UserID' does not have access to Adult Medical data.", phone.Tap("MedicalInfo.png"));
			phone.Do("answer OK");

			// With AdultContactInfo off, the personal page itself is refused.
			SetPermissions(p => p.AdultContactInfo = false);
			Assert.Contains("** Password Protected: Your LanroLix Web 'UserID' does not have access to Adult Personal data.", phone.Tap("PersonalAdultBoard.png"));
		}

		[Fact]
		public void SwimmingListsFiltersAndSavesALevelAsAPendingChange()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			phone.Tap("MiscSign.png");
			var screen = phone.Tap("SwimmingBoard.png");
			// Each row shows the name, the level and its date, or __/__/__ when none is set.
			Assert.Contains("Owen Patel | Swimmer  --  07/10/26", screen);
			Assert.Contains("Lucas Kim | Learner  --  __/__/__", screen);
			// Filtering by level narrows the list to the one Beginner.
			screen = Pick(phone, "Swimming Level", "Beginner");
			Assert.Contains("list (1 rows)", screen);
			Assert.Contains("Mason Reyes | Beginner  --  06/14/26", screen);

			// The filter goes back to All Levels so the wanted row is on screen; the same picker
			// then sets that scout's level on the edit view.
			Pick(phone, "Swimming Level", "All Levels");
			phone.TapRow("Owen Patel");
			Pick(phone, "Swimming Level", "Beginner");
			phone.Do($"date {phone.Find("date ")} 05/01/26");
			Assert.Contains("Owen Patel | Beginner  --  05/01/26", phone.Tap("\"OK\""));

			phone.Do("toolbar Home");
			phone.Do("toolbar Sync");
			// The change appears under the Changes tile of the sync board as a ScoutSwimming item
			// with its level and date.
			screen = phone.Tap("ChangesBoard.png");
			Assert.Contains("row 0: Owen Patel", screen);
			Assert.Contains("ScoutSwimming - Beginner | 05/01/26", screen);

			// Lucas Kim, the only Learner, made a Swimmer: no scout is listed as Learner
			phone.Do("toolbar Home");
			phone.Tap("MiscSign.png");
			phone.Tap("SwimmingBoard.png");
			phone.TapRow("Lucas Kim");
			Pick(phone, "Swimming Level", "Swimmer");
			phone.Tap("\"OK\"");
			// The Learner filter shows no rows, so the list reads the saved change and not only
			// the synced level.
			Assert.Contains("list (0 rows)", Pick(phone, "Swimming Level", "Learner"));
		}

		[Fact]
		public void ReportsListTheTroopDataAndACounselorCanBeEmailed()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			phone.Tap("MiscSign.png");
			// 3c ticked and unticked again on Noah's page: still open
			TSIFunctions.SaveChange(new Changes { TSIRecno = "102", ScoutName = "Noah Bennett", Item = "Partial", ItemNumber = "3,4,2022", Description = "Citizenship In Nation - Req't 3c", Value = "False" });
			phone.Tap("ReportPartialMB.png");
			// Picker names carry the same suffix marks as the list, and Pick escapes them before
			// matching.
			var screen = Pick(phone, "Badges", "Citizenship In Nation*");
			// ItemNumber holds the badge number, the zero-based requirement position and the year:
			// with 1, 2, 3a, 3b, 3c, requirement 3c is position 4, and Value False keeps it open.
			Assert.Contains("row 0: Noah Bennett | Reqt's Year: 2022\nComplete: 1, 2, 3a, 3b, 4a, \nReqt's Open: 3c,3d,4b", screen);

			phone.Do("back");
			// The details report puts two spaces before the year, while the page that the row
			// opens is labelled with one.
			Assert.Contains("Camping*  (2024)", phone.Tap("ReportMBDetails.png"));
			Assert.Contains("label \"Camping* (2024)\"", phone.TapRow("Camping*  (2024)"));

			phone.Do("back");
			phone.Do("back");
			phone.Tap("ReportMBC.png");
			screen = Pick(phone, "Badges", "Camping*");
			Assert.Contains("list (1 rows)", screen);
			// The counselor report for one badge lists one counselor, with the training date and
			// the e-mail address on the next line.
			Assert.Contains("row 0: Helen Park | Youth Protection: 02/14/26\nhelen.park@mail.example", screen);
			Assert.Contains("** Send Email: Would you like to email helen.park@mail.example?", phone.TapRow("Helen Park"));
			phone.Do("answer Yes");
			// Single proves exactly one request: an e-mail with an empty subject, plain text and
			// an empty body.
			Assert.Equal("e-mail to helen.park@mail.example subject \"\" (text/plain): ", phone.Printed.Single());
		}

		[Fact]
		public void GroupTextAndEmailGoToTheChosenMembers()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			phone.Tap("MiscSign.png");
			phone.Tap("SMSBoard.png");
			phone.TapRow("Ethan Brooks");
			phone.TapRow("Liam Carter");
			phone.TapRow("Sarah Bennett");
			var screen = phone.TapRow("Sarah Bennett");   // a second tap takes her off again
			// Chosen members are shown in blue.
			Assert.Contains("Ethan Brooks (blue)", screen);
			Assert.DoesNotContain("Sarah Bennett (blue)", screen);
			phone.Do($"type {phone.Find("editor")} Meeting moved to 7pm");
			// Send returns to the home screen.
			Assert.StartsWith("== TM Mobile ==", phone.Tap("\"Send\""));
			// Exactly two texts are sent, one per chosen member; the adult tapped twice gets none.
			Assert.Equal(new[] { "text to 555-0134: Meeting moved to 7pm", "text to 555-0114: Meeting moved to 7pm" }, phone.Printed);

			// Cleared so that the e-mail check sees only the e-mail.
			phone.Printed.Clear();
			phone.Tap("EmailBoard.png");
			phone.TapRow("Ethan Brooks");
			phone.TapRow("Liam Carter");
			phone.Do($"type {phone.Find("entry")} Campout");
			phone.Do($"type {phone.Find("editor")} Bring tents");
			phone.Tap("\"Send\"");
			// One e-mail goes to four comma-separated addresses, two for each chosen scout, with
			// the typed subject and body.
			Assert.Equal("e-mail to ethan.brooks@mail.example, karen.brooks@mail.example, liam.carter@mail.example, dan.carter@mail.example"
				+ " subject \"Campout\" (text/plain): Bring tents", phone.Printed.Single());
		}

		[Fact]
		public void GroupMessagesNeedCanEmail()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			// Without CanEmail, both group tiles leave the home screen in place and show the
			// alert.
			SetPermissions(p => p.CanEmail = false);
			phone.Tap("MiscSign.png");
			foreach (var tile in new[] { "SMSBoard.png", "EmailBoard.png" })
			{
				var screen = phone.Tap(tile);
				Assert.StartsWith("== TM Mobile ==", screen);
				Assert.Contains("** Password Protected: Your LanroLix Web 'UserID' does not have access to send group emails/txt.", screen);
				phone.Do("answer OK");
			}
		}

		// the stored permissions as a sync with another UserID would leave them
		static void SetPermissions(System.Action<Permissions> change)
		{
			// Single expects exactly one permissions record; change edits it in place before it is
			// saved back.
			var permissions = App.Database.GetPermissions().Single();
			change(permissions);
			App.Database.SaveItem(permissions);
		}

		static string Pick(Phone phone, string picker, string item)
		{
			var line = phone.Screen.Split('\n').First(l => l.Contains($"picker \"{picker}\""));
			// The index is the number before the item, and the item must be followed by a bar or
			// an arrow, so a name that starts a longer one is not matched.
			var index = Regex.Match(line, @" (\d+) " + Regex.Escape(item) + @" (\||->)").Groups[1].Value;
			return phone.Do($"pick {phone.Find($"picker \"{picker}\"")} {index}");
		}
	}
}
