/*
 * Opens the app's database at startup, then either shows the main page directly or, when the first
 * settings row holds a pin, puts a pin prompt in front of it.
 */
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace TellaRa
{
	public class App : Application
	{
		public static ScoutDatabase Database { get; private set; }

		public App ()
		{
			Database = new ScoutDatabase ();
			var settings = Database.GetSettings ().ToList ();
			if (settings.Count > 0 && !string.IsNullOrEmpty (settings[0].Pin))
			{
				MainPage = new Loading ();
				AskForPin (settings[0].Pin);
			}
			else
			{
				MainPage = new NavigationPage (new MainPage ());
			}
		}

		async void AskForPin (string pin)
		{
			PromptConfig pc = new PromptConfig ();
			pc.Message = "";
			pc.OkText = "OK";
			pc.Title = "Enter Pin";
			pc.IsCancellable = false;
			pc.SetInputMode (InputType.Number);
			// The prompt cannot be cancelled, so the loop ends only on an exact match, and each
			// wrong entry prompts again with an error message.
			while ((await UserDialogs.Instance.PromptAsync (pc)).Text != pin)
			{
				pc.Message = "Incorrect Pin";
			}
			MainPage = new NavigationPage (new MainPage ());
		}
	}
}
