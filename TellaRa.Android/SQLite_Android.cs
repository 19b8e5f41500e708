/*
 * Provides the shared ISQLite interface through Xamarin.Forms dependency lookup by opening a
 * database file in the app's personal folder, and returns null if opening fails.
 */
using System;
using System.IO;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(SQLite_Android))]
public class SQLite_Android : TellaRa.ISQLite
{
    public SQLite_Android()
    {
    }

    public SQLiteConnection GetConnection()
    {
        try
        {
            var sqliteFilename = "TellaRa.db3";
            // On Android, Personal maps to the app's private files directory.
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // Documents folder
            var path = Path.Combine(documentsPath, sqliteFilename);

            // Create the connection 
            return new SQLiteConnection(path, true);
        }
        catch (Exception)
        {
        }
        return null;
    }
}
