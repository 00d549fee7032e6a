/*
 * Tests the database access layer in PrineVik.Core against a database that each test first makes
 * with Ui.NewDatabase, some with the TWO_GROUPS seed. The tests cover queries with and without ?
 * parameters, batch writes that must leave no rows when any statement fails, writing back a
 * DataTable keyed by a column, closing and reconnecting, replacing a table with a temp copy,
 * turning a list into a table, and a multithreaded insert run. Each test reaches the database only
 * through the static DataAccessService and DBUtility, so each depends on the database its own
 * setup call made. Count is the shared helper for reading row counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using PrineVik.Core;
using PrineVik.Core.Services;
using Xunit;

namespace HotKeyEditor.Tests
{
    public class DataAccessTests
    {
        /// <summary>
        /// Casts the scalar to long, the type the asserts here also expect from SQLite integer
        /// results such as max(ID).
        /// </summary>
        private static long Count(string table)
        {
            return (long)DataAccessService.ExecuteScalar("select count(*) from " + table);
        }

        [Fact]
        public void QueriesReturnRowsWithAndWithoutParameters()
        {
            // With the TWO_GROUPS seed, GroupTbl holds two rows (IDs 1 and 2, as the Update test
            // shows); this insert makes a third.
            Ui.NewDatabase(Ui.TWO_GROUPS);
            // The name with an apostrophe goes in as a parameter, not as SQL text, and is read
            // back by ID two asserts below.
            Assert.True(DataAccessService.ExecuteNonQuery("insert into GroupTbl values(?,?,?,?)", 3, "O'Neil", 1, 3));
            Assert.Equal(3, DataAccessService.ExecuteDataTable("select * from GroupTbl").Rows.Count);
            Assert.Equal("O'Neil", DataAccessService.ExecuteDataTable("select Name from GroupTbl where ID=?", 3).Rows[0][0]);
            Assert.Equal(3, DataAccessService.ExecuteDataSet("select * from GroupTbl").Tables[0].Rows.Count);
            Assert.Equal("Food", DataAccessService.ExecuteDataSet("select Name from GroupTbl where ID=?", 2).Tables[0].Rows[0][0]);
            Assert.Equal(3L, DataAccessService.ExecuteScalar("select max(ID) from GroupTbl"));
            Assert.Equal("Drinks", DataAccessService.ExecuteScalar("select Name from GroupTbl where ShowPosition=? and DepartmentID=?", 1, 1));
            using (IDataReader reader = DataAccessService.ExecuteDataReader("select Name from GroupTbl where ID>? order by ID", 1))
            {
                Assert.True(reader.Read());
                Assert.Equal("Food", reader.GetString(0));
            }
            using (IDataReader reader = DataAccessService.ExecuteDataReader("select count(*) from GroupTbl", CommandBehavior.SingleRow))
            {
                Assert.True(reader.Read());
                Assert.Equal(3L, reader.GetInt64(0));
            }
            // No SQL text is given here; the test only needs the reader to return at least one
            // row.
            using (IDataReader reader = DataAccessService.ExecuteDataReader(CommandBehavior.Default))
                Assert.True(reader.Read());
            Assert.Equal(DBTypes.SQLite, DataAccessService.DBType);
            // The table list from GetDBTableInfo is read through its TABLE_NAME column.
            Assert.Contains("GroupTbl", DataAccessService.GetDBTableInfo().Rows.Cast<DataRow>().Select(r => r["TABLE_NAME"].ToString()));
        }

        [Fact]
        public void EveryBatchFormWritesAllOrNothing()
        {
            // No seed, so VersionTb starts empty, as the count of 0 after the failing batches
            // shows.
            Ui.NewDatabase();
            string good = "insert into VersionTb values('1')";
            string bad = "insert into NoSuchTable values(1)";
            // Each batch form pairs a good insert with a failing one: the list form of
            // ExecuteNonQuery throws the SQLite error, while the string-array SaveData returns
            // false instead of throwing.
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => DataAccessService.ExecuteNonQuery(new List<string> { good, bad }));
            Assert.False(DataAccessService.SaveData(new[] { good, bad }));
            // The second parameter row has no value for the single ?, so that row fails after the
            // first one has been inserted.
            Assert.ThrowsAny<Exception>(() => DataAccessService.SaveData("insert into VersionTb values(?)", new List<List<object>> { new List<object> { "2" }, new List<object>() }));
            // Two statements with only one parameter list is expected to throw.
            Assert.ThrowsAny<Exception>(() => DataAccessService.SaveData(new[] { good, good }, new List<List<object>> { new List<object>() }));
            DataAccessCommands commands = new DataAccessCommands();
            commands.Add(good, null);
            commands.Add(bad, null);
            Assert.ThrowsAny<Exception>(() => DataAccessService.SaveData(commands));
            // None of the five failing batches left a row, so each form rolled back the good
            // insert it had already run.
            Assert.Equal(0L, Count("VersionTb"));

            Assert.True(DataAccessService.ExecuteNonQuery(new List<string> { good, good }));
            Assert.True(DataAccessService.SaveData(new[] { good }));
            Assert.True(DataAccessService.SaveData("insert into VersionTb values(?)", new List<List<object>> { new List<object> { "2" }, new List<object> { "3" } }));
            commands = new DataAccessCommands();
            commands.Add("insert into VersionTb values(?)", new object[] { "4" });
            Assert.True(DataAccessService.SaveData(commands));
            // 2 rows from the list, 1 from the array, 2 from the parameter rows and 1 from the
            // commands: 6.
            Assert.Equal(6L, Count("VersionTb"));

            DataAccessService.BeginTransaction();
            DataAccessService.ExecuteNonQuery(good);
            DataAccessService.RollbackTransaction();
            DataAccessService.BeginTransaction(IsolationLevel.Serializable);
            DataAccessService.ExecuteNonQuery(good);
            DataAccessService.CommitTransaction();
            // The rolled-back insert is not counted; only the committed one raises the total from
            // 6 to 7.
            Assert.Equal(7L, Count("VersionTb"));
        }

        [Fact]
        public void UpdateWritesAddedChangedAndDeletedRowsByKey()
        {
            Ui.NewDatabase(Ui.TWO_GROUPS);
            DataTable table = DataAccessService.ExecuteDataTable("select * from GroupTbl order by ID");
            table.Rows[0]["Name"] = "Tea";
            table.Rows[1].Delete();
            table.Rows.Add(7, "Fruit", 2, 3);
            // Three changes are written, matched to rows by ID: the row renamed to Tea, the
            // deleted row (ID 2) and the added row (ID 7).
            Assert.Equal(3, DataAccessService.Update(table, "GroupTbl", "ID"));
            Assert.Equal("1:Tea 7:Fruit", string.Join(" ", DataAccessService.ExecuteDataTable("select ID||':'||Name from GroupTbl order by ID").Rows.Cast<DataRow>().Select(r => r[0])));
            // After Update the written rows are expected to be Unchanged, so they no longer count
            // as changes in the table.
            Assert.Equal(DataRowState.Unchanged, table.Rows[0].RowState);
        }

        [Fact]
        public void CloseReconnectAndDispose()
        {
            Ui.NewDatabase(Ui.TWO_GROUPS);
            // Close and then Reconnect must bring back the same data; after Dispose, Reconnect
            // fails and the layer instance is null.
            DataAccessService.Close();
            Assert.True(DataAccessService.Reconnect());
            Assert.Equal(2L, Count("GroupTbl"));
            DataAccessService.Dispose();
            Assert.False(DataAccessService.Reconnect());
            Assert.Null(DataAccessService.DataLayerInstance);
        }

        [Fact]
        public void TempTableReplacesTheTableAndChangesAreReported()
        {
            Ui.NewDatabase(Ui.TWO_GROUPS);
            // The temp table's name is the source table's name followed by an underscore and a
            // suffix.
            string temp = DBUtility.CreateTempTable("GroupTbl");
            Assert.StartsWith("GroupTbl_", temp);
            DataAccessService.ExecuteNonQuery("insert into " + temp + " values(5,'Snacks',1,1)");
            // Inserting into the temp table reports no change here; the next update, which matches
            // no row, is expected to give -4.
            Assert.Equal(0, DBUtility.ReturnDBChanges());
            DataAccessService.ExecuteNonQuery("update GroupTbl set Name='x' where ID=99");
            Assert.Equal(-4, DBUtility.ReturnDBChanges());
            // After ReplaceTable, GroupTbl holds only what the temp table held: the single Snacks
            // row.
            Assert.True(DBUtility.ReplaceTable(temp, "GroupTbl"));
            Assert.Equal("Snacks", DataAccessService.ExecuteScalar("select Name from GroupTbl"));
            Assert.Equal(1L, Count("GroupTbl"));
        }

        /// <summary>
        /// Stock is a nullable int, to test how ConvertToDataTable types the column and stores a
        /// missing value.
        /// </summary>
        public class Priced
        {
            public string Name { get; set; }
            public int? Stock { get; set; }
        }

        [Fact]
        public void ListWithANullablePropertyBecomesATableWithNullsAsDBNull()
        {
            DataTable table = DBUtility.ConvertToDataTable(new List<Priced> { new Priced { Name = "Tea", Stock = 3 }, new Priced { Name = "Cola" } });
            // The column takes the underlying int type, not Nullable<int>, and a null Stock
            // becomes DBNull.Value.
            Assert.Equal(typeof(int), table.Columns["Stock"].DataType);
            Assert.Equal(3, table.Rows[0]["Stock"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["Stock"]);
        }

        [Fact]
        public void MultiThreadTestFinishesEveryThread()
        {
            Ui.NewDatabase();
            // The thread count is taken before the run, so the loop below can tell when the
            // started threads have ended.
            int threads = System.Diagnostics.Process.GetCurrentProcess().Threads.Count;
            _Test_DataAccessService.TestMultiThread();
            // Polls every 100 ms for at most 60 seconds; the assert after the loop then fails if
            // the 1000 rows never arrived.
            DateTime end = DateTime.Now.AddSeconds(60);
            // The threads go on to an update and a query after their insert; they must be done
            // before the next test replaces the database.
            while ((Count("VersionTb") < 1000 || System.Diagnostics.Process.GetCurrentProcess().Threads.Count > threads) && DateTime.Now < end)
                Thread.Sleep(100);
            Assert.Equal(1000L, Count("VersionTb"));
        }
    }
}
