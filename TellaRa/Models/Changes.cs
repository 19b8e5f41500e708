/*
 * Records one edit as a SQLite row: the item, its old and new value, and whether it has been
 * uploaded.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class Changes
    {
        /// <summary>
        /// Two shared colors named for the two states of Uploaded; as static fields they belong to
        /// the type and are not stored in each row.
        /// </summary>
        public static Color ColorUploaded = Color.Red;
        public static Color ColorNotUploaded = Color.FromRgb(0,192,0);

		public Changes ()
		{
		}

		/// <summary>
		/// ID is assigned by the database on insert.
		/// </summary>
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
        public string TSIRecno { get; set; }
        public string ScoutName { get; set; }
        public string Item { get; set; }
        public string ItemNumber { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
        public string OldValue { get; set; }
        public bool Uploaded { get; set; }
        public string Info { get; set; }


    }
}
