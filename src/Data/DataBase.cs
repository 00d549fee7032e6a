/*
 * Base data-access class for one table: subclasses set tableName, primaryKey and primaryKeys in
 * their constructors, and every query and save here reads those fields. Reads go Query, then
 * QueryFromDB(), then QueryFromDB(keys), which runs a select through DataAccessService and then
 * marks the key columns on the result with CreatePrimaryKey. Saves take one of three routes:
 * Update(DataTable) builds one replace-into statement per row, SaveData sends prebuilt command
 * batches, and the other Update overloads hand the table and key names to
 * DataAccessService.Update. A failed query is logged and gives a null result instead of an
 * exception.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using PrineVik.Core.Services;
using PrineVik.Core;

namespace PrineVik.Data
{
    /// <summary>
    /// 数据操作类。
    /// </summary>
    public class DataBase
    {
        /// <summary>
        /// 表名称。
        /// </summary>
        protected string tableName = null;

        /// <summary>
        /// 主键。
        /// </summary>
        protected string primaryKey = null;

        /// <summary>
        /// 主键组。
        /// </summary>
        protected string[] primaryKeys = null;

        /// <summary>
        /// 获取表名称。
        /// </summary>
        public string TableName
        {
            get
            {
                return tableName;
            }
        }
        /// <summary>
        /// 查询的数据并返回。
        /// </summary>
        /// <returns>数据库中所有数据。</returns>
        public virtual DataTable Query()
        {
            return QueryFromDB();
        }

        /// <summary>
        /// 获取表数据。
        /// </summary>
        /// <returns></returns>
        protected virtual DataTable QueryFromDB()
        {
            // Passing an empty list rather than null matters, because the overload reads
            // keyList.Count and so selects the whole table with no where clause.
            return QueryFromDB(new List<string>());
        }

        /// <summary>
        /// 通过主键查询数据。
        /// </summary>
        /// <param name="keyList">待查询的主键列表。</param>
        /// <returns>所有待查询的数据。</returns>
        protected virtual DataTable QueryFromDB(List<string> keyList)
        {
            // Any exception from the select or from setting the key is logged by its message only,
            // and the method then returns null, so callers must check for null. This includes a
            // duplicate value in the key columns.
            try
            {
                DataTable dt = null;
                if (keyList.Count == 0)                
                    dt = DataAccessService.ExecuteDataTable(String.Format("Select * from {0}", this.TableName));
                else
                {
                    // With primaryKey ID and keys a and b'c, this runs Select * from T where ID in
                    // ('a','b''c'). Keys are always compared as quoted strings.
                    dt = DataAccessService.ExecuteDataTable(String.Format("Select * from {0} where {1} in {2}", this.TableName, primaryKey, GetKeyFilterString(keyList)));
                }
                CreatePrimaryKey(dt);
                return dt;
            }
            catch (Exception ex)
            {
                LogService.Error(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 获取键值查询的语句结尾。
        /// </summary>
        /// <param name="keyList">键值列表。</param>
        /// <returns>以 ) 结尾的语句。</returns>
        protected string GetKeyFilterString(List<String> keyList)
        {
            // QueryFromDB never reaches this with an empty list, because it takes the unfiltered
            // branch first.
            if (keyList.Count == 0)
                return String.Empty;
            string filter = "(";
            foreach (string key in keyList)
            {
                // Each key is quoted and its single quotes are doubled, and a null key becomes ''.
                // For keys 1 and O'k the loop builds ('1','O''k', and the trailing comma is
                // removed before the closing bracket is added.
                filter += String.Format("'{0}',", (key ?? String.Empty).Replace("'", "''"));
            }
            filter = filter.TrimEnd(',');
            filter += ")";
            return filter;
        }

        /// <summary>
        /// 设置主键。
        /// </summary>
        /// <param name="data"></param>
        protected void CreatePrimaryKey(DataTable data)
        {
            // primaryKeys wins when it is set, and a non-null but empty array leaves the table
            // without a key without consulting primaryKey. Only when primaryKeys is null is the
            // single primaryKey used, and only if it is non-empty.
            if (primaryKeys != null)
            {
                int count = primaryKeys == null ? 0 : primaryKeys.Length;
                if (count > 0)
                {
                    DataColumn[] primaryColumns = new DataColumn[primaryKeys.Length];

                    for (int i = 0; i < count; i++)
                    {
                        primaryColumns[i] = data.Columns[primaryKeys[i]];
                    }
                    data.PrimaryKey = primaryColumns;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(primaryKey))
                    data.PrimaryKey = new DataColumn[] { data.Columns[primaryKey] };
            }
        }

        /// <summary>
        /// 更新数据到数据库。
        /// </summary>
        /// <param name="table">待保存的数据。</param>
        public virtual int Update(DataTable table)
        {
            // The whole statement array goes to DataAccessService.SaveData at once, and the result
            // is 1 when that call reports success and 0 otherwise.
            string[] sql = Channel_Sql(table);
            if (DataAccessService.SaveData(sql))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public virtual int SaveData(Dictionary<int,DataAccessCommands> commands)
        {
            // Batches run in dictionary enumeration order. At the first batch the service rejects,
            // the failure is logged and no later batch is sent.
            foreach (var item in commands)
            {
                
                if (!DataAccessService.SaveData(item.Value))
                {
                    LogService.Error("数据写入失败");
                    break; 
                }
            }
            return 1;
        }
        

        public virtual DataTable GetColumn()
        {
            // The where 1=0 clause matches no rows, so the result carries only the table's column
            // schema. Channel_Sql uses it to drop columns the database table lacks.
            string sql = string.Format("select * from {0} where 1=0",tableName);
            DataTable tb = DataAccessService.ExecuteDataTable(sql);
            tb.TableName = tableName;
            return tb;
        }
        private string[] Channel_Sql(DataTable dt)
        { 
            // There is one slot per row, so an empty table gives an empty array.
            string[] channel_sql = new string[dt.Rows.Count];//创建返回值

            DataTable tb = GetColumn();
            //修改sql
            StringBuilder channel_sql_stub1 = new StringBuilder();
            channel_sql_stub1.Append("replace into " + tableName + "(");
            // This loop and the values loop below skip the same columns, which keeps the names and
            // the values aligned by position.
            foreach (DataColumn col in dt.Columns)
            {
                if (!tb.Columns.Contains(col.ColumnName))
                { continue; }
                channel_sql_stub1.Append(col.ColumnName + ",");
            }
            channel_sql_stub1.Remove(channel_sql_stub1.Length - 1, 1);
            channel_sql_stub1.Append(")" + " values");
            int i = 0;
            //修改values
            foreach (DataRow dr in dt.Rows)
            {
                //values
                StringBuilder channel_sql_stub2 = new StringBuilder();
                channel_sql_stub2.Append("(");
                foreach (DataColumn col in dt.Columns)
                {
                    if (!tb.Columns.Contains(col.ColumnName))
                    { continue; }
                    // long columns are written unquoted, and empty text, which is also what DBNull
                    // gives, becomes 0. Every other type is quoted with its single quotes doubled.
                    // For schema columns Qty (long) and Note and a row holding DBNull and O'k, the
                    // statement is replace into T(Qty,Note) values(0,'O''k').
                    if (col.DataType == typeof(long))
                    {
                        channel_sql_stub2.Append((String.IsNullOrEmpty(dr[col.ColumnName].ToString()) ? "0" : dr[col.ColumnName].ToString()) + ",");
                    }
                    else
                    {
                        channel_sql_stub2.Append("'" + dr[col.ColumnName].ToString().Replace("'", "''") + "',");
                    }
                }
                channel_sql_stub2.Remove(channel_sql_stub2.Length - 1, 1);
                channel_sql_stub2.Append(")");
                //拼装成一个replace into values
                channel_sql[i] = channel_sql_stub1.ToString() + channel_sql_stub2.ToString();
                i++;
            }
            return channel_sql;
        }

        /// <summary>
        /// 更新数据到数据库。
        /// </summary>
        /// <param name="table">待保存的数据。</param>
        /// <param name="useCache">上传SQL是否保存。</param>
        public virtual int Update(DataTable table, bool useCache)
        {
            // primaryKeys takes precedence. Otherwise the single primaryKey is wrapped in a
            // one-element array, even if it is null.
            if (primaryKeys != null)
            {
                return Update(table, tableName, useCache, primaryKeys);
            }
            else
            {
                return Update(table, tableName, useCache, new string[] { primaryKey });
            }
        }

        /// <summary>
        /// 更新数据到数据库。
        /// </summary>
        /// <param name="table">待保存的数据。</param>
        /// <param name="tableName">待保存表名。</param>
        /// <param name="primaryKeys">主键组。</param>
        public virtual int Update(DataTable table, string tableName, params string[] primaryKeys)
        {
            // This overload always passes true for useCache.
            return Update(table, tableName, true, primaryKeys);
        }



        /// <summary>
        /// 更新数据到数据库。
        /// </summary>
        /// <param name="table">待保存的数据。</param>
        /// <param name="tableName">待保存表名。</param>
        /// <param name="useCache">上传SQL是否保存。</param>
        /// <param name="primaryKeys">主键组。</param>
        public virtual int Update(DataTable table, string tableName, bool useCache, params string[] primaryKeys)
        {
            // DataAccessService.Update's return value is passed back unchanged.
            int actionStep = DataAccessService.Update(table, tableName, primaryKeys);
            return actionStep;
        }
    }
}
