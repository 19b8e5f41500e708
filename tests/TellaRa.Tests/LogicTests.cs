/*
 * Tests the app's shared logic: the Eagle-required counting in AdvCode, merit badge status,
 * TSIFunctions' pending-change store and date helpers, and the permissions given before any sync.
 * Some tests sync a phone and read the progress report. Others call the methods on built values.
 * The change tests use an unsynced phone, so the change table starts empty.
 */
using System.Linq;
using TellaRa.Models;
using Xunit;

namespace TellaRa.Tests
{
	// The project's own logic: TSIFunctions, AdvCode, MeritBadgeStatus (issue 3)
	public class LogicTests
	{
		[Fact]
		public void StarScoutProgressShowsBadgesRemainingAndOpenEagleRequired()
		{
			using var server = TestSupport.StartServer();
			using var phone = TestSupport.SyncedPhone();
			phone.Tap("ScoutManagement300w.png");
			phone.TapRow("Noah Bennett");
			phone.Do("answer Advancement");
			var screen = phone.Tap("Progress.png");

			// Noah (Star) has 2 of the 5 Life badges and 6 Eagle-required groups (Swimming for Cycling/Hiking/Swimming) of the 7 Life needs
			Assert.Contains("Next Rank: Life", screen);
			// The quotes are part of the match because the count sits inside a quoted label.
			Assert.Contains("\"3 MB(s) remaining (1 must be Eagle required)\"", screen);
			var start = screen.IndexOf("**Eagle required badges");
			// The open list runs from the heading to the next double quote; Skip(1) drops the
			// heading line, leaving one badge name per line.
			var open = screen.Substring(start, screen.IndexOf('"', start) - start).Split('\n').Skip(1);
			// Sorted first, so only which names appear is checked and not their order.
			Assert.Equal(new[] { "Citizenship In Nation", "Citizenship in Society", "Citizenship In World", "Communication",
				"Emergency Preparedness or Lifesaving", "Environmental Science or Sustainability", "Family Life", "Personal Management" },
				open.OrderBy(n => n));
		}

		[Fact]
		public void EagleRequiredCountsEitherOrGroupsOnce()
		{
			var adv = new AdvCode();
			// Slots pads the given badge numbers with 0 up to the count; Dated gives the first
			// slots a date and the rest an empty string.
			string[] Slots(int count, params string[] badges) => Enumerable.Range(0, count).Select(i => i < badges.Length ? badges[i] : "0").ToArray();
			string[] Dated(int count, int dated) => Enumerable.Range(0, count).Select(i => i < dated ? "07/19/25" : "").ToArray();
			// Twenty-six empty strings for the rps argument.
			var rps = Slots(26).Select(_ => "").ToArray();

			// Emergency Preparedness + Lifesaving and Cycling + Hiking + Swimming count one each; First Aid in a slot without a date not at all
			var badges = Slots(26, "6", "9", "39", "61", "14", "1", "8");
			var dates = Dated(26, 6);
			// EagleRequiredMessage takes the rank, the badge slots, their dates and rps; the
			// seventh slot has no date, so only six slots are counted.
			Assert.Equal("4 must be Eagle required", adv.EagleRequiredMessage(6, badges, dates, rps, true));
			var list = adv.PrintEagleReqdList(badges, dates, rps, 6, "102").Split('\n');
			// Eleven names are still open, one per line.
			Assert.Equal(11, list.Length);
			Assert.Contains("First Aid", list);
			Assert.Contains("Environmental Science or Sustainability", list);
			Assert.DoesNotContain(list, n => n.Contains("Lifesaving") || n.Contains("Swimming") || n.Contains("Camping"));

			// never more Eagle-required than badges still open: Eagle with 20 other badges needs 1 more, Eagle-required
			var others = Slots(26, Enumerable.Range(500, 20).Select(n => n.ToString()).ToArray());
			// Twenty dated badges numbered from 500, none of them Eagle-required: the message is
			// capped at the one badge still open.
			Assert.Equal("1 must be Eagle required", adv.EagleRequiredMessage(7, others, Dated(26, 20), rps, true));

			// Star with 4 Eagle-required groups has none left to name
			badges = Slots(26, "1", "2", "8", "10");
			// Both methods return an empty string when nothing is left to name.
			Assert.Equal("", adv.EagleRequiredMessage(5, badges, Dated(26, 4), rps, true));
			Assert.Equal("", adv.PrintEagleReqdList(badges, Dated(26, 4), rps, 5, "102"));
		}

		[Fact]
		public void PartialBadgeShowsOpenRequirementsAndPercent()
		{
			// Completed requirements are wrapped in backticks, so `10` can't match 1; two of five
			// done gives 40%.
			var status = MeritBadgeStatus.GetMBStatus("49", "2025", "1,2a,2b,3,10", "`2a``10`", true);
			Assert.Equal(new[] { "1", "2b", "3" }, status.ReqtsOpen);   // "10" done is not "1" done
			Assert.Equal("40%", status.Percent());
		}

		[Fact]
		public void SaveChangeKeepsOnePendingChangePerThing()
		{
			using var phone = TestSupport.NewPhone();
			Changes Life(string value) => new Changes { TSIRecno = "102", Item = "LifeNew", ItemNumber = "3", Value = value };
			Changes Award(string name, int id = 0) => new Changes { ID = id, TSIRecno = "102", Item = "SpecialAward", ItemNumber = " ", Description = name, Value = "11/20/26" };

			// a date saved, then changed; the sync saves it once more as uploaded
			TSIFunctions.SaveChange(Life("12/10/26"));
			TSIFunctions.SaveChange(Life("11/20/26"));
			TSIFunctions.SaveChange(new Changes { TSIRecno = "102", Item = "LifeNew", ItemNumber = "3", Value = "11/20/26", Uploaded = true });
			// Saves with the same record, item and number update one row, which ends with the last
			// Value and Uploaded.
			var life = Assert.Single(App.Database.GetChanges());
			Assert.Equal(("11/20/26", true), (life.Value, life.Uploaded));
			// The ?. turns a missing match into null, so Equal reports it instead of throwing.
			Assert.Equal(life.ID, TSIFunctions.CheckChanges(new Changes { TSIRecno = "102", Item = "LifeNew", ItemNumber = "3" })?.ID);

			// special awards share ItemNumber " ": one change per award; the ID AddScoutSpecialAward computes is ignored
			TSIFunctions.SaveChange(Award("Mile Swim BSA"));
			// Passing the LifeNew row's ID still adds a separate award row; the checks below show
			// the LifeNew row is untouched.
			TSIFunctions.SaveChange(Award("50-Miler Award", life.ID));
			TSIFunctions.SaveChange(Award("Mile Swim BSA"));
			// Three rows: LifeNew and two awards, the repeated award having updated its row.
			Assert.Equal(3, App.Database.GetChanges().Count());
			Assert.Equal("11/20/26", App.Database.GetChanges().Single(c => c.ID == life.ID).Value);
			Assert.Equal("LifeNew", App.Database.GetChanges().Single(c => c.ID == life.ID).Item);

			// one swimming change per scout, whatever the level
			TSIFunctions.SaveChange(new Changes { TSIRecno = "104", Item = "ScoutSwimming", ItemNumber = "2", Value = "11/20/26" });
			TSIFunctions.SaveChange(new Changes { TSIRecno = "104", Item = "ScoutSwimming", ItemNumber = "all", Value = "__/__/__" });
			// The second save replaced the first and took its ItemNumber.
			Assert.Equal("all", App.Database.GetChanges().Single(c => c.Item == "ScoutSwimming").ItemNumber);
		}

		[Fact]
		public void CheckChangesMatchesRecordItemAndNumber()
		{
			var pending = new[]
			{
				new Changes { TSIRecno = "102", Item = "LifeNew", ItemNumber = "3", Value = "11/20/26" },
				new Changes { TSIRecno = "102", Item = "SpecialAward", ItemNumber = " ", Description = "50-Miler Award", OldValue = "11/20/26" },
				new Changes { TSIRecno = "104", Item = "ScoutSwimming", ItemNumber = "2" },
			}.ToList();
			Changes Check(string recno, string item, string number, string description = null, string oldValue = null) =>
				TSIFunctions.CheckChanges(new Changes { TSIRecno = recno, Item = item, ItemNumber = number, Description = description, OldValue = oldValue }, pending);

			// The overload that takes a list searches that list, and Same shows it returns the
			// element itself.
			Assert.Same(pending[0], Check("102", "LifeNew", "3"));
			Assert.Null(Check("102", "LifeNew", "4"));
			Assert.Null(Check("103", "LifeNew", "3"));
			Assert.Null(Check("102", "StarNew", "3"));
			// Swimming matches on record and item, so a different number still finds the change.
			Assert.Same(pending[2], Check("104", "ScoutSwimming", "all"));
			// as the sync reads special awards: no ItemNumber, the award and its date
			Assert.Same(pending[1], Check("102", "SpecialAward", null, "50-Miler Award", "11/20/26"));
			// A special award matches only when the description and the date in OldValue are both
			// equal.
			Assert.Null(Check("102", "SpecialAward", null, "50-Miler Award", "07/28/25"));
		}

		[Fact]
		public void DateChecksHandleBadInput()
		{
			// RDate turns null and empty into the placeholder and ISO text into MM/dd/yy.
			Assert.Equal("__/__/__", ((string)null).RDate());
			Assert.Equal("__/__/__", "".RDate());
			Assert.Equal("11/20/26", "2026-11-20".RDate());
			// IsDate rejects whatever RDate makes of an impossible day.
			Assert.False("02/30/26".RDate().IsDate());
			Assert.True("11/20/26".IsDate());
			Assert.False(((string)null).IsDate());
			Assert.False("12ab".IsNumeric());
			// yyyyMMdd makes string order match date order; the placeholder passes through
			// unchanged.
			Assert.Equal("20261120", TSIFunctions.ConvertToSortDate("11/20/26"));
			Assert.Equal("__/__/__", TSIFunctions.ConvertToSortDate("__/__/__"));
			// Left with a length beyond the string returns the whole string.
			Assert.Equal("ab", "ab".Left(5));
		}

		[Fact]
		public void PermissionsBeforeTheFirstSyncOfferTheSync()
		{
			using var phone = TestSupport.NewPhone();
			// Before any sync GetPermissions gives DatabaseVersion -1, which CheckDatabaseversion
			// rejects, and non-null strings.
			var permissions = TSIFunctions.GetPermissions().Result;
			Assert.Equal(-1, permissions.DatabaseVersion);
			Assert.All(new[] { permissions.Message, permissions.ScoutPersonal, permissions.AdultPersonal, permissions.Advancement,
				permissions.ScoutList, permissions.AdultList, permissions.Activities }, Assert.NotNull);
			Assert.False(TSIFunctions.CheckDatabaseversion(permissions));
			// On the empty database, CheckRecordNumber returns a non-empty result for this record.
			Assert.NotEqual("", TSIFunctions.CheckRecordNumber("102"));

			// The sync offered after the settings are saved is declined, so opening Scouts offers
			// it again.
			phone.SaveSettings(TestSupport.Customer, TestSupport.User, TestSupport.Password);
			phone.Do("answer No");
			phone.Do("toolbar Home");
			Assert.Contains("** Sync Database?", phone.Tap("ScoutManagement300w.png"));
		}
	}
}
