/*
 * Exercises the record picker DataSelect in single- and multi-select modes, its read-only ShowData
 * mode, the click check of GridEx, and the text that DataGridExFormattedTextBoxColumn builds for a
 * cell. The dialog tests run on the shared UI thread and script the modal form through Ui.Answer.
 * Rows are clicked with simulated mouse releases, and buttons are found by their translated
 * captions. All grids use one five-row table shown through four parallel column arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrineVik.Core;
using PrineVik.UI;
using Wisdor.Windows.Controls;
using Xunit;

namespace HotKeyEditor.Tests
{
    public class TableGridTests
    {
        /// <summary>
        /// Headers, Mappings, Widths and Alignments are parallel arrays: index i of each describes
        /// column i, so all four must keep the same length.
        /// </summary>
        private static readonly string[] Headers = { "Name", "Price", "Date", "Stock" };
        private static readonly string[] Mappings = { "Name", "Price", "Date", "Stock" };
        private static readonly int[] Widths = { 40, 20, 25, 15 };
        private static readonly DataGridExContentAlignment[] Alignments =
        {
            DataGridExContentAlignment.MiddleLeft, DataGridExContentAlignment.MiddleLeft,
            DataGridExContentAlignment.MiddleCenter, DataGridExContentAlignment.MiddleCenter
        };

        private static DataTable Table()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Price", typeof(decimal));
            table.Columns.Add("Date", typeof(DateTime));
            table.Columns.Add("Stock", typeof(bool));
            // Row i holds "Item i", price 1.5 + i, date 1 January + i days and Stock true for even
            // i; for example, row 3 is "Item 3", 4.5, 4 January, false.
            for (int i = 0; i < 5; i++)
                table.Rows.Add("Item " + i, 1.5m + i, new DateTime(2026, 1, 1 + i), i % 2 == 0);
            return table;
        }

        /// <summary>
        /// Clicks a record of the dialog's grid: x pixels from the grid's left edge.
        /// </summary>
        private static void ClickRow(DataSelect form, int row, int x)
        {
            DataGridEx grid = Ui.Field<DataGridEx>(form, "dataGrid");
            // The y value goes past the border and the header, then row times the first column's
            // row height, plus 5 pixels into that row; for example, row 3 lands 5 pixels below the
            // top of the fourth record.
            Mouse.Release(grid, new Point(x, grid.BorderWidth + grid.ColumnHeadersHeight + row * grid.ColumnStyles[0].Height + 5));
        }

        private static void ClickButton(Form form, string text)
        {
            // Captions come from SystemProperties.TranslateData, so text is a translation key;
            // Single throws if no button, or more than one, shows that caption.
            Ui.Click(form.Controls.OfType<ImageButton>().Single(b => b.Text == SystemProperties.TranslateData[text]));
        }

        /// <summary>
        /// The answer is queued before SelectData because SelectData blocks in the modal dialog
        /// until answer closes it; result stays null if the dialog returns nothing.
        /// </summary>
        private static int[] Select(bool multiSelect, Action<DataSelect> answer, bool acceptEmpty = false)
        {
            int[] result = null;
            Ui.Run(() =>
            {
                Ui.Answer(answer);
                result = DataSelect.SelectData("Pick", 500, 400, multiSelect, acceptEmpty, Table(), Headers, Mappings, Widths, Alignments);
            });
            return result;
        }

        [Fact]
        public void SingleSelectReturnsTheClickedRowOnOkAndNullOnCancel()
        {
            // The same click gives index 3 on OK and null on Cancel.
            Assert.Equal(new[] { 3 }, Select(false, form => { ClickRow(form, 3, 100); ClickButton(form, "OK"); }));
            Assert.Null(Select(false, form => { ClickRow(form, 3, 100); ClickButton(form, "Cancel_dll"); }));
        }

        [Fact]
        public void MultiSelectReturnsTheTickedRows()
        {
            // At x = 10, the clicks tick rows 1, 2 and 4, and the second click on row 2 unticks
            // it. The click at x = 200 on row 0 ticks nothing, so OK returns 1 and 4.
            Assert.Equal(new[] { 1, 4 }, Select(true, form =>
            {
                ClickRow(form, 1, 10);
                ClickRow(form, 2, 10);
                ClickRow(form, 4, 10);
                ClickRow(form, 2, 10);
                ClickRow(form, 0, 200);
                ClickButton(form, "OK");
            }));
        }

        [Fact]
        public void MultiSelectOkWithNothingTickedStaysOpenUnlessEmptyIsAccepted()
        {
            bool stayedOpen = false;
            Assert.Null(Select(true, form =>
            {
                ClickButton(form, "OK");
                // Read before Cancel, which closes the form.
                stayedOpen = form.Visible && form.DialogResult == DialogResult.None;
                ClickButton(form, "Cancel_dll");
            }));
            Assert.True(stayedOpen);
            // With acceptEmpty true, OK with nothing ticked returns an empty array rather than
            // null.
            Assert.Empty(Select(true, form => ClickButton(form, "OK"), true));
        }

        [Fact]
        public void ShowDataShowsTheTableWithOneExitButton()
        {
            int buttons = 0, rows = 0;
            Color back = Color.Empty;
            Ui.Run(() =>
            {
                // The values are read while the dialog is open; Exit then closes it, so ShowData
                // returns.
                Ui.Answer<DataSelect>(form =>
                {
                    buttons = form.Controls.OfType<ImageButton>().Count();
                    rows = ((DataTable)Ui.Field<DataGridEx>(form, "dataGrid").DataSource).Rows.Count;
                    back = Ui.Field<DataGridEx>(form, "dataGrid").BackColor;
                    ClickButton(form, "Exit_dll");
                });
                DataSelect.ShowData("Items", 500, 400, Table(), Headers, Mappings, Widths, Alignments);
            });
            Assert.Equal(1, buttons);
            Assert.Equal(5, rows);
            // The grid below its rows shows the theme's grid colour, not black.
            Assert.Equal(PrineVik.Core.Services.ThemeService.Theme.Grid.GridBackColor, back);
        }

        [Fact]
        public void GridExIgnoresClicksWhileItsCheckFails()
        {
            Ui.Run(() =>
            {
                bool allowed = false;
                GridEx grid = UIUtility.GetGridEx(400, 300, Headers, Mappings, Widths, Alignments, true, null, false, typeof(DataGridExFormattedTextBoxColumn));
                grid.DataSource = Table();
                grid.CheckDataMethod = () => allowed;
                // The point lies 5 pixels into record 2, by the same sum as ClickRow.
                Point cell = new Point(50, grid.BorderWidth + grid.ColumnHeadersHeight + 2 * grid.ColumnStyles[0].Height + 5);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X, cell.Y, 0);
                // The protected handlers are called through reflection; while CheckDataMethod
                // returns false, the press and release leave no current row (-1).
                Ui.CallOn(typeof(GridEx), grid, "OnMouseDown", click);
                Ui.CallOn(typeof(GridEx), grid, "OnMouseUp", click);
                Assert.Equal(-1, grid.CurrentRowIndex);
                // CheckDataMethod reads allowed through the closure, so the change takes effect on
                // the next click.
                allowed = true;
                Ui.CallOn(typeof(GridEx), grid, "OnMouseDown", click);
                Ui.CallOn(typeof(GridEx), grid, "OnMouseUp", click);
                Assert.Equal(2, grid.CurrentRowIndex);
            });
        }

        [Fact]
        public void FormattedColumnTextFollowsTypeFormatAndMappings()
        {
            // Booleans show as Yes or No even from 1. Numbers with no format use "N", and a given
            // format is applied, as with int under "C". Dates with no format use ToString().
            // DBNull gives "", and strings ignore the format. Expected values are built with the
            // same culture, so they hold on any machine.
            Assert.Equal("Yes", DataGridExFormattedTextBoxColumn.GetColumnText(1, typeof(bool), null));
            Assert.Equal("No", DataGridExFormattedTextBoxColumn.GetColumnText(false, typeof(bool), null));
            Assert.Equal(1.5m.ToString("N"), DataGridExFormattedTextBoxColumn.GetColumnText(1.50, typeof(double), null));
            Assert.Equal(1234.5m.ToString("N3"), DataGridExFormattedTextBoxColumn.GetColumnText(1234.5m, typeof(decimal), "N3"));
            Assert.Equal(2m.ToString("C"), DataGridExFormattedTextBoxColumn.GetColumnText(2, typeof(int), "C"));
            Assert.Equal(new DateTime(2026, 1, 2).ToString(), DataGridExFormattedTextBoxColumn.GetColumnText(new DateTime(2026, 1, 2), typeof(DateTime), null));
            Assert.Equal(new DateTime(2026, 1, 2).ToString("d"), DataGridExFormattedTextBoxColumn.GetColumnText(new DateTime(2026, 1, 2, 9, 30, 0), typeof(DateTime), "d"));
            Assert.Equal(new DateTime(2026, 1, 2, 9, 30, 0).ToString("t"), DataGridExFormattedTextBoxColumn.GetColumnText(new DateTime(2026, 1, 2, 9, 30, 0), typeof(DateTime), "t"));
            Assert.Equal("", DataGridExFormattedTextBoxColumn.GetColumnText(DBNull.Value, typeof(int), "N"));
            Assert.Equal("abc", DataGridExFormattedTextBoxColumn.GetColumnText("abc", typeof(string), "N"));
        }

        /// <summary>
        /// A plain object with a public field, used as an unbound list item.
        /// </summary>
        public class Entry
        {
            public string State;
        }

        /// <summary>
        /// Records each painted text instead of drawing it, so the tests can pass a null Graphics.
        /// </summary>
        private class TextColumn : DataGridExFormattedTextBoxColumn
        {
            public readonly List<string> Texts = new List<string>();

            protected override void Paint(Graphics g, Rectangle bounds, string text, int rowNum)
            {
                Texts.Add(text);
            }
        }

        [Fact]
        public void UnboundItemWithANullFieldPaintsBlankBesideItsValueMappings()
        {
            DataGridEx grid = new DataGridEx();
            TextColumn column = new TextColumn { MappingName = "State" };
            column.ValueTextMappings = new Dictionary<object, string> { { "A", "Active" } };
            grid.ColumnStyles.Add(column);
            // The second entry's State stays null, and the mappings know only "A".
            List<Entry> entries = new List<Entry> { new Entry { State = "A" }, new Entry() };
            grid.DataSource = entries;
            // The grid's CurrencyManager for the list is what Paint reads each row's value
            // through.
            CurrencyManager source = (CurrencyManager)grid.BindingContext[entries];
            column.Paint(null, Rectangle.Empty, source, 0);
            column.Paint(null, Rectangle.Empty, source, 1);
            // "A" maps to "Active", and the null field paints as blank text.
            Assert.Equal(new[] { "Active", "" }, column.Texts);
        }
    }
}
