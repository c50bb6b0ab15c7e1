using System;
using System.IO;
using SQLite;
using TorroTo.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(SQLite_Android))]
namespace TorroTo.Droid
{
    /// <summary>
    /// The app's database file lives in the personal folder; every table wrapper shares one
    /// connection to it.
    /// </summary>
    public class SQLite_Android : ISQLite
    {
        static SQLiteConnection connection;

        public SQLiteConnection GetConnection()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TorroTo.db3");
            if (connection == null || connection.DatabasePath != path)
                connection = new SQLiteConnection(path);
            return connection;
        }
    }
}
