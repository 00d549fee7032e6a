// Stand-in for the outside Wisdor.Windows.Controls.ItemView library: the paged grid of hotkeys.
// A page shows RowCount x ColumnCount cells; page N holds positions (N-1)*cells+1 .. N*cells.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Wisdor.Windows.Drawing;

namespace Wisdor.Windows.Controls.ItemView
{
    public delegate DataRow[] GetItemDataEventHandler(int startPosition, int endPosition);

    public delegate void PositionChangedEventHandler(ItemView item, int originalPosition, int newPosition);

    /// <summary>
    /// Shows the view's messages.
    /// </summary>
    public class MessageBoxService
    {
        public virtual void Show(string message)
        {
            MessageBox.Show(message);
        }
    }

    /// <summary>
    /// The view's own captions.
    /// </summary>
    public class Translate
    {
        public virtual string GetText(string key)
        {
            switch (key)
            {
                case "PriorPage": return "Prior";
                case "NextPage": return "Next";
                case "SamePosition": return "Page {0}: more than one key at position {1}";
                default: return key;
            }
        }
    }

    /// <summary>
    /// One cell: a key (Code set) or a blank cell. In design mode a key dragged onto another cell
    /// is moved there.
    /// </summary>
    public class ItemView : Control
    {
        public ItemView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public string Code { get; set; }
        public string Description { get; set; }
        public int Position { get; set; }
        public bool Selected { get; set; }

        /// <summary>
        /// False: a cell keeps the grid's colours when the form's theme is applied.
        /// </summary>
        public bool UseThemeStyle { get { return false; } }

        private ItemContainerView ContainerView { get { return Parent as ItemContainerView; } }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ItemContainerView container = ContainerView;
            if (container == null) return;
            ItemView target = container.GetChildAtPoint(new Point(Left + e.X, Top + e.Y)) as ItemView;
            if (container.IsDesignMode && target != null && target != this && !string.IsNullOrEmpty(Code))
                container.MoveItem(this, target);
            else if (target == this)
                container.ClickItem(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            ControlPaintEx.DrawText(g, Description, Font, ForeColor,
                new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }, ClientRectangle);
            ItemContainerView container = ContainerView;
            if (Selected && container != null)
                ControlPaint.DrawBorder(g, ClientRectangle, container.BorderColor, 3, ButtonBorderStyle.Solid, container.BorderColor, 3,
                    ButtonBorderStyle.Solid, container.BorderColor, 3, ButtonBorderStyle.Solid, container.BorderColor, 3, ButtonBorderStyle.Solid);
        }
    }

    public class ItemContainerView : Control
    {
        private const int PAGER_WIDTH = 70;
        private readonly List<ItemView> items = new List<ItemView>();
        private int pageIndex = -1;
        private ItemView selectedItem;
        private Rectangle priorBounds;
        private Rectangle nextBounds;

        public ItemContainerView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            RowCount = 5;
            ColumnCount = 6;
            ItemMargin = 1;
            BorderWidth = 2;
            ItemFont = new Font("Arial", 10F, FontStyle.Bold);
            ItemEmptyBackColor = Color.FromArgb(113, 113, 113);
            PriorPageBackColor = Color.Brown;
            NextPageBackColor = Color.Brown;
            MessageBoxService = new MessageBoxService();
            TranslateServie = new Translate();
        }

        public event EventHandler ItemClickEvent;
        public event GetItemDataEventHandler GetItemDataEvent;
        public event PositionChangedEventHandler PositionChangedEvent;

        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public new Color DefaultBackColor { get; set; }
        public new Color DefaultForeColor { get; set; }
        public bool IsDesignMode { get; set; }
        public bool IsNeedShowPrior { get; set; }
        public bool Isvirtual { get; set; }
        public string PositionFieldName { get; set; }
        public string ItemCodeFieldName { get; set; }
        public string ItemDescriptionFieldName { get; set; }
        public string ItemTypeIDFieldName { get; set; }
        public string ItemBackColorFieldName { get; set; }
        public string ItemForeColorFieldName { get; set; }
        public string ItemFontNameFieldName { get; set; }
        public string ItemFontSizeFieldName { get; set; }
        public string ItemFontBoldFieldName { get; set; }
        public string ItemFontItalicFieldName { get; set; }
        public string ItemFontUnderlineFieldName { get; set; }
        public string ItemFontStrikeoutFieldName { get; set; }
        public Color ItemEmptyBackColor { get; set; }
        public Font ItemFont { get; set; }
        public Color ItemForeColor { get; set; }
        public Color ItemHasDataBackColor { get; set; }
        public int ItemMargin { get; set; }
        public Size ItemSize { get; set; }
        public Color NextPageBackColor { get; set; }
        public Color PriorPageBackColor { get; set; }
        public Color PriorLevelBackColor { get; set; }
        public Color ParentItemBackColor { get; set; }
        public Color ParentItemForeColor { get; set; }
        public string ParentItemCode { get; set; }
        public Color TransferItemBackColor { get; set; }
        public MessageBoxService MessageBoxService { get; set; }
        public Translate TranslateServie { get; set; }

        public ItemView this[int index] { get { return items[index]; } }

        public ItemView SelectedItem { get { return selectedItem; } }

        private int CellCount { get { return RowCount * ColumnCount; } }

        /// <summary>
        /// Setting it, to the same value too, asks GetItemDataEvent for the page's rows and shows
        /// them, the first cell selected; a page below 1 shows blank cells.
        /// </summary>
        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                pageIndex = value;
                LoadPage();
            }
        }

        private void LoadPage()
        {
            SuspendLayout();
            selectedItem = null;
            foreach (ItemView item in items) item.Dispose();
            items.Clear();
            Controls.Clear();
            int start = (Math.Max(pageIndex, 1) - 1) * CellCount + 1;
            for (int i = 0; i < CellCount; i++)
            {
                ItemView item = new ItemView { Position = start + i, BackColor = ItemEmptyBackColor, Font = ItemFont };
                items.Add(item);
                Controls.Add(item);
            }
            if (pageIndex >= 1)
            {
                DataRow[] rows = GetItemDataEvent == null ? null : GetItemDataEvent(start, start + CellCount - 1);
                foreach (DataRow row in rows ?? new DataRow[0])
                {
                    int position = Convert.ToInt32(row[PositionFieldName]);
                    if (position >= start && position < start + CellCount)
                        FillItem(items[position - start], row);
                }
                if (items.Count > 0) Select(items[0]);
            }
            ResumeLayout();
            ResizeItems();
        }

        private static string Field(DataRow row, string fieldName)
        {
            return string.IsNullOrEmpty(fieldName) || !row.Table.Columns.Contains(fieldName) || row[fieldName] == DBNull.Value
                ? null : row[fieldName].ToString();
        }

        private void FillItem(ItemView item, DataRow row)
        {
            item.Code = Field(row, ItemCodeFieldName);
            item.Description = Field(row, ItemDescriptionFieldName);
            string back = Field(row, ItemBackColorFieldName);
            string fore = Field(row, ItemForeColorFieldName);
            item.BackColor = back == null ? DefaultBackColor : Color.FromArgb(Convert.ToInt32(back));
            item.ForeColor = fore == null ? DefaultForeColor : Color.FromArgb(Convert.ToInt32(fore));
            string fontName = Field(row, ItemFontNameFieldName);
            string fontSize = Field(row, ItemFontSizeFieldName);
            FontStyle style = FontStyle.Regular;
            if (Field(row, ItemFontBoldFieldName) == "1") style |= FontStyle.Bold;
            if (Field(row, ItemFontItalicFieldName) == "1") style |= FontStyle.Italic;
            if (Field(row, ItemFontUnderlineFieldName) == "1") style |= FontStyle.Underline;
            if (Field(row, ItemFontStrikeoutFieldName) == "1") style |= FontStyle.Strikeout;
            item.Font = new Font(fontName ?? ItemFont.Name, fontSize == null ? ItemFont.Size : Convert.ToSingle(fontSize), style);
        }

        private void Select(ItemView item)
        {
            if (selectedItem != null)
            {
                selectedItem.Selected = false;
                selectedItem.Invalidate();
            }
            selectedItem = item;
            if (item != null)
            {
                item.Selected = true;
                item.Invalidate();
            }
        }

        internal void ClickItem(ItemView item)
        {
            Select(item);
            if (ItemClickEvent != null) ItemClickEvent(item, EventArgs.Empty);
        }

        /// <summary>
        /// Moves a key onto the target cell, the key there (if any) going to the key's old place,
        /// then shows the page again, the key selected before still selected.
        /// </summary>
        internal void MoveItem(ItemView item, ItemView target)
        {
            int from = item.Position, to = target.Position;
            int selected = selectedItem == null ? 0 : selectedItem.Position;
            if (selected == from) selected = to;
            else if (selected == to && !string.IsNullOrEmpty(target.Code)) selected = from;
            if (!string.IsNullOrEmpty(target.Code) && PositionChangedEvent != null)
                PositionChangedEvent(target, to, from);
            if (PositionChangedEvent != null)
                PositionChangedEvent(item, from, to);
            PageIndex = pageIndex;
            Select(items.Find(i => i.Position == selected));
        }

        /// <summary>
        /// Lays the cells out in rows, the page buttons in a strip on the right; after RowCount or
        /// ColumnCount changed, the page is shown again in the new cells.
        /// </summary>
        public void ResizeItems()
        {
            if (RowCount <= 0 || ColumnCount <= 0) return;
            if (items.Count != CellCount)
            {
                LoadPage();
                return;
            }
            int width = (Width - 2 * BorderWidth - PAGER_WIDTH) / ColumnCount;
            int height = (Height - 2 * BorderWidth) / RowCount;
            for (int i = 0; i < items.Count; i++)
                items[i].Bounds = new Rectangle(BorderWidth + (i % ColumnCount) * width + ItemMargin, BorderWidth + (i / ColumnCount) * height + ItemMargin,
                    width - 2 * ItemMargin, height - 2 * ItemMargin);
            int pagerLeft = Width - BorderWidth - PAGER_WIDTH;
            int half = (Height - 2 * BorderWidth) / 2;
            priorBounds = new Rectangle(pagerLeft + ItemMargin, BorderWidth + ItemMargin, PAGER_WIDTH - 2 * ItemMargin, half - 2 * ItemMargin);
            nextBounds = new Rectangle(pagerLeft + ItemMargin, BorderWidth + half + ItemMargin, PAGER_WIDTH - 2 * ItemMargin, half - 2 * ItemMargin);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeItems();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (priorBounds.Contains(e.Location) && pageIndex > 1)
                PageIndex = pageIndex - 1;
            else if (nextBounds.Contains(e.Location))
                PageIndex = pageIndex + 1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            using (SolidBrush prior = new SolidBrush(PriorPageBackColor), next = new SolidBrush(NextPageBackColor))
            {
                e.Graphics.FillRectangle(prior, priorBounds);
                e.Graphics.FillRectangle(next, nextBounds);
            }
            ControlPaintEx.DrawText(e.Graphics, TranslateServie.GetText("PriorPage") + (pageIndex >= 1 ? "\n" + pageIndex : ""), ItemFont, Color.White, center, priorBounds);
            ControlPaintEx.DrawText(e.Graphics, TranslateServie.GetText("NextPage"), ItemFont, Color.White, center, nextBounds);
            if (BorderWidth > 0)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, BorderWidth, ButtonBorderStyle.Solid, BorderColor, BorderWidth,
                    ButtonBorderStyle.Solid, BorderColor, BorderWidth, ButtonBorderStyle.Solid, BorderColor, BorderWidth, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// False, after a message naming the page, when two keys share a position.
        /// </summary>
        public bool DataCheck()
        {
            DataRow[] rows = GetItemDataEvent == null ? null : GetItemDataEvent(1, int.MaxValue);
            HashSet<int> positions = new HashSet<int>();
            foreach (DataRow row in rows ?? new DataRow[0])
            {
                int position = Convert.ToInt32(row[PositionFieldName]);
                if (!positions.Add(position))
                {
                    MessageBoxService.Show(string.Format(TranslateServie.GetText("SamePosition"), (position - 1) / CellCount + 1, position));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Drops the selection and the keys shown, before the caller renumbers them.
        /// </summary>
        public void ResetDesignItems(string code)
        {
            Select(null);
            foreach (ItemView item in items)
            {
                item.Code = null;
                item.Description = null;
                item.BackColor = ItemEmptyBackColor;
                item.Invalidate();
            }
        }
    }
}
