/*
 * Starts the app as a portrait-only launcher activity. It sets up the dialog library, then
 * Xamarin.Forms, and then hands control to the shared App.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Provider;
using Android.OS;

namespace TellaRa.Droid
{
    [Activity(Label = "TM Mobile", Icon = "@drawable/iconScout72", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                // The dialog library gets a callback that returns the current Forms context as an
                // Activity. If this throws, the error is caught so the Forms setup below still
                // runs.
                Acr.UserDialogs.UserDialogs.Init(() => (Activity)Xamarin.Forms.Forms.Context);
            }
            catch (System.Exception ) { }
            Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());
        }
    }
}
