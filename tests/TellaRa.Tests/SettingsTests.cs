using System.Linq;
using TellaRa.Models;
using Xunit;

namespace TellaRa.Tests
{
	// Start, settings of both sites and the startup PIN (issues 2 and 5)
	public class SettingsTests
	{
		[Fact]
		public void FirstStartShowsMainPageAndLeadsToSettings()
		{
			// NewPhone points HOME at a new temporary folder, so the app starts with no settings.
			using var phone = TestSupport.NewPhone();
			var screen = phone.Screen;
			Assert.StartsWith("== LanroLix Mobile ==", screen);
			Assert.Contains("toolbar: Settings | Sync", screen);
			foreach (var tile in new[] { "ScoutManagement300w.png", "MiscSign.png", "Activities.png", "leader300w.png" })
				Assert.Contains(tile, screen);

			// Tapping a tile before any settings exist raises an alert, and answering OK lands on
			// the Settings page.
			Assert.Contains("** Web Account Settings:", phone.Tap("ScoutManagement300w.png"));
			screen = phone.Do("answer OK");
			Assert.StartsWith("== Settings ==", screen);
			Assert.DoesNotContain("Server:", screen);
		}

		[Fact]
		public void NewSiteSettingsAreSavedWithServerTmweb()
		{
			using var phone = TestSupport.NewPhone();
			// The older site's settings are saved first, so the Single check below proves the new
			// site's save replaced that row rather than adding a second one.
			phone.SaveOldSiteSettings();   // the older site's settings saved first: its server is not kept
			phone.Do("answer No");
			phone.Do("toolbar Home");
			Assert.Contains("** New UserID:", phone.SaveSettings("1001", "leader", "pass word!"));
			phone.Do("answer No");
			var saved = App.Database.GetSettings().Single();
			Assert.Equal(("tmweb", "1001", "leader", "pass word!"), (saved.Server, saved.CustomerNumber, saved.UserID, saved.Password));
			// Saving the same values again counts as a known UserID, so the alert is Settings
			// Saved, not New UserID.
			Assert.Contains("** Settings Saved:", phone.Tap("Save Changes"));   // the UserID declined to sync is no longer new
		}

		[Theory]
		[InlineData("", "leader", "secret", "Please enter your customer number")]
		[InlineData("1001", "leader", "", "Please enter your Password")]
		[InlineData("12ab", "leader", "secret", "Customer Number incorrect")]
		public void IncompleteOrWrongSettingsAreRefused(string customer, string user, string password, string alert)
		{
			using var phone = TestSupport.NewPhone();
			// Each case stops at its alert, so no settings row is written.
			Assert.Contains(alert, phone.SaveSettings(customer, user, password));
			Assert.Empty(App.Database.GetSettings());
		}

		[Fact]
		public void OldSiteSettingsSaveTheChosenServer()
		{
			using var phone = TestSupport.NewPhone();
			phone.Do("toolbar Settings");
			phone.Tap("\"LanroLix Web Settings\"");
			phone.Do("answer OK");
			Assert.Contains("Please select a server", phone.Tap("Save Changes"));
			phone.Do("answer OK");
			phone.Do($"pick {phone.Find("picker \"Server\"")} 2");
			// The entry box is the element numbered right after its label, hence the +1.
			phone.Do($"type {phone.Find("Customer#:") + 1} 2002");
			phone.Do($"type {phone.Find("UserID:") + 1} oldtimer");
			phone.Do($"type {phone.Find("Password:") + 1} knots");
			Assert.Contains("** New UserID:", phone.Tap("Save Changes"));
			Assert.Equal("TroopMasterWeb3", App.Database.GetSettings().Single().Server);
		}

		[Fact]
		public void SwitchingSiteWithUnsyncedChangesIsRefused()
		{
			using var phone = TestSupport.NewPhone();
			phone.SaveSettings("1001", "leader", "secret");
			phone.Do("answer No");
			// A Changes row written straight to the database serves as an unsynced change.
			App.Database.SaveItem(new Changes { TSIRecno = "1", Item = "Scout", ItemNumber = "0", Value = "01/02/26" });
			phone.Do("toolbar Home");
			phone.Do("toolbar Settings");
			Assert.Contains("** Unsynced Changes:", phone.Tap("\"LanroLix Web Settings\""));
			phone.Do("answer OK");
			Assert.StartsWith("== Settings Select ==", phone.Screen);
		}

		[Fact]
		public void PinIsAskedAtStartUntilRight()
		{
			// The block disposes the first phone before the restart, which then reads the same
			// HOME folder and its saved PIN.
			using (var phone = TestSupport.NewPhone())
			{
				phone.SaveSettings("1001", "leader", "secret");
				phone.Do("answer No");
				Assert.Contains("** Enter Pin:", phone.Tap("Require Pin on Startup"));
				Assert.Contains("Change Startup Pin", phone.Do("answer 4321"));
			}
			using var restarted = StandInPhone.Phone.Start();
			Assert.Contains("** Enter Pin:", restarted.Screen);
			// A wrong PIN leaves the prompt on screen.
			Assert.Contains("** Enter Pin:", restarted.Do("answer 1111"));
			Assert.StartsWith("== LanroLix Mobile ==", restarted.Do("answer 4321"));
		}
	}
}
