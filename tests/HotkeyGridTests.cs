/*
 * Checks the hot-key grids' mouse behavior: clicking a group fills the PLU grid, drags swap or
 * move keys, paging reaches later positions, and saving writes to the database. Scalar reads the
 * stored values back after WithMain has disposed the form. Cell indexes start at zero and stored
 * positions at one, so a key in cell 7 is saved as 8.
 */
using System.Data;
using PrineVik;
using PrineVik.Core;
using PrineVik.UI;
using Wisdor.Windows.Controls;
using Wisdor.Windows.Controls.ItemView;
using Xunit;

namespace HotKeyEditor.Tests
{
    public class HotkeyGridTests
    {
        private static void WithMain(System.Action<HotKeyMain, ItemContainerView, ItemContainerView> test, params string[] sql)
        {
            Ui.Run(() =>
            {
                Ui.NewDatabase(sql);
                using (HotKeyMain main = new HotKeyMain())
                    test(main, Ui.Field<ItemContainerView>(main, "GroupHotkeyView"), Ui.Field<ItemContainerView>(main, "PluHotkeyView"));
            });
        }

        /// <summary>
        /// Returns the first column of the first row; integers come back as 64-bit values, hence
        /// the 8L-style expectations.
        /// </summary>
        private static object Scalar(string sql)
        {
            return Ui.Query(sql).Rows[0][0];
        }

        [Fact]
        public void ClickingAGroupShowsItsPlacedPlus()
        {
            WithMain((main, groups, plus) =>
            {
                // Group 2 sits in cell 1; its PLU 201 at position 2 shows in cell 1, and cell 0
                // stays empty.
                Mouse.ClickCell(groups, 1);
                Assert.Same(groups[1], groups.SelectedItem);
                Assert.Equal("201", plus[1].Code);
                Assert.Equal("Bread", plus[1].Description);
                Assert.Null(plus[0].Code);
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED, "insert into CurCommTb_Relation values(201,2,1,0,2,0,'')");
        }

        [Fact]
        public void DraggingAPluOntoAKeySwapsThemAndSaveKeepsIt()
        {
            WithMain((main, groups, plus) =>
            {
                // Dropping 101 on the occupied cell 2 swaps it with 102, and dropping it on the
                // empty cell 7 only moves it, so the save stores 8 and 1.
                Mouse.Drag(plus, 0, 2);
                Assert.Equal("102", plus[0].Code);
                Assert.Equal("101", plus[2].Code);
                Mouse.Drag(plus, 2, 7);
                Assert.Equal("101", plus[7].Code);
                Assert.Null(plus[2].Code);
                string message = null;
                Ui.Answer<DialogBox>(box => { message = box.Message; Ui.Click(Ui.Find(box, c => c.Name == "OK")); });
                Ui.Click(Ui.Field<ImageButton>(main, "btnSave"));
                Assert.Equal(SystemProperties.TranslateData["Save successfully"], message);
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED);
            Assert.Equal(8L, Scalar("select Position1 from CurCommTb_Relation where PluID=101"));
            Assert.Equal(1L, Scalar("select Position1 from CurCommTb_Relation where PluID=102"));
        }

        [Fact]
        public void DraggingAGroupToAnEmptyCellMovesItAndARestartShowsIt()
        {
            WithMain((main, groups, plus) =>
            {
                // The group moved to cell 5 is saved as ShowPosition 6, and a new form built after
                // DataProvider.Initialize shows it there.
                Mouse.Drag(groups, 0, 5);
                Assert.Equal("1", groups[5].Code);
                Assert.Null(groups[0].Code);
                Ui.Call(main, "SaveData", new object[] { null });
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED);
            Assert.Equal(6L, Scalar("select ShowPosition from GroupTbl where ID=1"));
            Ui.Run(() =>
            {
                PrineVik.Data.DataProvider.Initialize();
                using (HotKeyMain restarted = new HotKeyMain())
                    Assert.Equal("Drinks", Ui.Field<ItemContainerView>(restarted, "GroupHotkeyView")[5].Description);
            });
        }

        [Fact]
        public void AfterADragTheSelectedGroupAndPluStaySelectedSoTheNextDragIsKept()
        {
            WithMain((main, groups, plus) =>
            {
                // Group 2 stays selected after another group is dragged, and its PLU grid stays
                // filled; 201 moved to cell 3 is saved as position 4.
                Mouse.ClickCell(groups, 1);
                Mouse.Drag(groups, 0, 5);
                Assert.Same(groups[1], groups.SelectedItem);
                Assert.Equal("201", plus[0].Code);
                Mouse.Drag(plus, 0, 3);
                Assert.Same(plus[3], plus.SelectedItem);
                Assert.Equal("201", plus[3].Code);
                Ui.Call(main, "SaveData", new object[] { null });
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, "insert into CurCommTb_Relation values(201,2,1,0,1,0,'')");
            Assert.Equal(4L, Scalar("select Position1 from CurCommTb_Relation where PluID=201"));
        }

        [Fact]
        public void NextPageShowsPosition31InItsFirstCellAndPriorComesBack()
        {
            WithMain((main, groups, plus) =>
            {
                // A page holds 30 cells, so position 31 is cell 0 of page 2, and Prior on page 1
                // keeps PageIndex at 1.
                Assert.Equal(30, plus.Controls.Count);
                Mouse.Page(plus, true);
                Assert.Equal(2, plus.PageIndex);
                Assert.Equal("201", plus[0].Code);
                Mouse.Page(plus, false);
                Assert.Equal("101", plus[0].Code);
                Mouse.Page(plus, false);
                Assert.Equal(1, plus.PageIndex);
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED, "update PLUTbl set GroupID=1 where ID=201",
               "insert into CurCommTb_Relation values(201,1,1,0,31,0,'')");
        }

        [Fact]
        public void SaveIsRefusedWhenTwoKeysSharePosition()
        {
            WithMain((main, groups, plus) =>
            {
                // Both PLUs hold position 7, so the save shows exactly one message ending
                // "position 7" and writes nothing, not even the group move, which leaves
                // ShowPosition at 1.
                RecordingMessageBoxService messages = new RecordingMessageBoxService();
                plus.MessageBoxService = messages;
                Mouse.Drag(groups, 0, 4);
                Mouse.ClickCell(groups, 4);
                Ui.Click(Ui.Field<ImageButton>(main, "btnSave"));
                Assert.Single(messages.Messages);
                Assert.EndsWith("position 7", messages.Messages[0]);
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, "insert into CurCommTb_Relation values(101,1,1,0,7,0,''),(102,1,1,0,7,0,'')");
            Assert.Equal(1L, Scalar("select ShowPosition from GroupTbl where ID=1"));
        }
    }
}
