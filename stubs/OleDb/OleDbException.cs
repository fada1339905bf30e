// Stand-in for System.Data.OleDb.OleDbException (Jet/Access through OleDb): carries the error that
// SQLite (Mono.Data.Sqlite) reported, as Errors[0].
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbException : DbException
    {
        private readonly OleDbErrorCollection mErrors;

        internal OleDbException(SqliteException inner)
            : base(inner.Message, inner)
        {
            mErrors = new OleDbErrorCollection(new OleDbError(inner.Message));
        }

        public OleDbErrorCollection Errors { get { return mErrors; } }

        internal static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SqliteException exc)
            {
                throw new OleDbException(exc);
            }
        }
    }
}
