/*
 * Registers the Android implementation of the phone service with Xamarin.Forms dependency lookup.
 * Dialing and email build intents that start through the object extensions, while texts go
 * straight through the SMS manager.
 */
using Android;
using Android.Content;
using Android.Net;
using Android.Provider;
using Android.Telephony;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

[assembly: Dependency(typeof(TellaRa.Droid.PhoneService))]

namespace TellaRa.Droid
{
    class PhoneService : MyPhoneService
    {
        public void Call(string name, string number)
        {
            // A string is not a Context, so the dial intent starts from the application context
            // with NewTask. ActionDial opens the dialer with the number filled in but does not
            // place the call.
            number.StartActivity(new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + number)));
        }

        public void SMS(string to, string body)
        {
            // Sends at once, with no sent or delivery intents to report the outcome.
            SmsManager.Default.SendTextMessage(to, null, body, null, null);
        }

        public bool CanSend => true;

        public void Email(string subject, string body, bool html, string[] to, string[] cc, string[] bcc, IEnumerable<string> attachments = null)
        {
            var email = new Intent(Intent.ActionSend);
            email.SetType(html ? "text/html" : "text/plain");
            email.PutExtra(Intent.ExtraEmail, to);
            email.PutExtra(Intent.ExtraCc, cc);
            email.PutExtra(Intent.ExtraBcc, bcc);
            email.PutExtra(Intent.ExtraSubject, subject ?? string.Empty);
            email.PutExtra(Intent.ExtraText, body ?? string.Empty);
            if (html) email.PutExtra(Intent.ExtraHtmlText, body ?? string.Empty);
            // PhoneService is not a Context either, so the send intent also starts from the
            // application context with NewTask.
            this.StartActivity(email);

        }

        public void Email(string subject, string body, bool html, string to, IEnumerable<string> attachments = null)
        {
            var email = new Intent(Intent.ActionSend);
            email.SetType(html ? "text/html" : "text/plain");
            email.PutExtra(Intent.ExtraEmail, new[] { to });
            email.PutExtra(Intent.ExtraSubject, subject ?? string.Empty);
            if (html)
            {
                // Unlike the array overload, a null body is passed through unchanged when html is
                // true.
                email.PutExtra(Intent.ExtraText, body);
                email.PutExtra(Intent.ExtraHtmlText, body);
            }
            else
            {
                email.PutExtra(Intent.ExtraText, body ?? string.Empty);
            }
            this.StartActivity(email);
        }
    }
}
