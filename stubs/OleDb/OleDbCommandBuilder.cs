// Stand-in for System.Data.OleDb.OleDbCommandBuilder (Jet/Access through OleDb): gives its adapter the
// insert, update and delete commands, made from the select's table, columns and primary key on SQLite.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            // Quotes are fixed to brackets here, which SQLite accepts, while OleDbCommandBuilder
            // starts with an empty QuotePrefix and QuoteSuffix.
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }

        /// <summary>
        /// Sets a DbType taken from the schema row's ProviderType, where OleDbCommandBuilder sets
        /// the parameter's OleDbType.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            ((SqliteParameter)parameter).DbType = (DbType)row[SchemaTableColumn.ProviderType];
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "p" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return "?";
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == DataAdapter)
            {
                ((OleDbDataAdapter)adapter).RowUpdating -= OnRowUpdating;
            }
            else
            {
                ((OleDbDataAdapter)adapter).RowUpdating += OnRowUpdating;
            }
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
