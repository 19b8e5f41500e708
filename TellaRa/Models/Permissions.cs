/*
 * Holds access settings as a SQLite row: booleans for contact, medical, upload, processing and
 * email access, and strings for the other areas.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class Permissions
    {
		public Permissions ()
		{
		}
		/// <summary>
		/// ID is database-assigned; DatabaseVersion is a separate int that reads 0 when never set.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public int DatabaseVersion { get; set; }
		public string Message { get; set; }
		public bool AdultContactInfo { get; set; }
		public bool ScoutContactInfo { get; set; }
		public bool CanUpload { get; set; }
		public bool AutoProcess { get; set; }
		public bool ScoutMedical { get; set; }
		public bool AdultMedical { get; set; }
		/// <summary>
		/// These are strings, not booleans, so each can carry more than yes or no.
		/// </summary>
		public string ScoutPersonal { get; set; }
		public string AdultPersonal { get; set; }
		public string Advancement { get; set; }

		public string ScoutList { get; set; }
		public string AdultList { get; set; }
		public string Activities { get; set; }

		public bool CanEmail { get; set; }
	}
}
