/*
 * One SQLite row type of three text columns: activity types, amount labels and patrol names.
 */
using Xamarin.Forms;

namespace TellaRa.Models
{
    public class MiscLabels
    {
		public MiscLabels ()
		{
		}
		[SQLite.PrimaryKey, SQLite.AutoIncrement]

		public int ID { get; set; }
		public string ActivityTypes { get; set; }
		public string ActivityAmountLabels { get; set; }
		public string PatrolNames { get; set; }

	}
}
