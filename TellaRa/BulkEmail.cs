/*
 * Reuses BulkText's member list and message editor. It inserts a Subject label and entry just
 * above the message label, and sends one e-mail addressed to the chosen members.
 */
using System.Collections.Generic;
using System.Linq;
using TellaRa.Models;
using TellaRa.Formats;

namespace TellaRa
{
    // Group e-mail: BulkText's page with a subject, sending one e-mail to the chosen members' addresses.
    public class BulkEmail : BulkText
    {
        TMEntry Subject;

        public BulkEmail() : base("Group Email")
        {
            Subject = new TMEntry();
            int at = Stack.Children.IndexOf(MessageLabel);
            Stack.Children.Insert(at, new TMLabel(true) { Text = "Subject:" });
            Stack.Children.Insert(at + 1, Subject);
        }

        protected override void Send(MyPhoneService phone, List<Members> chosen)
        {
            // Both addresses of each chosen member are included, and empty or missing ones are
            // dropped.
            var to = chosen.SelectMany(m => new[] { m.Email1, m.Email2 }).Where(a => !string.IsNullOrEmpty(a)).ToArray();
            phone.Email(Subject.Text ?? "", Message.Text ?? "", false, to, null, null);
        }
    }
}
