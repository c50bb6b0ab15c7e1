/*
 * Defines a one-method contract whose implementers supply a SQLiteConnection to callers.
 */
using SQLite;

namespace TorroTo
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }
}
