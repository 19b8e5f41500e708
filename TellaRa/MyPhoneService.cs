/*
 * Platform phone services for calls, texts and e-mail, obtained through DependencyService.
 * TSIFunctions checks CanSend before texting or e-mailing.
 */
using System.Collections.Generic;

namespace TellaRa
{
	public interface MyPhoneService
	{
		void Call (string name, string number);
		void SMS (string to, string body);
		bool CanSend { get; }
		void Email (string subject, string body, bool html, string[] to, string[] cc, string[] bcc, IEnumerable<string> attachments = null);
		void Email (string subject, string body, bool html, string to, IEnumerable<string> attachments = null);
	}
}
