/*
 * Holds server, account, sign-in and display values, plus the last sync date as text, in a SQLite
 * row type.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class Settings
    {
		public Settings ()
		{
		}
		/// <summary>
		/// ID is the primary key assigned on insert.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
        public string Server { get; set; }
        public string CustomerNumber { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string Pin { get; set; }
        public string FriendlyName { get; set; }
        public string LastSyncDate { get; set; }
    }
}
