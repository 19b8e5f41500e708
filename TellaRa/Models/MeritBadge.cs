/*
 * One merit badge row for a SQLite table: number, year, name and requirements as text, keyed by a
 * database-assigned ID.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class MeritBadge
    {
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string Number { get; set; }
		public string Year { get; set; }
		public string Name { get; set; }
		public string Requirements { get; set; }

	}
}
