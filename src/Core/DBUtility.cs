/*
 * Builds SQL literal text from .NET values, copies data between objects and DataTables, and runs a
 * few SQLite table-maintenance steps. The Quote methods turn strings, dates and booleans into text
 * that can be pasted into SQL; DBNull and null strings become the bare word null.
 * ConvertDataByType picks among the Quote methods by a column's .NET type. The DataTable helpers
 * match public property names to column names. CreateTempTable, ReplaceTable and ReturnDBChanges
 * run statements through DataAccessService and read SQLite's own catalogue and Changes() function.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using PrineVik.Core.Services;
using System.Reflection;

namespace PrineVik.Core
{
    public class DBUtility
    {
        /// <summary>
        /// Written unquoted into SQL, so it reads as the SQL null keyword, not as the text null.
        /// </summary>
        public const string NULL_VALUE = "null";
        /// <summary>
        /// Zero-padded with the largest unit first, so stored values sort as text in the same order
        /// as the times they hold.
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public static readonly DateTime MIN_DATE = new DateTime(1900, 1, 1);

        public static bool IsDBNull(object obj)
        {
            // Only DBNull.Value counts; a plain null reference returns false.
            if (obj == DBNull.Value)
                return true;

            return false;
        }

        public static string TransferString(string s)
        {
            // Doubles each single quote but adds no enclosing quotes, so the result belongs inside
            // a literal the caller quotes itself; for example it's becomes it''s.
            return s.Replace("'", "''");
        }

        //guardar as cadenas na base de dados entre plicas
        public static string QuoteString(string s)
        {
            // A null string becomes the unquoted null keyword rather than an empty literal.
            if (s == null)
                return NULL_VALUE;

            // The extra 25 characters are only a starting capacity for the doubled and enclosing
            // quotes; the builder grows if more are needed.
            int capacity = s.Length + 25;
            StringBuilder builder = new StringBuilder(capacity);
            builder.Append("'");
            // Doubling each quote is how SQL escapes it inside a literal, so it's comes out as
            // 'it''s'.
            builder.Append(s.Replace("'", "''"));
            builder.Append("'");

            return builder.ToString();
        }

        public static string QuoteString(object s)
        {
            if (s == DBNull.Value)
                return NULL_VALUE;

            // The as cast yields null for anything that is not a string, so an int passed here
            // comes back as the null keyword, not as its text.
            return QuoteString(s as string);
        }

        public static string QuoteDate(DateTime datetime)
        {
            // The date is formatted with DATETIME_FORMAT and then quoted like any string, so it
            // reaches SQL as a text literal.
            return QuoteString(datetime.ToString(DATETIME_FORMAT));
        }

        public static string QuoteBoolean(bool boolValue)
        {
            // Booleans are written as unquoted 1 or 0, not as true or false.
            return boolValue == true ? "1" : "0";
        }

        public static string QuoteBoolean(object boolValue)
        {
            if (boolValue == DBNull.Value)
                return NULL_VALUE;

            // Convert.ToBoolean accepts bool, numbers (nonzero is true) and the strings True or
            // False; other text such as yes throws FormatException.
            return QuoteBoolean(Convert.ToBoolean(boolValue));
        }

        /// <summary>
        /// By Database Isnull or Ifnull
        /// </summary>
        public static string IsNull(DBTypes dbType)
        {
            // SQLite names its null-replacing function IfNull; every other DBTypes value gets
            // IsNull.
            switch (dbType)
            {
                case DBTypes.SQLite:
                    return "IfNull";
                default:
                    return "IsNull";
            }
        }

        //填充DataTable
        public static void FillDataTable(DataTable srcTable, DataTable destTable)
        {
            DataRow destRow;
            foreach (DataRow srcRow in srcTable.Rows)
            {
                destRow = destTable.NewRow();
                foreach (DataColumn column in srcTable.Columns)
                {
                    // Columns are matched by name only: source columns missing from the
                    // destination are skipped, and destination-only columns keep their defaults.
                    if (destTable.Columns.Contains(column.ColumnName))
                    {
                        destRow[column.ColumnName] = srcRow[column.ColumnName];
                    }
                }
                // Rows are appended, so rows already in destTable stay.
                destTable.Rows.Add(destRow);
            }
        }
        //根据DataRow和结构复制出一个新的DataRow
        public static DataRow CopyRow(DataRow srcRow)
        {
            // NewRow gives a detached row with the same columns; it is not in the table until the
            // caller adds it.
            DataRow row = srcRow.Table.NewRow();
            foreach (DataColumn column in srcRow.Table.Columns)
            {
                row[column.ColumnName] = srcRow[column.ColumnName];
            }
            return row;
        }

        /// <summary>
        /// 将IList转换为Table
        /// </summary>
        /// <typeparam name="T">元素类型</typeparam>
        /// <param name="objects">要转换的IList</param>
        /// <returns>转换后的对象</returns>
        public static DataTable ConvertToDataTable<T>(IList<T> objects)
        {
            //创建一个
            DataTable dt = new DataTable(typeof(T).Name);
            DataColumn column;
            DataRow row;

            // Only public instance properties become columns and values; fields are ignored.
            PropertyInfo[] myPropertyInfo = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            //第一步 创建表结构
            foreach (PropertyInfo pi in myPropertyInfo)
            {
                // Guards against a second property with the same name, such as one hidden with new
                // in a derived type. A DataColumn takes no Nullable type, so int? becomes int.
                if (dt.Columns[pi.Name] == null)
                {
                    column = new DataColumn(pi.Name, Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType);
                    dt.Columns.Add(column);
                }
            }

            // A null or empty list still returns the table with its columns, so callers get the
            // schema either way.
            if (objects == null || objects.Count == 0)
            {
                return dt;
            }

            //填充内容
            foreach (T obj in objects)
            {
                // Null elements are skipped, so the row count can be lower than objects.Count.
                if (obj == null) continue;
                row = dt.NewRow();
                foreach (PropertyInfo pi in myPropertyInfo)
                {
                    // The DataRow takes DBNull.Value, not null, for a missing value.
                    row[pi.Name] = pi.GetValue(obj, null) ?? DBNull.Value;
                }
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// 通用的方法
        /// 在指定的pos处插入一行数据
        /// </summary>
        public static void InsertToDataTable<T>(DataTable dt, T obj, int pos)
        {
            if (obj == null) return;
            DataRow row;

            PropertyInfo[] piFields = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            row = dt.NewRow();
            for (int i = 0, count = piFields.Length; i < count; ++i)
            {
                PropertyInfo pi = piFields[i];
                string name = pi.Name;
                // Properties without a matching column are skipped, and columns without a matching
                // property keep their defaults.
                if (dt.Columns[name] != null)
                {
                    row[name] = pi.GetValue(obj, null) ?? DBNull.Value;
                }
            }

            // InsertAt puts the row at index pos; a pos past the last row appends it.
            dt.Rows.InsertAt(row, pos);
        }

        // 转换到.NET DayOfWeek
        public static DayOfWeek GetDayOfWeek(int  dayOfWeek)
        {
            switch (dayOfWeek)
            {
                // 7 maps to Sunday; other values are cast directly, so 0 is also Sunday and 1 to 6
                // are Monday to Saturday.
                case 7:
                    return DayOfWeek.Sunday;
            }

            return (DayOfWeek)dayOfWeek;
        }

        /// <summary>
        /// 追加一行到数据表后面
        /// </summary>
        public static void AppendToDataTable<T>(DataTable dt, T obj)
        {
            // Passing the current row count as the position puts the new row after the last one.
            int dataCount = dt.Rows.Count;
            InsertToDataTable<T>(dt, obj, dataCount);
        }

        /// <summary>
        /// 判断指定的datatable中是否存在此row对象
        /// </summary>
        public static bool ContainsRow(DataTable table, DataRow row)
        {
            foreach (DataRow dataRow in table.Rows)
            {
                // DataRow does not override ==, so this is a reference check: a copy made by
                // CopyRow with identical values is not found.
                if (dataRow == row)
                    return true;
            }
            return false;
        }

        public static string CreateTempTable(string tableName)
        {
            // The new name is the source name, an underscore and a twelve-digit yyMMddHHmmss stamp
            // from the local clock.
            string tempTableName = string.Format("{0}_{1}", tableName, DateTime.Now.ToString("yyMMddHHmmss"));
            // sqlite_master holds the CREATE TABLE text that SQLite kept for the table.
            string querySql = string.Format("select sql from sqlite_master where type='table' and name={0}", QuoteString(tableName));
            string createSql = DataAccessService.ExecuteScalar(querySql).ToString();
            // The statement is split at the first parenthesis: left holds the header with the
            // table name, and right holds everything from the parenthesis on.
            string left = createSql.Substring(0, createSql.IndexOf('('));
            string right = createSql.Substring(left.Length, createSql.Length - left.Length);
            // Only the header is lowercased and renamed, so column definitions keep their case;
            // for example CREATE TABLE Plu (Id ...) becomes create table plu_<stamp> (Id ...).
            left = left.ToLower().Replace(tableName.ToLower(), tempTableName.ToLower());
            createSql = left + right;
            // Running the rewritten statement creates an empty table with the same columns under
            // the new name.
            DataAccessService.ExecuteNonQuery(createSql);
            return tempTableName;
        }

        public static string RenameTableCommandText(string oldName, string newName)
        {
            // Both names go into the text unquoted.
            return string.Format("alter table {0} Rename to {1}", oldName, newName);
        }

        public static int ReturnDBChanges()
        {
            // Changes() is SQLite's count of rows changed by the latest INSERT, UPDATE or DELETE
            // on the connection that runs this query; any change yields 0 and none yields -4.
            string cmdText = string.Format("Select case when Changes() > 0 then 0 else -4 end As RtnVal");
            using (IDataReader reader = DataAccessService.ExecuteDataReader(cmdText))
            {
                if (reader.Read())
                {
                    return UnboxingUtility.Unbox(reader["RtnVal"], 0);
                }
            }
            // Reached only when the reader returns no row.
            return 0;
        }

        public static bool ReplaceTable(string tmpTableName, string table)
        {
            List<string> sqlArray = new List<string>();
            // The drop comes first so the name is free when the temporary table is renamed to it.
            sqlArray.Add("drop table " + table);
            sqlArray.Add(RenameTableCommandText(tmpTableName, table));
            // Both statements go to SaveData in one call, and its result is returned unchanged.
            return DataAccessService.SaveData(sqlArray.ToArray());
        }

        public static string ConvertDataByType(Type type, object value)
        {
            if (value == DBNull.Value)
                return NULL_VALUE;

            // For values that are not strings this yields the null keyword; the branches below
            // replace it for the listed types.
            string content = DBUtility.QuoteString(value);
            if (type == typeof(DateTime))
            {
                // If IsDateTime rejects the text, the result of the earlier QuoteString call
                // stays.
                if (UnboxingUtility.IsDateTime(value.ToString()))
                    content = DBUtility.QuoteDate(Convert.ToDateTime(value));
            }
            else if (type == typeof(decimal) ||
                type == typeof(float) || type == typeof(double) ||
                type == typeof(int) || type == typeof(short) || type == typeof(long))
            {
                // Numbers stay unquoted, and a comma decimal separator becomes a dot, so 3,5
                // written under a comma culture reaches SQL as 3.5.
                content = value.ToString().Replace(',', '.');
            }
            else if (type == typeof(bool))
            {
                content = QuoteBoolean(value);
            }
            else if (type == typeof(string))
            {
                content = QuoteString(value);
            }
            return content;
        }
    }
}
