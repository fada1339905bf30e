// Stand-in for System.Data.OleDb.OleDbConnection (Jet/Access through OleDb): the .mdb file named by
// "Data Source" is opened as an SQLite database with Mono.Data.Sqlite; the Provider is taken as given.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection : DbConnection
    {
        private string mConnectionString;

        internal SqliteConnection Inner { get; private set; }

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return mConnectionString; }
            set
            {
                DbConnectionStringBuilder given = new DbConnectionStringBuilder();
                given.ConnectionString = value;
                object dataSource;
                given.TryGetValue("Data Source", out dataSource);

                DbConnectionStringBuilder sqlite = new DbConnectionStringBuilder();
                sqlite["Data Source"] = dataSource;
                sqlite["FailIfMissing"] = "True";

                mConnectionString = value;
                Inner = new SqliteConnection(sqlite.ConnectionString);
            }
        }

        public override string Database { get { return string.Empty; } }

        public override string DataSource { get { return Inner.DataSource; } }

        public override string ServerVersion { get { return Inner.ServerVersion; } }

        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public override void Open()
        {
            OleDbException.Run(() => { Inner.Open(); return 0; });
        }

        public override void Close()
        {
            Inner.Close();
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return OleDbException.Run(() => new OleDbTransaction(this, Inner.BeginTransaction()));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
