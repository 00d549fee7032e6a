/*
 * Presses the main window's sync button on a database seeded with groups, items, placements and
 * one device. It then checks the item grid, the rows of the relation and group tables, the layout
 * values stored in the profile, and that a temp folder is gone. The LayoutSetting profile section
 * is removed before and after the run, so no other run's values leak in.
 */
using System.IO;
using PrineVik;
using PrineVik.Core;
using Wisdor.Windows.Controls;
using Wisdor.Windows.Controls.ItemView;
using Xunit;

namespace HotKeyEditor.Tests
{
    public class SyncTests
    {
        [Fact]
        public void SynchronousDataRoundTripsThroughTheRegisterAndCleansUp()
        {
            // The folder sits beside the working directory's parent and must not exist once the
            // sync has finished.
            string temp = Path.GetFullPath("..") + "/temp";
            try
            {
                ProfileService.RemoveSection("LayoutSetting");
                Ui.Run(() =>
                {
                    Ui.NewDatabase("insert into GroupTbl values(1,'饮料',1,1),(2,'Food',1,2)",
                        "insert into PLUTbl values(101,1,'可乐'),(102,1,'Tea'),(201,2,'Bread')",
                        "insert into CurCommTb_Relation(PluID,GroupID,IsShowTouch1,Position1) values(101,1,1,1),(102,1,1,3),(201,2,1,2)",
                        "insert into DeviceTbl values('Till-1','POS 1')");
                    using (HotKeyMain main = new HotKeyMain())
                    {
                        Ui.Click(Ui.Field<ImageButton>(main, "btnSyncData"));
                        ItemContainerView plus = Ui.Field<ItemContainerView>(main, "PluHotkeyView");
                        Assert.Equal("可乐", plus[0].Description);
                        Assert.Equal("102", plus[2].Code);
                    }
                });
                // Each row reads PluID:GroupID:Position1:StockNo in PluID order, joined by single
                // spaces through Rows.
                Assert.Equal("101:1:1:0 102:1:3:0 201:2:2:0", Rows("select PluID||':'||GroupID||':'||Position1||':'||StockNo from CurCommTb_Relation order by PluID"));
                Assert.Equal("1:饮料:1 2:Food:2", Rows("select ID||':'||Name||':'||ShowPosition from GroupTbl order by ID"));
                Assert.Equal("5", ProfileService.GetValue("LayoutSetting", "PluRow", ""));
                Assert.Equal("6", ProfileService.GetValue("LayoutSetting", "PluColumn", ""));
                Assert.False(Directory.Exists(temp));
            }
            finally
            {
                ProfileService.RemoveSection("LayoutSetting");
            }
        }

        /// <summary>
        /// Joins the first column of every result row with single spaces and trims the trailing
        /// one; an empty result gives "".
        /// </summary>
        private static string Rows(string sql)
        {
            string text = "";
            foreach (System.Data.DataRow row in Ui.Query(sql).Rows) text += row[0] + " ";
            return text.Trim();
        }
    }
}
