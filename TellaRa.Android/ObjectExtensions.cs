/*
 * Lets any object start an Android activity. A Context or Activity receiver starts it directly,
 * and any other object falls back to the application context with the NewTask flag.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace TellaRa
{
    /// <summary>
    /// Extension methods to make starting Activities simpler and for prettier code.
    /// </summary>
    public static class ObjectExtensions
    {
        public static void StartActivity(this object o, Intent intent)
        {
            var ctx = o as Context;
            if (ctx != null)
            {
                ctx.StartActivity(intent);
            }
            else
            {
                // The application context is not an activity, so Android requires NewTask to
                // launch from it. SetFlags replaces any flags already on the intent.
                intent.SetFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
        }

        public static void StartActivityForResult(this object o, Intent intent)
        {
            var ctx = o as Activity;
            if (ctx != null)
            {
                ctx.StartActivityForResult(intent, 0);
            }
            else
            {
                // With no Activity there is nowhere to deliver a result, so this branch only
                // starts the activity.
                intent.SetFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
        }
    }
}
