// Stand-in for System.Data.OleDb.OleDbError (Jet/Access through OleDb): one error reported by SQLite.
namespace System.Data.OleDb
{
    internal class OleDbError
    {
        internal OleDbError(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
