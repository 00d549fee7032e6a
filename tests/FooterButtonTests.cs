/*
 * Drives the hot-key editor's footer buttons against a fresh database per test and checks the
 * resulting hot-key positions. WithMain seeds the database, builds the main form and passes the
 * test the form with its group and PLU grids. Choose and Reply queue answers for the next list or
 * dialog, so each test calls them before the Press that opens it. Positions turns a table's placed
 * rows into "key@position" text for compact asserts. Layout tests remove the LayoutSetting section
 * in finally and reinitialize SystemProperties, so later tests start from the default layout.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PrineVik;
using PrineVik.Core;
using PrineVik.Core.Services;
using PrineVik.UI;
using Wisdor.Windows.Controls;
using Wisdor.Windows.Controls.ItemView;
using Xunit;

namespace HotKeyEditor.Tests
{
    public class FooterButtonTests
    {
        /// <summary>
        /// Three PLUs in group 1 and one, 201, in group 2; the rearrange asserts below number
        /// positions within each group on this split.
        /// </summary>
        private const string FOUR_PLUS = "insert into PLUTbl values(101,1,'Tea'),(102,1,'Cola'),(103,1,'Apple'),(201,2,'Bread')";

        /// <summary>
        /// The SQL runs before HotKeyMain is constructed, so the form starts from those rows; the
        /// using disposes the form once the test body returns.
        /// </summary>
        private static void WithMain(Action<HotKeyMain, ItemContainerView, ItemContainerView> test, params string[] sql)
        {
            Ui.Run(() =>
            {
                Ui.NewDatabase(sql);
                using (HotKeyMain main = new HotKeyMain())
                    test(main, Ui.Field<ItemContainerView>(main, "GroupHotkeyView"), Ui.Field<ItemContainerView>(main, "PluHotkeyView"));
            });
        }

        private static void Press(HotKeyMain main, string button)
        {
            Ui.Click(Ui.Field<ImageButton>(main, button));
        }

        /// <summary>
        /// Picks item index of the next DataSelect button list (its exit button is index = count).
        /// </summary>
        private static void Choose(int index)
        {
            Ui.Answer<DataSelect>(form => Ui.Click(Ui.Find(form, c => c is DataSelect.DataControl && ((DataSelect.DataControl)c).Index == index)));
        }

        /// <summary>
        /// Answers the next DialogBox with its OK / Yes button, or its Cancel / No button.
        /// </summary>
        private static void Reply(bool yes)
        {
            Ui.Answer<DialogBox>(box => Ui.Click(Ui.Find(box, c => c.Name == (yes ? "OK" : "Cancel"))));
        }

        /// <summary>
        /// Keeps only rows whose position is above zero, sorted by key, and joins them as
        /// "key@position". Rows (1,2),(2,1),(3,3) give "1@2 2@1 3@3"; with no placed row the result
        /// is an empty string after Trim.
        /// </summary>
        private static string Positions(DataTable table, string key, string position)
        {
            DataView view = new DataView(table, position + " > 0", key, DataViewRowState.CurrentRows);
            string text = "";
            foreach (DataRowView row in view) text += row[key] + "@" + row[position] + " ";
            return text.Trim();
        }

        [Fact]
        public void CategoryReorganizationByNameNumbersGroupsInNameOrder()
        {
            WithMain((main, groups, plus) =>
            {
                // Index 1 picks ordering by name: Bakery, Drinks and Fruit sort to IDs 2, 1 and 3,
                // which get positions 1, 2 and 3, so Bakery moves into the first group cell.
                Choose(1);
                Reply(true);
                Press(main, "btnReArrangeGroup");
                Assert.Equal("1@2 2@1 3@3", Positions(Ui.Field<DataTable>(main, "groupData"), "ID", "ShowPosition"));
                Assert.Equal("Bakery", groups[0].Description);
            }, "insert into GroupTbl values(1,'Drinks',1,5),(2,'Bakery',1,9),(3,'Fruit',1,2)");
        }

        [Fact]
        public void CategoryReorganizationChangesNothingOnNoOrExit()
        {
            WithMain((main, groups, plus) =>
            {
                // Both ways out are tried: index 0 answered with No, then index 2, which is the
                // exit button because the list holds two items. Neither may touch ShowPosition 5
                // and 9.
                Choose(0);
                Reply(false);
                Press(main, "btnReArrangeGroup");
                Choose(2);
                Press(main, "btnReArrangeGroup");
                Assert.Equal("1@5 2@9", Positions(Ui.Field<DataTable>(main, "groupData"), "ID", "ShowPosition"));
            }, "insert into GroupTbl values(1,'Drinks',1,5),(2,'Bakery',1,9)");
        }

        [Fact]
        public void RearrangePluAllByNameNumbersEachGroupFromOne()
        {
            WithMain((main, groups, plus) =>
            {
                // The first list picks the scope (0 all groups, 1 current group) and the second
                // picks the order (0 by number, 1 by name), as this test and the next show
                // together. By name, group 1 becomes Apple 103@1, Cola 102@2 and Tea 101@3, and
                // group 2 starts again at 1.
                Choose(0);
                Choose(1);
                Reply(true);
                Press(main, "btnRearrangePlu");
                Assert.Equal("101@3 102@2 103@1 201@1", Positions(Ui.Field<DataTable>(main, "relationData"), "PluID", "Position1"));
                Assert.Equal("Apple", plus[0].Description);
            }, Ui.TWO_GROUPS, FOUR_PLUS, "insert into CurCommTb_Relation values(101,1,1,0,4,0,''),(102,1,1,0,7,0,''),(103,1,1,0,9,0,''),(201,2,1,0,5,0,'')");
        }

        [Fact]
        public void RearrangePluOfTheCurrentGroupByNumberLeavesOtherGroups()
        {
            WithMain((main, groups, plus) =>
            {
                // Current group by number: group 1 becomes 101@1, 102@2 and 103@3, while 201 in
                // group 2 keeps position 5.
                Choose(1);
                Choose(0);
                Reply(true);
                Press(main, "btnRearrangePlu");
                Assert.Equal("101@1 102@2 103@3 201@5", Positions(Ui.Field<DataTable>(main, "relationData"), "PluID", "Position1"));
            }, Ui.TWO_GROUPS, FOUR_PLUS, "insert into CurCommTb_Relation values(101,1,1,0,4,0,''),(102,1,1,0,7,0,''),(103,1,1,0,9,0,''),(201,2,1,0,5,0,'')");
        }

        [Fact]
        public void RearrangePluOfTheCurrentGroupWithNoGroupSelectedChangesNothing()
        {
            WithMain((main, groups, plus) =>
            {
                // The test relies on this call leaving no group selected, so the current-group
                // rearrange must keep positions 4 and 7.
                groups.ResetDesignItems(string.Empty);
                Choose(1);
                Choose(0);
                Reply(true);
                Press(main, "btnRearrangePlu");
                Assert.Equal("101@4 102@7", Positions(Ui.Field<DataTable>(main, "relationData"), "PluID", "Position1"));
            }, Ui.TWO_GROUPS, FOUR_PLUS, "insert into CurCommTb_Relation values(101,1,1,0,4,0,''),(102,1,1,0,7,0,'')");
        }

        [Fact]
        public void GeneratePluHotkeyPlacesUnplacedPlusInFreeCellsAndKeepsPlacedAndMovedOnes()
        {
            WithMain((main, groups, plus) =>
            {
                // Moving 101 from cell 0 to cell 5 gives it position 6 and frees cell 0.
                // Generating then puts the unplaced 103 at position 1 and 201 at 1 in its own
                // group, while 102 keeps 3.
                Mouse.Drag(plus, 0, 5);
                Press(main, "btnGeneralAllPlu");
                Assert.Equal("101@6 102@3 103@1 201@1", Positions(Ui.Field<DataTable>(main, "relationData"), "PluID", "Position1"));
                Assert.Equal("101", plus[5].Code);
            }, Ui.TWO_GROUPS, FOUR_PLUS, "insert into CurCommTb_Relation values(101,1,1,0,1,0,''),(102,1,1,0,3,0,'')");
        }

        [Fact]
        public void DeletePluHotkeyRemovesTheSelectedKeyAndIgnoresAnEmptyCell()
        {
            WithMain((main, groups, plus) =>
            {
                // Cell 1 is empty, so the first delete changes nothing. Cell 2 holds 102, so the
                // second delete removes it and leaves only 101@1.
                Mouse.ClickCell(plus, 1);
                Press(main, "btnDeleteHotkey");
                Mouse.ClickCell(plus, 2);
                Press(main, "btnDeleteHotkey");
                Assert.Equal("101@1", Positions(Ui.Field<DataTable>(main, "relationData"), "PluID", "Position1"));
                Assert.Null(plus[2].Code);
                // Saving before the form is disposed lets the row count below confirm that the
                // deletion reached CurCommTb_Relation.
                Ui.Call(main, "SaveData", new object[] { null });
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED);
            Assert.Equal(1, Ui.Query("select * from CurCommTb_Relation").Rows.Count);
        }

        [Fact]
        public void ClearPluHotkeyEmptiesTheGridOnYesAndKeepsItOnNo()
        {
            WithMain((main, groups, plus) =>
            {
                // No must keep 101 in cell 0. Yes then clears every position, so Positions finds
                // no row above zero.
                Reply(false);
                Press(main, "btnClearHotkey");
                Assert.Equal("101", plus[0].Code);
                Reply(true);
                Press(main, "btnClearHotkey");
                Assert.Equal("", Positions(Ui.Field<DataTable>(main, "relationData"), "PluID", "Position1"));
                Assert.Null(plus[0].Code);
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED);
        }

        [Fact]
        public void LayoutSettingsRebuildBothGridsAndAreKeptForTheNextStart()
        {
            try
            {
                WithMain((main, groups, plus) =>
                {
                    // Reply(true) is queued before btnSave to answer the dialog that saving opens.
                    // 4×8 gives 32 PLU cells and 2×3 gives 6 group cells, and 102 stays in cell 2.
                    Ui.Answer<LayoutSetting>(form =>
                    {
                        Ui.Field<TextBox>(form, "tbxPluRow").Text = "4";
                        Ui.Field<TextBox>(form, "tbxPluColumn").Text = "8";
                        Ui.Field<TextBox>(form, "tbxGroupRow").Text = "2";
                        Ui.Field<TextBox>(form, "tbxGroupColumn").Text = "3";
                        Reply(true);
                        Ui.Click(Ui.Field<ImageButton>(form, "btnSave"));
                        Ui.Click(Ui.Field<ImageButton>(form, "btnExit"));
                    });
                    Press(main, "btnLayoutSetting");
                    Assert.Equal(32, plus.Controls.Count);
                    Assert.Equal(6, groups.Controls.Count);
                    Assert.Equal("102", plus[2].Code);
                }, Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED);
                // Dropping the cached profile and reinitializing rereads the stored values, which
                // proves that 8 and 3 were written and not only applied.
                ProfileService.ClearCache();
                SystemProperties.Initialize();
                Assert.Equal(8, SystemProperties.PluColumnCnt);
                Assert.Equal(3, SystemProperties.GroupColumnCnt);
            }
            finally
            {
                // Runs even when an assert fails, so the layout written above never reaches other
                // tests.
                ProfileService.RemoveSection("LayoutSetting");
                SystemProperties.Initialize();
            }
        }

        [Fact]
        public void LayoutSettingsRefuseAnEmptyOrTooLargeCountAndWriteNothing()
        {
            try
            {
                // Each warning is followed by ";", so two refusals give "warning;warning;".
                string messages = "";
                WithMain((main, groups, plus) =>
                {
                    Ui.Answer<LayoutSetting>(form =>
                    {
                        try
                        {
                            // Both values go into the group column box while the PLU row box holds
                            // a valid 4.
                            foreach (string text in new[] { "", "40000" })
                            {
                                Ui.Field<TextBox>(form, "tbxPluRow").Text = "4";
                                Ui.Field<TextBox>(form, "tbxGroupColumn").Text = text;
                                Ui.Answer<DialogBox>(box => { messages += box.Message + ";"; Ui.Click(Ui.Find(box, c => c.Name == "OK")); });
                                Ui.Click(Ui.Field<ImageButton>(form, "btnSave"));
                            }
                        }
                        finally
                        {
                            // Clicking Exit in finally closes the form even when a step in the
                            // handler throws.
                            Ui.Click(Ui.Field<ImageButton>(form, "btnExit"));
                        }
                    });
                    Press(main, "btnLayoutSetting");
                    // 30 cells is the unchanged default of 5 rows, and the missing section below
                    // shows that nothing was written.
                    Assert.Equal(30, plus.Controls.Count);
                });
                string warning = SystemProperties.TranslateData["Input int num"];
                Assert.Equal(warning + ";" + warning + ";", messages);
                Assert.False(ProfileService.HasSection("LayoutSetting"));
                Assert.Equal(5, SystemProperties.PluRowCnt);
            }
            finally
            {
                ProfileService.RemoveSection("LayoutSetting");
                SystemProperties.Initialize();
            }
        }

        [Fact]
        public void WithTheFirstGroupCellBlankThePluGridShowsBlankCellsAndTakesANewLayoutAtOnce()
        {
            try
            {
                WithMain((main, groups, plus) =>
                {
                    // The groups sit at ShowPosition 2 and 3, so the first group cell is blank and
                    // PLU cell 0 shows the empty back color; the 2×3 layout still takes effect at
                    // once.
                    Assert.Equal(30, plus.Controls.Count);
                    Assert.Equal(plus.ItemEmptyBackColor, plus[0].BackColor);
                    Ui.Answer<LayoutSetting>(form =>
                    {
                        Ui.Field<TextBox>(form, "tbxPluRow").Text = "2";
                        Ui.Field<TextBox>(form, "tbxPluColumn").Text = "3";
                        Reply(true);
                        Ui.Click(Ui.Field<ImageButton>(form, "btnSave"));
                        Ui.Click(Ui.Field<ImageButton>(form, "btnExit"));
                    });
                    Press(main, "btnLayoutSetting");
                    Assert.Equal(6, plus.Controls.Count);
                }, "insert into GroupTbl values(1,'Drinks',1,2),(2,'Food',1,3)", Ui.THREE_PLUS, Ui.TWO_PLACED);
            }
            finally
            {
                ProfileService.RemoveSection("LayoutSetting");
                SystemProperties.Initialize();
            }
        }

        [Fact]
        public void EnglishConfigGivesEnglishTextsAndALetterInTheColumnBoxGetsAWarning()
        {
            // The Config.ini beside the test binaries asks for English, and InitTranslate reloads
            // the texts, so the form title and the warning are English.
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Config.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.WriteAllText(config, "[System]\r\nLanguage=English\r\n");
            try
            {
                string message = null;
                Ui.Run(() =>
                {
                    TranslateManage.InitTranslate();
                    using (LayoutSetting form = new LayoutSetting())
                    {
                        Assert.Equal("Layout Settings", form.Text);
                        Ui.Answer<DialogBox>(box => { message = box.Message; Ui.Click(Ui.Find(box, c => c.Name == "OK")); });
                        // OnKeyPress is invoked through the Control base type with 'x', a letter
                        // the column box must refuse.
                        Ui.CallOn(typeof(Control), Ui.Field<TextBox>(form, "tbxPluColumn"), "OnKeyPress", new KeyPressEventArgs('x'));
                    }
                });
                Assert.Equal("Please enter an integer", message);
            }
            finally
            {
                // Deleting the file and reloading restores the default language; the assert after
                // finally checks that the "Layout Settings" key maps back to its default text.
                File.Delete(config);
                Ui.Run(TranslateManage.InitTranslate);
            }
            Assert.Equal("布局设置", SystemProperties.TranslateData["Layout Settings"]);
        }

        [Fact]
        public void ExitClosesTheWindowAndDropsTheUnsavedMovesOnly()
        {
            WithMain((main, groups, plus) =>
            {
                main.Show();
                // 102 moves from cell 2 to cell 9 and is saved as position 10. The later move of
                // 101 to cell 4 is not saved, so after Exit 101 is back at position 1 in cell 0
                // and cell 4 is empty.
                Mouse.Drag(plus, 2, 9);
                Ui.Call(main, "SaveData", new object[] { null });
                Mouse.Drag(plus, 0, 4);
                Press(main, "btnExit");
                Assert.False(main.Visible);
                Assert.Equal(DialogResult.Cancel, main.DialogResult);
                Assert.Equal("101@1 102@10", Positions(Ui.Field<DataTable>(main, "relationData"), "PluID", "Position1"));
                Assert.Equal("101", plus[0].Code);
                Assert.Null(plus[4].Code);
            }, Ui.TWO_GROUPS, Ui.THREE_PLUS, Ui.TWO_PLACED);
        }
    }
}
