namespace PrineVik.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Wisdor.DataAccess;

    /// <summary>
    /// Static facade over one IDataLayer shared by the whole process. Most query calls are
    /// serialised through lockHelper so only one thread talks to the connection at a time. The
    /// transaction methods below call the layer directly without taking the lock.
    /// </summary>
    public class DataAccessService
    {
        private static IDataLayer dataLayer;

        private static object lockHelper = new object();

        /// <summary>
        /// Set only by Initialize, and only when creating and opening the layer did not throw. It
        /// stays null until then.
        /// </summary>
        private static string connectionString;

        public static IDataLayer DataLayerInstance
        {
            get
            {
                return dataLayer;
            }
        }

        public static string ConnectionString
        {
            get
            {
                return connectionString;
            }
        }

        /// <summary>
        /// This is the path part of the connection string. It throws NullReferenceException until
        /// Initialize has stored a connection string.
        /// </summary>
        public static string DBFilePath
        {
            get
            {
                return FilterConnectionString(ConnectionString);
            }
        }

        /// <summary>
        /// SQLite繁忙处理回调
        /// </summary>
        public delegate int CallBack(IntPtr hwnd, int lParam);

        /// <summary>
        /// Binds to the native sqlite3.dll export by name. The DLL must be loadable from the
        /// process search path when this is called.
        /// </summary>
        [DllImport("sqlite3.dll", EntryPoint = "sqlite3_busy_handler")]
        internal static extern int sqlite3_busy_handler(IntPtr db, CallBack x, IntPtr context);

        /// <summary>
        /// Returns the value of the first "Data Source=" entry. The key is matched
        /// case-insensitively with surrounding spaces trimmed, and the value keeps its original
        /// case. Example: "Data Source=C:\App\Default.db;Pooling=True;" gives "C:\App\Default.db".
        /// Returns null when no such entry exists.
        /// </summary>
        public static string FilterConnectionString(string ConnectionString)
        {
            string[] tempconnString = ConnectionString.Split(';');
            foreach (string item in tempconnString)
            {
                if (item.Trim().ToLower().StartsWith("data source="))
                {
                    // 12 is the length of "data source=".
                    return item.Trim().Substring(12, item.Trim().Length - 12);
                }
            }

            return null;
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public static DBTypes DBType
        {
            // Dereferences dataLayer, so this throws until Initialize has created it.
            get
            {
                return (DBTypes)dataLayer.DatabaseType;
            }
        }

        #region Initialize
        /// <summary>
        /// 如果想指定其他数据库类型，可以通过重载指定参数DBType databaseType来指定
        /// </summary>
        /// <param name="connectionString">The connection string to use to connect to the database.</param>
        /// <returns></returns>
        public static bool Initialize(string connectionString, DBTypes databaseType)
        {
            // Only a null string is rejected here. Any other failure is logged and reported as
            // false rather than thrown.
            if (connectionString == null)
                throw new ArgumentNullException("connectionString");

            bool isConnected = false;
            try
            {
                DatabaseTypes dbType = (DatabaseTypes)databaseType;
                dataLayer = DataLayer.GetInstance(dbType, connectionString);
                // The string is stored only if Open returns, even when Open returns false. If Open
                // throws, the string is not stored, but dataLayer still holds the new instance.
                isConnected = dataLayer.Open();
                DataAccessService.connectionString = connectionString;
            }
            catch (Exception ex)
            {
                LogService.Error(string.Format("ConnectionString:{0},Error{1}", connectionString, ex.Message));
            }

            return isConnected;
        }

        /// <summary>
        /// 获取数据集表Schema
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDBTableInfo()
        {
            // Assumes the layer wraps a SQLiteConnection. Any other connection type throws
            // InvalidCastException here.
            return ((System.Data.SQLite.SQLiteConnection)dataLayer.Connection).GetSchema("TABLES");
        }
        #endregion

        #region ExecuteDataReader
        /// <summary>
        /// Executes SQL and returns a datareader.
        /// </summary>
        /// <returns></returns>
        public static IDataReader ExecuteDataReader(CommandBehavior behavior)
        {
            // The lock covers only the call that creates the reader, not reading from it
            // afterwards.
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataReader(behavior);
            }
        }

        /// <summary>
        /// Executes SQL and returns a datareader.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <returns></returns>
        public static IDataReader ExecuteDataReader(string sql)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataReader(sql);
            }
        }

        /// <summary>
        /// Executes SQL and returns a datareader.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <param name="behavior">The behavior to use when executing and accessing the returned datareader.</param>
        /// <returns></returns>
        public static IDataReader ExecuteDataReader(string sql, CommandBehavior behavior)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataReader(sql, behavior);
            }
        }

        /// <summary>
        /// Executes SQL and returns a datareader.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <param name="parameters">The parameters used when executing the SQL.</param>
        /// <returns></returns>
        public static IDataReader ExecuteDataReader(string sql, params object[] parameters)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataReader(sql, parameters);
            }
        }

        /// <summary>
        /// Executes SQL and returns a datareader.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <param name="behavior">The behavior to use when executing and accessing the returned datareader.</param>
        /// <param name="parameters">The parameters used when executing the SQL.</param>
        /// <returns></returns>
        public static IDataReader ExecuteDataReader(string sql, CommandBehavior behavior, params object[] parameters)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataReader(sql, behavior, parameters);
            }
        }
        #endregion

        #region ExecuteDataSet
        /// <summary>
        /// Executes SQL and returns a dataset.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(string sql)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataSet(sql);
            }
        }

        /// <summary>
        /// Executes SQL and returns a dataset.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <param name="parameters">The parameters used when executing the SQL.</param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(string sql, params object[] parameters)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataSet(sql, parameters);
            }
        }
        #endregion

        #region ExecuteDataTable
        /// <summary>
        ///  Executes SQL and returns a datatable.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(string sql)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataTable(sql);
            }
        }

        /// <summary>
        ///  Executes SQL and returns a datatable.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <param name="parameters">The parameters used when executing the SQL.</param>
        /// <returns></returns>
        public static DataTable ExecuteDataTable(string sql, params object[] parameters)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteDataTable(sql, parameters);
            }
        }
        #endregion

        #region ExecuteNonQuery
        /// <summary>
        /// Executes SQL that does not return any data, such as update queries.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <returns></returns>
        public static bool ExecuteNonQuery(string sql)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// 提交List集合
        /// </summary>
        /// <param name="sqlList"></param>
        /// <returns></returns>
        public static bool ExecuteNonQuery(List<string> sqlList)
        {
            // All statements run in one transaction. Any exception rolls everything back and is
            // rethrown, so this overload returns true or throws, never false. An empty list
            // commits an empty transaction.
            lock (lockHelper)
            {
                try
                {
                    dataLayer.BeginTransaction();
                    foreach (var item in sqlList)
                    {
                        dataLayer.ExecuteNonQuery(item);
                    }

                    dataLayer.CommitTransaction();
                }
                catch
                {
                    dataLayer.RollbackTransaction();
                    throw;
                }

                return true;
            }
        }

        /// <summary>
        /// Executes SQL that does not return any data, such as update queries.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <param name="parameters">The parameters used when executing the SQL.</param>
        /// <returns></returns>
        public static bool ExecuteNonQuery(string sql, params object[] parameters)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteNonQuery(sql, parameters);
            }
        }
        #endregion

        #region ExecuteScalar
        /// <summary>
        /// Executes SQL and returns the first value of the first record returned.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <returns></returns>
        public static object ExecuteScalar(string sql)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteScalar(sql);
            }
        }

        /// <summary>
        /// Executes SQL and returns the first value of the first record returned.
        /// </summary>
        /// <param name="sql">The SQL to execute.</param>
        /// <param name="parameters">The parameters used when executing the SQL.</param>
        /// <returns></returns>
        public static object ExecuteScalar(string sql, params object[] parameters)
        {
            lock (lockHelper)
            {
                return dataLayer.ExecuteScalar(sql, parameters);
            }
        }
        #endregion

        #region Transaction
        /// <summary>
        /// Starts a transaction in the database.
        /// </summary>
        public static void BeginTransaction()
        {
            // Not guarded by lockHelper. Begin, Commit and Rollback rely on the caller to pair
            // them on one thread.
            dataLayer.BeginTransaction();
        }

        /// <summary>
        /// Starts a transaction in the database.
        /// </summary>
        public static void BeginTransaction(IsolationLevel il)
        {
            dataLayer.BeginTransaction(il);
        }

        /// <summary>
        /// Commits the transaction in the database.
        /// </summary>
        public static void CommitTransaction()
        {
            dataLayer.CommitTransaction();
        }

        /// <summary>
        /// Rollbacks the transaction in the database.
        /// </summary>
        public static void RollbackTransaction()
        {
            dataLayer.RollbackTransaction();
        }
        #endregion

        #region SaveData
        /// <summary>
        /// 在事务中处理一组Sql命令。
        /// </summary>
        /// <param name="commands"></param>
        /// <returns></returns>
        public static bool SaveData(string[] commands)
        {
            lock (lockHelper)
            {
                return dataLayer.SaveData(commands);
            }
        }

        /// <summary>
        /// 在事务中处理一个Sql命令和一组参数
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static bool SaveData(string command, List<List<object>> parameters)
        {
            // Runs the same command once per parameter row, e.g. three rows give three executions
            // in one transaction. An empty list commits nothing and returns true. Exceptions roll
            // back and rethrow.
            lock (lockHelper)
            {
                try
                {
                    dataLayer.BeginTransaction();
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        dataLayer.ExecuteNonQuery(command, parameters[i].ToArray());
                    }

                    dataLayer.CommitTransaction();
                }
                catch
                {
                    dataLayer.RollbackTransaction();
                    throw;
                }

                return true;
            }
        }

        /// <summary>
        /// 在事务中处理一组Sql命令和一组参数集合.
        /// </summary>
        /// <param name="commands">The SQl statements.</param>
        /// <param name="parameters">The parameter collection.</param>
        /// <returns></returns>
        public static bool SaveData(string[] commands, List<List<object>> parameters)
        {
            lock (lockHelper)
            {
                try
                {
                    dataLayer.BeginTransaction();
                    // commands[i] is paired with parameters[i]. parameters needs at least
                    // commands.Length rows, or the index throws and the whole batch rolls back.
                    // Extra rows are ignored.
                    for (int i = 0; i < commands.Length; i++)
                    {
                        dataLayer.ExecuteNonQuery(commands[i], parameters[i].ToArray());
                    }

                    dataLayer.CommitTransaction();
                }
                catch
                {
                    dataLayer.RollbackTransaction();
                    throw;
                }

                return true;
            }
        }

        /// <summary>
        /// 在事务中处理一组Sql命令和一组参数集合.
        /// </summary>
        /// <param name="commands">Sql命令集合</param>
        /// <returns>成功:true; 失败：false</returns>
        public static bool SaveData(DataAccessCommands commands)
        {
            // Despite the summary, failure is logged, rolled back and rethrown. This method only
            // ever returns true.
            lock (lockHelper)
            {
                try
                {
                    dataLayer.BeginTransaction();
                    foreach (DataAccessCommand command in commands)
                    {
                        // Commands without parameters are also written to the info log;
                        // parameterised ones are not.
                        if (command.Parameters != null)
                        {
                            dataLayer.ExecuteNonQuery(command.Command, command.Parameters);
                        }
                        else
                        {
                            dataLayer.ExecuteNonQuery(command.Command);
                            LogService.Info(command.Command);
                        }
                    }

                    dataLayer.CommitTransaction();
                }
                catch (Exception ex)
                {
                    dataLayer.RollbackTransaction();
                    LogService.Error(ex.Message);
                    throw;
                }

                return true;
            }
        }
        #endregion

        #region Update, Delete, Insert
        /// <summary>
        /// 实现DataTable的批量更新
        /// </summary>
        /// <param name="table"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static int Update(DataTable table, string tableName, params string[] primaryKeys)
        {
            lock (lockHelper)
            {
                return dataLayer.Update(table, tableName, primaryKeys);
            }
        }
        #endregion

        #region Dispose Connection
        /// <summary>
        /// Clears the instance. Afterwards Reconnect returns false, and every other call throws
        /// NullReferenceException until Initialize runs again.
        /// </summary>
        public static void Dispose()
        {
            if (dataLayer != null)
            {
                dataLayer.Dispose();
                dataLayer = null;
            }
        }

        /// <summary>
        /// Close connection
        /// </summary>
        public static void Close()
        {
            // Closes the connection but keeps the instance, so Reconnect can reopen the same
            // connection.
            if (dataLayer != null)
                dataLayer.Close();
        }

        /// <summary>
        /// Reconnect database server.
        /// </summary>
        public static bool Reconnect()
        {
            if (dataLayer != null)
                return dataLayer.Open();

            return false;
        }
        #endregion

        /// <summary>
        /// SQLite繁忙回调：繁忙时等待后继续执行
        /// </summary>
        /// <param name="ptr"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static int Sqlite3_Busy_CallBack(IntPtr ptr, int count)
        {
            // 繁忙中就sleep然后再执行命令
            Thread.Sleep(100);

            // Under sqlite3_busy_handler a nonzero return tells SQLite to retry, so together with
            // the 100 ms sleep this waits without limit. Returning 0 would end the wait with
            // SQLITE_BUSY. count is ignored.
            return 1;
        }
    }
}
