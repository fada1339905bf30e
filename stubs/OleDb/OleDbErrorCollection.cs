// Stand-in for System.Data.OleDb.OleDbErrorCollection (Jet/Access through OleDb): the errors of an
// OleDbException.
namespace System.Data.OleDb
{
    internal class OleDbErrorCollection
    {
        private readonly OleDbError[] mErrors;

        internal OleDbErrorCollection(params OleDbError[] errors)
        {
            mErrors = errors;
        }

        public int Count { get { return mErrors.Length; } }

        public OleDbError this[int index] { get { return mErrors[index]; } }
    }
}
