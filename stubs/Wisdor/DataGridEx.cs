// Stand-in for the outside Wisdor.Windows.Controls grid: shows its DataSource (DataTable or
// DataView) through its ColumnStyles, a header row then one row per record, with a scroll bar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wisdor.Windows.Drawing;

namespace Wisdor.Windows.Controls
{
    public enum DataGridExContentAlignment
    {
        MiddleLeft,
        MiddleCenter
    }

    public enum DataGridExColumnPosition
    {
        Left
    }

    public enum DataGridExCellBorderStyle
    {
        FixedSingle
    }

    public enum ControlBorderStyle
    {
        FixedSingleFlat
    }

    public class DataGridExCellEventArgs : EventArgs
    {
        public DataGridExCellEventArgs(int rowIndex, string columnMappingName)
        {
            RowIndex = rowIndex;
            ColumnMappingName = columnMappingName;
        }

        public int RowIndex { get; private set; }
        public string ColumnMappingName { get; private set; }
    }

    public delegate void DataGridExCellEventHandler(object sender, DataGridExCellEventArgs e);

    /// <summary>
    /// A text column: paints the value under MappingName of each record.
    /// </summary>
    public class DataGridExTextBoxColumn
    {
        /// <summary>
        /// The bound property of MappingName, set when the grid binds; null while unbound.
        /// </summary>
        protected PropertyDescriptor _propdesc;

        public DataGridExTextBoxColumn()
        {
            Width = 100;
            Height = 30;
            Alignment = DataGridExContentAlignment.MiddleLeft;
            BackColor = Color.White;
            AlternatingBackColor = Color.White;
            ForeColor = Color.Black;
            Font = new Font("Arial", 10F, FontStyle.Bold);
        }

        public DataGridEx Owner { get; internal set; }
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public string Format { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public DataGridExContentAlignment Alignment { get; set; }
        public DataGridExColumnPosition ColumnPosition { get; set; }
        public Color BackColor { get; set; }
        public Color AlternatingBackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }

        internal void Bind(CurrencyManager source)
        {
            _propdesc = source == null ? null : source.GetItemProperties().Find(MappingName, true);
        }

        public virtual void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            object value = _propdesc == null ? null : _propdesc.GetValue(source.List[rowNum]);
            Paint(g, bounds, Convert.ToString(value), rowNum);
        }

        /// <summary>
        /// Paints the cell's background (alternating by row, the selected row in the grid's
        /// selection colours) and its text.
        /// </summary>
        protected virtual void Paint(Graphics g, Rectangle bounds, string text, int rowNum)
        {
            // An empty selection colour means the system's highlight.
            bool selected = Owner != null && Owner.CurrentRowIndex == rowNum;
            bool systemColors = selected && Owner.SelectionBackColor.IsEmpty;
            Color back = !selected ? (rowNum % 2 == 0 ? BackColor : AlternatingBackColor)
                : systemColors ? SystemColors.Highlight : Owner.SelectionBackColor;
            Color fore = !selected ? ForeColor : systemColors ? SystemColors.HighlightText : Owner.SelectionForeColor;
            using (SolidBrush brush = new SolidBrush(back))
                g.FillRectangle(brush, bounds);
            Rectangle textBounds = bounds;
            if (Owner != null)
                textBounds = new Rectangle(bounds.X + Owner.CellPadding.Left, bounds.Y, bounds.Width - Owner.CellPadding.Horizontal, bounds.Height);
            ControlPaintEx.DrawText(g, text, Font, fore, GetFormat(Alignment), textBounds);
        }

        internal static StringFormat GetFormat(DataGridExContentAlignment alignment)
        {
            return new StringFormat(StringFormatFlags.NoWrap)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = alignment == DataGridExContentAlignment.MiddleLeft ? StringAlignment.Near : StringAlignment.Center
            };
        }
    }

    /// <summary>
    /// A check-box column over a bool field; the grid's CellClicked handler toggles it.
    /// </summary>
    public class DataGridExCheckBoxColumn : DataGridExTextBoxColumn
    {
        public override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            object value = _propdesc == null ? null : _propdesc.GetValue(source.List[rowNum]);
            base.Paint(g, bounds, string.Empty, rowNum);
            Rectangle box = new Rectangle(bounds.X + (bounds.Width - 16) / 2, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
            ControlPaint.DrawCheckBox(g, box, value is bool && (bool)value ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
        }
    }

    public class DataGridExColumnStyleCollection : List<DataGridExTextBoxColumn>
    {
        private readonly DataGridEx owner;

        internal DataGridExColumnStyleCollection(DataGridEx owner)
        {
            this.owner = owner;
        }

        public new void Add(DataGridExTextBoxColumn column)
        {
            column.Owner = owner;
            base.Add(column);
        }

        public DataGridExTextBoxColumn this[string mappingName]
        {
            get { return Find(c => c.MappingName == mappingName); }
        }
    }

    public class DataGridEx : Control
    {
        private object dataSource;
        private CurrencyManager currencyManager;
        private readonly VScrollBar vScrollBar = new VScrollBar();

        public DataGridEx()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            ColumnStyles = new DataGridExColumnStyleCollection(this);
            CurrentRowIndex = -1;
            ColumnHeadersHeight = 19;
            ColumnHeadersFont = new Font("Arial", 9F, FontStyle.Bold);
            CellPadding = new Padding(2, 0, 2, 0);
            vScrollBar.Dock = DockStyle.Right;
            vScrollBar.Visible = false;
            vScrollBar.ValueChanged += delegate { Invalidate(); };
            Controls.Add(vScrollBar);
        }

        public event DataGridExCellEventHandler CellClicked;

        public DataGridExColumnStyleCollection ColumnStyles { get; private set; }
        public int CurrentRowIndex { get; set; }
        public bool ShowRowNumberOnHeader { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ControlBorderStyle BorderStyle { get; set; }
        public DataGridExCellBorderStyle CellBorderStyle { get; set; }
        public Padding CellPadding { get; set; }
        public int ColumnHeadersHeight { get; set; }
        public Color ColumnHeadersBackColor { get; set; }
        public Color ColumnHeadersForeColor { get; set; }
        public Font ColumnHeadersFont { get; set; }
        public bool RowHeadersVisible { get; set; }
        public Color RowHeadersBackColor { get; set; }
        public Color RowHeadersForeColor { get; set; }
        public Font RowHeadersFont { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
        public VScrollBar VScrollBar { get { return vScrollBar; } }

        /// <summary>
        /// A DataTable or DataView; setting it binds every column style and selects no row.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (BindingContext == null) BindingContext = new BindingContext();
                currencyManager = value == null ? null : (CurrencyManager)BindingContext[value];
                if (currencyManager != null)
                    currencyManager.ListChanged += delegate { UpdateScrollBar(); Invalidate(); };
                foreach (DataGridExTextBoxColumn column in ColumnStyles)
                    column.Bind(currencyManager);
                CurrentRowIndex = -1;
                UpdateScrollBar();
                Invalidate();
            }
        }

        private int RowCount { get { return currencyManager == null ? 0 : currencyManager.Count; } }

        private int RowHeight { get { return ColumnStyles.Count == 0 ? 30 : ColumnStyles[0].Height; } }

        private int VisibleRows { get { return Math.Max(1, (Height - 2 * BorderWidth - ColumnHeadersHeight) / RowHeight); } }

        private void UpdateScrollBar()
        {
            vScrollBar.Visible = RowCount > VisibleRows;
            vScrollBar.Maximum = Math.Max(0, RowCount - 1);
            vScrollBar.LargeChange = VisibleRows;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBar();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int x = BorderWidth;
            int top = BorderWidth + ColumnHeadersHeight;
            foreach (DataGridExTextBoxColumn column in ColumnStyles)
            {
                Rectangle header = new Rectangle(x, BorderWidth, column.Width, ColumnHeadersHeight);
                using (SolidBrush brush = new SolidBrush(ColumnHeadersBackColor))
                    g.FillRectangle(brush, header);
                ControlPaintEx.DrawText(g, column.HeaderText, ColumnHeadersFont, ColumnHeadersForeColor,
                    DataGridExTextBoxColumn.GetFormat(column.Alignment), header);
                for (int row = vScrollBar.Value, y = top; row < RowCount && y < Height; row++, y += column.Height)
                {
                    Rectangle cell = new Rectangle(x, y, column.Width, column.Height);
                    column.Paint(g, cell, currencyManager, row);
                    if (CellBorderStyle == DataGridExCellBorderStyle.FixedSingle)
                        ControlPaint.DrawBorder(g, cell, ControlPaint.Dark(column.BackColor), ButtonBorderStyle.Solid);
                }
                x += column.Width;
            }
            if (BorderWidth > 0)
                ControlPaint.DrawBorder(g, ClientRectangle, BorderColor, BorderWidth, ButtonBorderStyle.Solid, BorderColor, BorderWidth,
                    ButtonBorderStyle.Solid, BorderColor, BorderWidth, ButtonBorderStyle.Solid, BorderColor, BorderWidth, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// A click on a record selects it and raises CellClicked with its column.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int y = e.Y - BorderWidth - ColumnHeadersHeight;
            int row = vScrollBar.Value + y / RowHeight;
            if (y < 0 || row >= RowCount) return;
            int x = BorderWidth;
            foreach (DataGridExTextBoxColumn column in ColumnStyles)
            {
                if (e.X >= x && e.X < x + column.Width)
                {
                    CurrentRowIndex = row;
                    if (CellClicked != null)
                        CellClicked(this, new DataGridExCellEventArgs(row, column.MappingName));
                    Invalidate();
                    return;
                }
                x += column.Width;
            }
        }
    }
}
