// Stand-in for System.Data.OleDb.OleDbCommand (Jet/Access through OleDb): runs the SQL on SQLite with
// Mono.Data.Sqlite, binding the parameters by position to the "?" marks. Jet's "delete * from T" runs
// as "delete from T".
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbCommand : DbCommand
    {
        private static readonly Regex JetDeleteAll = new Regex(@"^\s*delete\s+\*\s+from\b", RegexOptions.IgnoreCase);

        private readonly SqliteCommand mInner = new SqliteCommand();
        private string mCommandText;
        private OleDbConnection mConnection;
        private OleDbTransaction mTransaction;

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText
        {
            get { return mCommandText; }
            set
            {
                mCommandText = value;
                mInner.CommandText = value == null ? null : JetDeleteAll.Replace(value, "delete from");
            }
        }

        public override int CommandTimeout
        {
            get { return mInner.CommandTimeout; }
            set { mInner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return mInner.CommandType; }
            set { mInner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return mInner.UpdatedRowSource; }
            set { mInner.UpdatedRowSource = value; }
        }

        /// <summary>
        /// This is a SqliteParameterCollection here, unlike OleDbCommand's
        /// OleDbParameterCollection, so callers work with SQLite parameter objects and DbType
        /// rather than OleDbParameter and OleDbType.
        /// </summary>
        public new SqliteParameterCollection Parameters { get { return mInner.Parameters; } }

        protected override DbParameterCollection DbParameterCollection { get { return mInner.Parameters; } }

        protected override DbConnection DbConnection
        {
            get { return mConnection; }
            set
            {
                mConnection = (OleDbConnection)value;
                mInner.Connection = mConnection == null ? null : mConnection.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return mTransaction; }
            set
            {
                mTransaction = (OleDbTransaction)value;
                mInner.Transaction = mTransaction == null ? null : mTransaction.Inner;
            }
        }

        public override void Cancel()
        {
            mInner.Cancel();
        }

        /// <summary>
        /// Does nothing here, unlike OleDbCommand.Prepare, which prepares the command on the
        /// provider and throws InvalidOperationException when the connection is not open.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return mInner.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            return OleDbException.Run(() => mInner.ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            return OleDbException.Run(() => mInner.ExecuteScalar());
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return OleDbException.Run(() => mInner.ExecuteReader(behavior));
        }
    }
}
