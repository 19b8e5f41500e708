/*
 * Holds an alert's title, text and two button captions; the constructor sets all four to empty
 * strings so none starts out null.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
	public class AlertMessage
	{
		public AlertMessage ()
		{
			Title = "";
			Text = "";
			Accept = "";
			Cancel = "";
		}
		public string Title { get; set; }
		public string Text { get; set; }
		public string Accept { get; set; }
		public string Cancel { get; set; }

	}
}
