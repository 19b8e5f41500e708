/*
 * Pairs a message with a list of Activity rows; the list stays null until it is assigned.
 */
using System.Collections.Generic;

using Xamarin.Forms;

namespace TellaRa.Models
{
	public class ActivityData
	{
		public string Message { get; set; }
		public List<Activity> Activity { get; set; }

		public ActivityData ()
		{
		}
	}
}
