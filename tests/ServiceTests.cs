/*
 * Exercises the shared services: typed profile values, profile transactions, culture fallback for
 * resource strings, log output, the DialogBox variants, button images and the DataSelect button
 * list. Profile tests write under their own section and remove it in finally. Dialog and list
 * tests queue an answer handler before the call that opens the modal form and check the result
 * after that call returns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using PrineVik.Core;
using PrineVik.UI;
using Wisdor.Windows.Controls;
using Xunit;

namespace HotKeyEditor.Tests
{
    public class ServiceTests
    {
        private const string SECTION = "ServiceTests";

        /// <summary>
        /// Profile file beside the application, read directly to see when a transaction writes to
        /// it.
        /// </summary>
        private static string ProfileFile
        {
            get { return IOUtility.GetApplicationFilePath(ProfileService.FILE_NAME); }
        }

        [Fact]
        public void ProfileKeepsTypedValuesAndGivesDefaultsForMissingOrUnreadableOnes()
        {
            try
            {
                ProfileService.SetValue(SECTION, "Int", 5);
                ProfileService.SetValue(SECTION, "Bool", true);
                ProfileService.SetValue(SECTION, "Decimal", 2.5m);
                ProfileService.SetValue(SECTION, "Date", new DateTime(2026, 12, 14));
                // "abc" cannot be read as an int, so GetValue with the default 7 returns 7.
                ProfileService.SetValueForcibly(SECTION, "Text", "abc");
                Assert.Equal(5, ProfileService.GetValue(SECTION, "Int", 0));
                // A stored value reads back converted to the default's type: 5 as int or short,
                // and 2.5 as decimal or double.
                Assert.Equal((short)5, ProfileService.GetValue(SECTION, "Int", (short)0));
                Assert.True(ProfileService.GetValue(SECTION, "Bool", false));
                Assert.Equal(2.5m, ProfileService.GetValue(SECTION, "Decimal", 0m));
                Assert.Equal(2.5, ProfileService.GetValue(SECTION, "Decimal", 0.0));
                Assert.Equal(new DateTime(2026, 12, 14), ProfileService.GetValue(SECTION, "Date", DateTime.MinValue));
                Assert.Equal("abc", ProfileService.GetValue(SECTION, "Text"));
                Assert.Equal(7, ProfileService.GetValue(SECTION, "Text", 7));
                // A missing entry gives the default passed in; a missing section with no default
                // gives null.
                Assert.Equal("none", ProfileService.GetValue(SECTION, "Missing", "none"));
                Assert.Null(ProfileService.GetValue("NoSection", "Int"));

                // After the cache is cleared the value is read from the file again, where it is
                // stored as the text "5".
                ProfileService.ClearCache();
                Assert.True(ProfileService.HasProfile());
                Assert.Equal(5, ProfileService.GetValue(SECTION, "Int", 0));
                Assert.Equal("5", ProfileService.Profile.GetDataSet().Tables[SECTION].Select("Name='Int'")[0]["Value"]);

                new ProfileService().RemoveEntry(SECTION, "Int");
                Assert.False(ProfileService.HasEntry(SECTION, "Int"));
                Assert.True(ProfileService.HasEntry(SECTION, "Bool"));
                ProfileService.RemoveSection(SECTION);
                Assert.False(ProfileService.HasSection(SECTION));
            }
            finally
            {
                ProfileService.RemoveSection(SECTION);
            }
        }

        [Fact]
        public void ProfileTransactionWritesAtCommitAndRollbackForgets()
        {
            try
            {
                ProfileService.BeginTransaction();
                ProfileService.SetValue(SECTION, "Kept", 1);
                // Checked before the commit: the section must not be in the file until
                // CommitTransaction writes it.
                bool writtenBeforeCommit = File.Exists(ProfileFile) && File.ReadAllText(ProfileFile).Contains(SECTION);
                ProfileService.CommitTransaction();
                Assert.False(writtenBeforeCommit);
                Assert.Contains(SECTION, File.ReadAllText(ProfileFile));

                ProfileService.BeginTransaction();
                ProfileService.SetValue(SECTION, "Dropped", 2);
                // Rollback drops Dropped but keeps Kept, which was committed earlier.
                ProfileService.RollbackTransaction();
                Assert.False(ProfileService.HasEntry(SECTION, "Dropped"));
                Assert.True(ProfileService.HasEntry(SECTION, "Kept"));
            }
            finally
            {
                ProfileService.RemoveSection(SECTION);
            }
        }

        [Fact]
        public void ResourcesGiveTheCulturesStringTheNameWhenMissingAndEnglishForHungarian()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // en gets Hello and Bye; hu-HU and de get Hello only.
            foreach (var file in new[] { Tuple.Create("en", "Hello", "Goodbye"), Tuple.Create("hu-HU", "Szia", (string)null), Tuple.Create("de", "Hallo", (string)null) })
            {
                using (ResourceWriter writer = new ResourceWriter(Path.Combine(folder, "Texts." + file.Item1 + ".resources")))
                {
                    writer.AddResource("Hello", file.Item2);
                    if (file.Item3 != null) writer.AddResource("Bye", file.Item3);
                }
            }
            // hu-HU has no Bye and falls back to the English "Goodbye". For de, Bye returns the
            // key itself. An unknown culture gets English.
            ResourceService.Initialize("Texts", folder, "hu-HU");
            Assert.Equal("Szia", ResourceService.GetString("Hello"));
            Assert.Equal("Goodbye", ResourceService.GetString("Bye"));
            ResourceService.Initialize("Texts", folder, "de");
            Assert.Equal("Hallo", ResourceService.GetString("Hello"));
            Assert.Equal("Bye", ResourceService.GetString("Bye"));
            ResourceService.Initialize("Texts", folder, "no-such-culture");
            Assert.Equal("Goodbye", ResourceService.GetString("Bye"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LogLinesGoToTheFileNamedInLog4netConfig()
        {
            string marker = Guid.NewGuid().ToString();
            LogService.Error(marker);
            // FileShare.ReadWrite lets the read succeed while the log file is still open for
            // writing.
            using (FileStream stream = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "HotKeyEditor.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Assert.Contains("ERROR " + marker, new StreamReader(stream).ReadToEnd());
        }

        [Fact]
        public void DialogBoxYesNoCancelWithItsOwnTextsReturnsTheButtonPressed()
        {
            // Whatever their texts, the buttons are named OK, NO and Cancel, and they return Yes,
            // No and Cancel.
            foreach (var answer in new[] { Tuple.Create("OK", DialogResult.Yes), Tuple.Create("NO", DialogResult.No), Tuple.Create("Cancel", DialogResult.Cancel) })
            {
                string texts = null;
                DialogResult result = DialogResult.None;
                Ui.Run(() =>
                {
                    Ui.Answer<DialogBox>(box =>
                    {
                        // The OK button's parent holds every button in the row, so this joins all
                        // their texts.
                        texts = string.Join(",", Ui.Find(box, c => c.Name == "OK").Parent.Controls.Cast<Control>().Select(c => c.Text));
                        Ui.Click(Ui.Find(box, c => c.Name == answer.Item1));
                    });
                    result = DialogBox.Show("Keep the changes?", "Question", "Keep", "Discard", "Back");
                });
                Assert.Equal("Keep,Discard,Back", texts);
                Assert.Equal(answer.Item2, result);
            }
            // A later plain YesNoCancel shows the translated texts again.
            string plainTexts = null;
            Ui.Run(() =>
            {
                Ui.Answer<DialogBox>(box =>
                {
                    plainTexts = string.Join(",", Ui.Find(box, c => c.Name == "OK").Parent.Controls.Cast<Control>().Select(c => c.Text));
                    Ui.Click(Ui.Find(box, c => c.Name == "Cancel"));
                });
                DialogBox.Show("Save?", "Question", MessageBoxButtons.YesNoCancel);
            });
            Assert.Equal(string.Join(",", new[] { "Yes", "No", "Cancel_dll" }.Select(k => SystemProperties.TranslateData[k])), plainTexts);
        }

        [Fact]
        public void RetryCancelDialogReturnsRetryForItsFirstButton()
        {
            DialogResult result = DialogResult.None;
            Ui.Run(() =>
            {
                // The first button of the RetryCancel box is also named OK, and clicking it
                // returns Retry.
                Ui.Answer<DialogBox>(box => Ui.Click(Ui.Find(box, c => c.Name == "OK")));
                result = DialogBox.Show("Register not found", "Sync", MessageBoxButtons.RetryCancel);
            });
            Assert.Equal(DialogResult.Retry, result);
        }

        [Fact]
        public void ButtonStyleTakesTheImageOfItsTypeFromBesideTheExe()
        {
            // Writes an 8×8 ok.png beside the executable; the style for type "OK" must load it,
            // and finally deletes the file.
            string file = IOUtility.GetApplicationFilePath("ok.png");
            using (Bitmap bitmap = new Bitmap(8, 8)) bitmap.Save(file, ImageFormat.Png);
            try
            {
                Ui.Run(() =>
                {
                    ImageButton button = new ImageButton { Text = "OK" };
                    PrineVik.Core.Services.ThemeService.Theme.ApplyButtonStyle(button, "OK");
                    Assert.Equal(8, button.Image.Width);
                });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CountdownDialogClosesItselfWithItsDefaultResult()
        {
            DialogResult result = DialogResult.None;
            // No handler is queued: given 1 and Retry, the box closes on its own and returns
            // Retry, though its buttons are OK and Cancel.
            Ui.Run(() => result = DialogBox.Show("Closing soon", "Tips", MessageBoxButtons.OKCancel, 1, DialogResult.Retry));
            Assert.Equal(DialogResult.Retry, result);
        }

        private static DataTable Groups()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(1, "Drinks");
            table.Rows.Add(2, "Food");
            table.Rows.Add(3, "Fruit");
            return table;
        }

        [Fact]
        public void DataSelectButtonListPaintsARowWithANullNumberBlank()
        {
            DataTable groups = Groups();
            // The fourth row has a null ID. Item 3 is painted directly so that any exception is
            // caught, and item 4 is the exit button of the four-row list.
            groups.Rows.Add(DBNull.Value, "New");
            Exception error = null;
            Ui.Run(() =>
            {
                Ui.Answer<DataSelect>(form =>
                {
                    Control item = Ui.Find(form, c => c is DataSelect.DataControl && ((DataSelect.DataControl)c).Index == 3);
                    using (Bitmap bitmap = new Bitmap(item.Width, item.Height))
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        try { Ui.CallOn(item.GetType(), item, "OnPaint", new PaintEventArgs(g, item.ClientRectangle)); }
                        catch (Exception ex) { error = ex; }
                    }
                    ClickItem(form, 4);
                });
                DataSelect.SelectData("Group", groups, Styles());
            });
            Assert.Null(error);
        }

        private static DataSelect.ColumnStyleCollection Styles()
        {
            return new DataSelect.ColumnStyleCollection
            {
                new DataSelect.ColumnStyle { Field = "ID", Text = "ID", Width = 60, Format = DataSelect.ColumnStyleFormat.Number },
                new DataSelect.ColumnStyle { Field = "Name", Text = "Name", Width = 160 }
            };
        }

        private static void ClickItem(Form form, int index)
        {
            Ui.Click(Ui.Find(form, c => c is DataSelect.DataControl && ((DataSelect.DataControl)c).Index == index));
        }

        [Fact]
        public void DataSelectButtonListFromATableReturnsTheRowClicked()
        {
            // -2 is neither a row index nor the -1 that exit returns, so a call that never assigns
            // the result fails the assert.
            int result = -2;
            Ui.Run(() =>
            {
                Ui.Answer<DataSelect>(form => ClickItem(form, 1));
                result = DataSelect.SelectData("Group", Groups(), Styles());
            });
            Assert.Equal(1, result);
        }

        [Fact]
        public void DataSelectChangeCallbackGetsEachIndexWhileTheDialogStaysOpen()
        {
            string seen = "";
            bool open = false;
            int result = -2;
            Ui.Run(() =>
            {
                Ui.Answer<DataSelect>(form =>
                {
                    // Items 0 and 2 only report their index to the callback and leave the dialog
                    // open. Item 3 is exit for three rows and returns -1, so seen is "02".
                    ClickItem(form, 0);
                    ClickItem(form, 2);
                    open = form.DialogResult == DialogResult.None;
                    ClickItem(form, 3);
                });
                result = DataSelect.SelectData("Group", Groups(), Styles(), index => seen += index);
            });
            Assert.Equal("02", seen);
            Assert.True(open);
            Assert.Equal(-1, result);
        }
    }
}
