// Stand-in for System.Data.OleDb.OleDbDataAdapter (Jet/Access through OleDb): fills and updates
// DataTables through OleDbCommand on SQLite; the insert, update and delete commands come from an
// OleDbCommandBuilder.
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
    internal class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new OleDbConnection(selectConnectionString))
        {
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            EventHandler<RowUpdatingEventArgs> handler = RowUpdating;
            if (handler != null)
            {
                handler(this, value);
            }
        }
    }
}
