// Stand-in for Mono.Android (Xamarin.Android is not served here): only the members TellaRa's Android head calls.
// Nothing is sent anywhere: intents and texts print what the phone was asked to do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android { internal static class Namespace { } }
namespace Android.Content.Res { internal static class Namespace { } }
namespace Android.Provider { internal static class Namespace { } }
namespace Android.Views { internal static class Namespace { } }
namespace Android.Widget { internal static class Namespace { } }
namespace Java.Lang { internal static class Namespace { } }

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>
		/// Xamarin.Android refreshes the app's resource ID values here; this stub does nothing.
		/// </summary>
		public static void UpdateIdValues() { }
	}
}

namespace Android.OS
{
	public class Bundle { }
}

namespace Android.Net
{
	public class Uri
	{
		readonly string text;
		Uri(string text) { this.text = text; }
		public static Uri Parse(string text) => new Uri(text);
		public override string ToString() => text;
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified, Landscape, Portrait }

	[Flags]
	public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
}

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags { NewTask = 268435456 }

	public class Context
	{
		public virtual void StartActivity(Intent intent) => Console.WriteLine("[phone] " + intent);
	}

	public class Intent
	{
		public const string ActionDial = "android.intent.action.DIAL";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraCc = "android.intent.extra.CC";
		public const string ExtraBcc = "android.intent.extra.BCC";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraHtmlText = "android.intent.extra.HTML_TEXT";

		readonly Dictionary<string, object> extras = new Dictionary<string, object>();
		public string Action { get; }
		public Android.Net.Uri Data { get; }
		public string Type { get; private set; }
		public ActivityFlags Flags { get; private set; }

		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri data) { Action = action; Data = data; }

		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
		public Intent PutExtra(string name, string[] value) { extras[name] = value; return this; }

		string Extra(string name) => extras.TryGetValue(name, out var v) ? v is string[] a ? string.Join(", ", a) : v as string : null;

		/// <summary>What the phone was asked to do, as the stand-in prints it.</summary>
		public override string ToString()
		{
			if (Action == ActionDial) return "dial " + Data?.ToString().Replace("tel:", "");
			if (Action == ActionSend)
			{
				var text = "e-mail to " + Extra(ExtraEmail);
				if (!string.IsNullOrEmpty(Extra(ExtraCc))) text += " cc " + Extra(ExtraCc);
				if (!string.IsNullOrEmpty(Extra(ExtraBcc))) text += " bcc " + Extra(ExtraBcc);
				return text + $" subject \"{Extra(ExtraSubject)}\" ({Type}): {Extra(ExtraText)}";
			}
			return $"start {Action} {Data}";
		}
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Activity : Android.Content.Context
	{
		protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

		/// <summary>
		/// The request code is ignored and no result ever comes back, unlike Android, which later
		/// hands the result to OnActivityResult.
		/// </summary>
		public void StartActivityForResult(Android.Content.Intent intent, int requestCode) => StartActivity(intent);

		/// <summary>What Android does at launch: create the activity, then OnCreate.</summary>
		public static Activity Launch(Type activityType)
		{
			var activity = (Activity)Activator.CreateInstance(activityType, true);
			// On a first launch Android passes null as savedInstanceState; this stub always passes
			// an empty Bundle.
			activity.OnCreate(new Android.OS.Bundle());
			return activity;
		}
	}

	public class PendingIntent { }

	public static class Application
	{
		public static Android.Content.Context Context { get; } = new Android.Content.Context();
	}
}

namespace Android.Telephony
{
	public class SmsManager
	{
		public static SmsManager Default { get; } = new SmsManager();

		/// <summary>
		/// Only prints the text: the service-centre address and both pending intents are ignored,
		/// where Android sends the message and fires the sent and delivered intents.
		/// </summary>
		public void SendTextMessage(string destination, string scAddress, string text, Android.App.PendingIntent sent, Android.App.PendingIntent delivered) =>
			Console.WriteLine($"[phone] text to {destination}: {text}");
	}
}

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static Android.Content.Context Context { get; private set; }
		public static void Init(Android.Content.Context context, Android.OS.Bundle bundle) { Context = context; }
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsApplicationActivity : global::Android.App.Activity
	{
		/// <summary>
		/// Only sets Application.Current; Xamarin.Forms would also build and show the application's
		/// main page on the activity.
		/// </summary>
		protected void LoadApplication(Xamarin.Forms.Application application) { Xamarin.Forms.Application.Current = application; }
	}
}
