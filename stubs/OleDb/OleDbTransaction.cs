// Stand-in for System.Data.OleDb.OleDbTransaction (Jet/Access through OleDb): an SQLite transaction
// of Mono.Data.Sqlite on the connection's database file.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection mConnection;

        internal SqliteTransaction Inner { get; private set; }

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
        {
            mConnection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return mConnection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            OleDbException.Run(() => { Inner.Commit(); return 0; });
        }

        public override void Rollback()
        {
            OleDbException.Run(() => { Inner.Rollback(); return 0; });
        }
    }
}
