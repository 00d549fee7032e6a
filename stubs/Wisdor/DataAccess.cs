// Stand-in for the outside Wisdor.DataAccess library: the data layer the editor talks to.
// Only SQLite is served; it hands on to System.Data.SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Wisdor.DataAccess
{
    /// <summary>
    /// Database kinds, with the same values as the editor's DBTypes; only SQLite is served.
    /// </summary>
    public enum DatabaseTypes
    {
        SQLite = 1 << 4
    }

    public interface IDataLayer : IDisposable
    {
        DatabaseTypes DatabaseType { get; }
        IDbConnection Connection { get; }
        bool Open();
        void Close();
        IDataReader ExecuteDataReader(CommandBehavior behavior);
        IDataReader ExecuteDataReader(string sql);
        IDataReader ExecuteDataReader(string sql, CommandBehavior behavior);
        IDataReader ExecuteDataReader(string sql, params object[] parameters);
        IDataReader ExecuteDataReader(string sql, CommandBehavior behavior, params object[] parameters);
        DataSet ExecuteDataSet(string sql);
        DataSet ExecuteDataSet(string sql, params object[] parameters);
        DataTable ExecuteDataTable(string sql);
        DataTable ExecuteDataTable(string sql, params object[] parameters);
        bool ExecuteNonQuery(string sql);
        bool ExecuteNonQuery(string sql, params object[] parameters);
        object ExecuteScalar(string sql);
        object ExecuteScalar(string sql, params object[] parameters);
        void BeginTransaction();
        void BeginTransaction(IsolationLevel il);
        void CommitTransaction();
        void RollbackTransaction();
        bool SaveData(string[] commands);
        int Update(DataTable table, string tableName, params string[] primaryKeys);
    }

    public static class DataLayer
    {
        public static IDataLayer GetInstance(DatabaseTypes type, string connectionString)
        {
            if (type != DatabaseTypes.SQLite)
                throw new NotSupportedException(type.ToString());
            return new SQLiteDataLayer(connectionString);
        }
    }

    /// <summary>
    /// One connection; commands join the open transaction. Parameters bind to ? in order.
    /// </summary>
    public class SQLiteDataLayer : IDataLayer
    {
        private readonly SQLiteConnection connection;
        private SQLiteTransaction transaction;
        private string lastSql;

        public SQLiteDataLayer(string connectionString)
        {
            // The Data Source path may be written with '\': it becomes this machine's separator.
            var builder = new SQLiteConnectionStringBuilder(connectionString);
            builder.DataSource = builder.DataSource.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            connection = new SQLiteConnection(builder.ConnectionString);
        }

        public DatabaseTypes DatabaseType { get { return DatabaseTypes.SQLite; } }

        public IDbConnection Connection { get { return connection; } }

        public bool Open()
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            return connection.State == ConnectionState.Open;
        }

        public void Close()
        {
            connection.Close();
        }

        private SQLiteCommand CreateCommand(string sql, object[] parameters)
        {
            lastSql = sql;
            SQLiteCommand command = new SQLiteCommand(sql, connection, transaction);
            if (parameters != null)
            {
                foreach (object value in parameters)
                    command.Parameters.Add(new SQLiteParameter { Value = value ?? DBNull.Value });
            }
            return command;
        }

        /// <summary>
        /// Runs the last SQL given to this layer again.
        /// </summary>
        public IDataReader ExecuteDataReader(CommandBehavior behavior) { return ExecuteDataReader(lastSql, behavior); }
        public IDataReader ExecuteDataReader(string sql) { return ExecuteDataReader(sql, CommandBehavior.Default); }
        public IDataReader ExecuteDataReader(string sql, CommandBehavior behavior) { return ExecuteDataReader(sql, behavior, null); }
        public IDataReader ExecuteDataReader(string sql, params object[] parameters) { return ExecuteDataReader(sql, CommandBehavior.Default, parameters); }

        public IDataReader ExecuteDataReader(string sql, CommandBehavior behavior, params object[] parameters)
        {
            return CreateCommand(sql, parameters).ExecuteReader(behavior);
        }

        public DataSet ExecuteDataSet(string sql) { return ExecuteDataSet(sql, null); }

        public DataSet ExecuteDataSet(string sql, params object[] parameters)
        {
            DataSet dataSet = new DataSet();
            using (SQLiteCommand command = CreateCommand(sql, parameters))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                adapter.Fill(dataSet);
            return dataSet;
        }

        public DataTable ExecuteDataTable(string sql) { return ExecuteDataTable(sql, null); }

        public DataTable ExecuteDataTable(string sql, params object[] parameters)
        {
            DataTable table = new DataTable();
            using (SQLiteCommand command = CreateCommand(sql, parameters))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                adapter.Fill(table);
            return table;
        }

        public bool ExecuteNonQuery(string sql) { return ExecuteNonQuery(sql, null); }

        public bool ExecuteNonQuery(string sql, params object[] parameters)
        {
            using (SQLiteCommand command = CreateCommand(sql, parameters))
                command.ExecuteNonQuery();
            return true;
        }

        public object ExecuteScalar(string sql) { return ExecuteScalar(sql, null); }

        public object ExecuteScalar(string sql, params object[] parameters)
        {
            using (SQLiteCommand command = CreateCommand(sql, parameters))
                return command.ExecuteScalar();
        }

        public void BeginTransaction() { transaction = connection.BeginTransaction(); }

        public void BeginTransaction(IsolationLevel il) { transaction = connection.BeginTransaction(il); }

        public void CommitTransaction()
        {
            transaction.Commit();
            transaction = null;
        }

        public void RollbackTransaction()
        {
            if (transaction != null)
                transaction.Rollback();
            transaction = null;
        }

        /// <summary>
        /// Runs the commands in one transaction; on a failure none of them stays written.
        /// </summary>
        public bool SaveData(string[] commands)
        {
            try
            {
                BeginTransaction();
                foreach (string sql in commands)
                    ExecuteNonQuery(sql);
                CommitTransaction();
                return true;
            }
            catch (Exception)
            {
                RollbackTransaction();
                return false;
            }
        }

        /// <summary>
        /// Writes the table's added, changed and deleted rows to tableName, rows found by the keys,
        /// in one transaction; the table then accepts its changes. Returns the rows written.
        /// </summary>
        public int Update(DataTable table, string tableName, params string[] primaryKeys)
        {
            string[] columns = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            string keyFilter = string.Join(" and ", primaryKeys.Select(k => k + "=?"));
            int count = 0;
            BeginTransaction();
            try
            {
                foreach (DataRow row in table.Rows)
                {
                    string sql;
                    List<object> values = new List<object>();
                    switch (row.RowState)
                    {
                        case DataRowState.Added:
                            sql = string.Format("insert into {0}({1}) values({2})", tableName, string.Join(",", columns),
                                string.Join(",", columns.Select(c => "?")));
                            values.AddRange(columns.Select(c => row[c]));
                            break;
                        case DataRowState.Modified:
                            sql = string.Format("update {0} set {1} where {2}", tableName,
                                string.Join(",", columns.Select(c => c + "=?")), keyFilter);
                            values.AddRange(columns.Select(c => row[c]));
                            values.AddRange(primaryKeys.Select(k => row[k, DataRowVersion.Original]));
                            break;
                        case DataRowState.Deleted:
                            sql = string.Format("delete from {0} where {1}", tableName, keyFilter);
                            values.AddRange(primaryKeys.Select(k => row[k, DataRowVersion.Original]));
                            break;
                        default:
                            continue;
                    }
                    using (SQLiteCommand command = CreateCommand(sql, values.ToArray()))
                        count += command.ExecuteNonQuery();
                }
                CommitTransaction();
            }
            catch
            {
                RollbackTransaction();
                throw;
            }
            table.AcceptChanges();
            return count;
        }

        public void Dispose()
        {
            RollbackTransaction();
            connection.Dispose();
        }
    }
}
