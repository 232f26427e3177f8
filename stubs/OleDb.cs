// Stand-in for the Jet OLE DB provider, which Mono doesn't implement and which has no engine here.
// Compiled into WeltaVex.dll, these types take the place of System.Data.OleDb's and hand the rating
// database on to SQLite (Mono.Data.Sqlite). Jet's password key is ignored: SQLite has none.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider
        {
            get { return (string)this["Provider"]; }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { return (string)this["Data Source"]; }
            set { this["Data Source"] = value; }
        }
    }

    /// <summary>
    /// Opens the Data Source file of an OLE DB connection string with SQLite. FailIfMissing is set,
    /// so a missing file fails to open, as with Jet, instead of an empty database being made.
    /// </summary>
    internal class OleDbConnection : DbConnection
    {
        readonly SqliteConnection _sqlite;

        public OleDbConnection(string connectionString)
        {
            var oleDb = new OleDbConnectionStringBuilder { ConnectionString = connectionString };
            var sqlite = new SqliteConnectionStringBuilder { DataSource = oleDb.DataSource, FailIfMissing = true };
            _sqlite = new SqliteConnection(sqlite.ConnectionString);
        }

        public override string ConnectionString
        {
            get { return _sqlite.ConnectionString; }
            set { _sqlite.ConnectionString = value; }
        }

        public override string Database { get { return _sqlite.Database; } }
        public override string DataSource { get { return _sqlite.DataSource; } }
        public override string ServerVersion { get { return _sqlite.ServerVersion; } }
        public override ConnectionState State { get { return _sqlite.State; } }

        public override void ChangeDatabase(string databaseName)
        {
            _sqlite.ChangeDatabase(databaseName);
        }

        public override void Open()
        {
            _sqlite.Open();
        }

        public override void Close()
        {
            _sqlite.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return _sqlite.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return _sqlite.CreateCommand();
        }
    }
}
