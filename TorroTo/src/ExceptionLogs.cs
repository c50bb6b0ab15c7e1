using SQLite;

namespace TorroTo
{
    /// <summary>
    /// One logged failure; SyncStatus 'S' marks a row not yet sent to the server.
    /// </summary>
    public class ExceptionLogs
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string ExceptionFrom { get; set; }
        public string StackTrace { get; set; }
        public string Message { get; set; }
        public string LoginPhoneNo { get; set; }
        public string LogDate { get; set; }
        public string SyncStatus { get; set; }
    }
}
