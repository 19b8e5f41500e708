/*
 * A platform hook that hands out a SQLite connection.
 */
using SQLite;

namespace TellaRa
{
	public interface ISQLite
	{
		SQLiteConnection GetConnection ();
	}
}
