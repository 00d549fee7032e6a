/*
 * Loads DataAccessService from many threads at once to exercise its locking. One thread submits a
 * batch through SaveData, and 999 others run separate insert, update and select calls.
 */
namespace PrineVik.Core.Services
{
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// DataAccessService测试类
    /// </summary>
    public class _Test_DataAccessService
    {
        public static void TestMultiThread()
        {
            Thread[] threads = new Thread[1000];
            for (int i = 0; i < threads.Length; i++)
            {
                Thread tempThread = null;

                if (i == 0)
                {
                    tempThread = new Thread(new ThreadStart(InsertWithTransaction));
                }
                else
                {
                    tempThread = new Thread(new ThreadStart(Insert));
                }

                threads[i] = tempThread;
            }

            // All threads are created before any starts, and none is joined, so TestMultiThread
            // returns while the work is still running.
            for (int i = 0; i < threads.Length; i++)
            {
                threads[i].Start();
            }
        }

        public static void Insert()
        {
            // The managed thread id makes each inserted value distinguishable until the following
            // update overwrites every row's DBVersion with 999.
            string sql = string.Format("insert into VersionTb(DBVersion) values ('{0}')", Thread.CurrentThread.ManagedThreadId.ToString());
            DataAccessService.ExecuteNonQuery(sql);
            DataAccessService.ExecuteNonQuery("update VersionTb set DBVersion='999'");
            DataAccessService.ExecuteDataTable("select * from VersionTb");
        }

        public static void InsertWithTransaction()
        {
            List<string> sqlList = new List<string>();
            string sql = string.Format("insert into VersionTb(DBVersion) values ('{0}')", Thread.CurrentThread.ManagedThreadId.ToString());
            sqlList.Add(sql);
            sqlList.Add("update VersionTb set DBVersion='999'");
            sqlList.Add("select * from VersionTb");
            // The three statements go to SaveData as a single array.
            DataAccessService.SaveData(sqlList.ToArray());
        }
    }
}
