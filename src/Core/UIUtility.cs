/*
 * Static helpers for a WinForms UI: placing and sizing forms against the primary screen's full
 * bounds, editing TextBox text from code (insert at the caret, backspace), a wait indicator,
 * finding the innermost container under a screen point, and building themed DataGridEx and GridEx
 * grids from parallel column arrays. The grid builders form a chain: the shorter GetGrid overloads
 * fill in defaults and forward step by step to the eleven-argument GetGrid, and the ten-argument
 * GetGridEx forwards to the eleven-argument GetGridEx. The grid builders read the static
 * scroll-bar width and row height on every call. Waiting and StopWaiting both branch on the same
 * private image field and share one wait form.
 */
#region using

using System;
using System.Windows.Forms;
using System.Drawing;
using Wisdor.Windows.Controls;
using System.Collections.Generic;
using PrineVik.Core.Services;

#endregion

namespace PrineVik.Core
{
	/// <summary>
	/// Every member is static, so settings and state kept in the static fields are shared by all
	/// callers in the process.
	/// </summary>
	public class UIUtility
	{
		public static int UIThreadId;

		//VScrollBar的宽度
		public static int VScrollBarWidth = 40;

		//DataGrid中的行高度
		public static int DataGridRowHeight = 30;

		//标示VS是否正处在设计模式
		private static bool isDesignMode = true;

		//TextBox聚焦时自动全选文本
		private static TextBox _textBoxToSelectAll = null;

		//等待框
		private static FormEx sandGlassForm = new FormEx();

		//沙漏图片
		private static Bitmap image = null;

		//标示VS是否运行在设计模式中
		public static bool IsDesignMode
		{
			// The backing field starts as true, so this property reports design mode until a
			// caller assigns false.
			get { return isDesignMode; }
			set { isDesignMode = value; }
		}

		//是否是垂直屏幕
		public static bool IsVerticalScreen
		{
			// Compares the primary screen's height and width, so a square screen counts as not
			// vertical. Example: width 768 and height 1024 give true.
			get { return UIUtility.ScreenHeight > UIUtility.ScreenWidth; }
		}

		//屏幕宽度
		public static int ScreenWidth
		{
			// Reads the full bounds of the primary screen on each call, including any taskbar
			// area, so the value follows resolution changes and ignores secondary monitors.
			get { return Screen.PrimaryScreen.Bounds.Width; }
		}

		//屏幕高度
		public static int ScreenHeight
		{
			get { return Screen.PrimaryScreen.Bounds.Height; }
		}

        /// <summary>
        /// Returns false without measuring anything.
        /// </summary>
        public static bool NeedToMagnifyForm()
        {
            return false;
        }

		/// <summary>
		/// 全屏
		/// </summary>
		/// <param name="form">窗体</param>
		public static void FullScreen(Form form)
		{
			if (form == null) throw new ArgumentNullException("form");
            // Only FormEx instances get ScaleForm; ordinary forms are just resized. ScaleForm runs
            // before the size is assigned, so the final size is the screen size whatever ScaleForm
            // did to Width and Height.
            if (form as FormEx != null)
            {
                (form as FormEx).ScaleForm();
            }
            // A manual start position keeps the form's start position setting from moving it when
            // shown, and the Normal state makes the explicit bounds below apply instead of a
            // maximized layout.
            form.StartPosition = FormStartPosition.Manual;
			form.WindowState = FormWindowState.Normal;
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;

            // Uses the full bounds, not the working area, so the form covers the taskbar region
            // and sits at the primary screen's origin.
            form.Width = screenWidth;
            form.Height = screenHeight;
            form.Left = 0;
            form.Top = 0;
        }

		/// <summary>
		/// 屏幕居中
		/// </summary>
		/// <param name="form">窗体</param>
		public static void CenterScreen(Form form)
		{
			if (form == null) throw new ArgumentNullException("form");
			form.StartPosition = FormStartPosition.Manual;
			int screenWidth = Screen.PrimaryScreen.Bounds.Width;
			int screenHeight = Screen.PrimaryScreen.Bounds.Height;
			// Clamps to 0 when the form is larger than the screen, so its top-left corner stays on
			// screen. Example: screen width 1024 and form width 800 give Left = 112; form width
			// 1200 gives 0 instead of -88. Integer division drops an odd pixel.
			form.Left = screenWidth - form.Width > 0 ? (screenWidth - form.Width) / 2 : 0;
			form.Top = screenHeight - form.Height > 0 ? (screenHeight - form.Height) / 2 : 0;
		}

		/// <summary>
		/// 屏幕顶部居中
		/// </summary>
		/// <param name="form">窗体</param>
		public static void TopCenterScreen(Form form)
		{
			if (form == null) throw new ArgumentNullException("form");
			form.StartPosition = FormStartPosition.Manual;
			int screenWidth = Screen.PrimaryScreen.Bounds.Width;
			// No clamping here: a form wider than the screen gets a negative Left, e.g. screen
			// 1024 and form 1200 give -88.
			form.Left = (screenWidth - form.Width) / 2;
			form.Top = 0;
		}

		/// <summary>
		/// 屏幕底部居中
		/// </summary>
		/// <param name="form">窗体</param>
		public static void BottomCenterScreen(Form form)
		{
			if (form == null) throw new ArgumentNullException("form");
			form.StartPosition = FormStartPosition.Manual;
			int screenWidth = Screen.PrimaryScreen.Bounds.Width;
			int screenHeight = Screen.PrimaryScreen.Bounds.Height;
			form.Left = (screenWidth - form.Width) / 2;
			// Puts the form's bottom edge on the bottom of the full screen bounds; a form taller
			// than the screen gets a negative Top.
			form.Top = screenHeight - form.Height;
		}

		/// <summary>
		/// 父对象居中
		/// </summary>
		/// <param name="control">控件</param>
		public static void CenterParent(Control control)
		{
			if (control == null) throw new ArgumentNullException("control");
			int parentWidth = 0;
			int parentHeight = 0;
			// Without a parent the control is centered against the primary screen size. With a
			// parent, the parent's outer Width and Height are used, not its client area, so the
			// parent's borders count toward the centering.
			if (control.Parent == null)
			{
				parentWidth = Screen.PrimaryScreen.Bounds.Width;
				parentHeight = Screen.PrimaryScreen.Bounds.Height;
			}
			else
			{
				parentWidth = control.Parent.Width;
				parentHeight = control.Parent.Height;
			}
			control.Left = (parentWidth - control.Width) / 2;
			control.Top = (parentHeight - control.Height) / 2;
		}

		/// <summary>
		/// 设置自左上角为原点的位置
		/// 在静窗体显示之前设置
		/// </summary>
		/// <param name="form"></param>
		/// <param name="location"></param>
		public static void SetLocation(Form form, Point location)
		{
			// No null check: a null form throws NullReferenceException. The manual start position
			// is needed, or the form's start position setting can move the form when it is shown
			// and discard this Location.
			form.StartPosition = FormStartPosition.Manual;
			form.Location = location;
		}

		/// <summary>
		/// 隐藏鼠标
		/// </summary>
		public static void HideCursor()
		{
		}

		/// <summary>
		/// 显示鼠标
		/// </summary>
		public static void ShowCursor()
		{
		}

		/// <summary>
		/// 获取父控件下的所有文本框编辑控件
		/// </summary>
		/// <param name="parentControl">父控件</param>
		/// <returns>文本框编辑控件的数组</returns>
		public static List<Control> GetEditableControls(Control parentControl)
		{
			// Walks every descendant depth-first, not just direct children, and also recurses into
			// TextBoxes. A TextBox is added before its own descendants. A null parentControl
			// throws NullReferenceException.
			List<Control> result = new List<Control>();
			foreach (Control control in parentControl.Controls)
			{
				if (control is TextBox)
				{
					result.Add(control);
				}
				result.AddRange(UIUtility.GetEditableControls(control));
			}
			return result;
		}

		/// <summary>
		/// 刷新控件的显示内容
		/// </summary>
		/// <param name="control">显示内容刷新的控件</param>
		public static void RefreshControl(Control control)
		{
			// Control.Update paints regions that are already invalidated, right away and
			// synchronously. It does not invalidate the control itself, so a change that was never
			// invalidated is not redrawn by this call.
			control.Update();
		}

		/// <summary>
		/// 使文本框获得焦点时全选文本
		/// </summary>
		/// <param name="textBox">需要实现获得焦点时全选文本的文本框</param>
		public static void MakeTextBoxSelectAll(TextBox textBox)
		{
			// A null argument is ignored and the previous target is kept. Only one TextBox is
			// remembered at a time; a later call replaces the earlier one.
			if (textBox == null) return;
			_textBoxToSelectAll = textBox;
		}

		/// <summary>
		/// 使文本框激活的时候 光标置于文字末尾
		/// </summary>
		/// <param name="textBox"></param>
		public static void MakeTextBoxCaretToEnd(TextBox textBox)
		{
			// Setting SelectionStart to the text length puts the caret after the last character,
			// and a zero SelectionLength clears any selection. A null textBox throws
			// NullReferenceException.
			textBox.SelectionStart = textBox.Text.Length;
			textBox.SelectionLength = 0;
		}

		/// <summary>
		/// Same steps as the TextBox overload; the compiler picks this one when the argument's
		/// static type is TextBoxEx.
		/// </summary>
		public static void MakeTextBoxCaretToEnd(TextBoxEx textBox)
		{
			textBox.SelectionStart = textBox.Text.Length;
			textBox.SelectionLength = 0;
		}

		/// <summary>
		/// 实现文本框获得焦点时全选文本的Timer方法
		/// </summary>
		/// <param name="sender">事件发送者</param>
		/// <param name="e">事件参数</param>
		private static void _tmrTextBoxFocusSelectAll_Tick(object sender, EventArgs e)
		{
			// Does nothing until MakeTextBoxSelectAll has stored a TextBox. After that, each run
			// selects all text of the stored box.
			if (_textBoxToSelectAll == null) return;
			_textBoxToSelectAll.SelectAll();
		}

		/// <summary>
		/// 将指定内容插入文本框或者是附加文本框,如果是文本框，并且有文本选择，则将文本覆盖
		/// </summary>
		/// <param name="control">文本框或者是附加文本框</param>
		/// <param name="word">要插入或者附加的文本内容</param>
		public static void ProcessControlText(Control control, string word)
		{
			// A null control is ignored. A TextBox gets the word inserted at the caret, replacing
			// any selection. Any other control gets the word appended to the end of its Text.
			if (control != null)
			{
				if (control is TextBox)
				{
					// The length check below counts the selected text as about to be replaced.
					// Example: length 10, 3 characters selected and a 2-character word give 10 - 3
					// + 2 = 9, which is allowed when MaxLength is 10. With nothing selected it
					// would be 12, and the input is dropped without notice. A null word throws in
					// this branch.
					TextBox tb = (control as TextBox);
					//键盘输入字符后内容的长度超过了文本框所能显示内容的最大值
					if (tb.Text.Length - tb.SelectionLength + word.Length > tb.MaxLength)
					{
						return;
					}
					// The caret position is saved first because assigning Text resets the TextBox
					// selection. The saved value is where the word goes in, and adding word.Length
					// gives the final caret. Example: caret 4 and word "xy" leave the caret at 6.
					int selectionStart = tb.SelectionStart;
					if (tb.SelectionLength != 0)
					{
						// Removing the selected range first makes the word replace the selection
						// rather than sit beside it. selectionStart stays valid because the
						// removed text starts there.
						tb.Text = tb.Text.Remove(selectionStart, tb.SelectionLength);
						tb.SelectionLength = 0;
					}
					tb.Text = tb.Text.Insert(selectionStart, word);
					tb.SelectionStart = selectionStart + word.Length;
				}
				else
				{
					// This branch does no caret handling and no MaxLength check; the word always
					// goes at the end of Text.
					control.Text += word;
				}
			}
		}

		/// <summary>
		/// 删除文本框或者是附加文本框中的内容
		/// </summary>
		/// <param name="control">文本框或者是附加文本框</param>
		public static void BackspaceControlText(Control control)
		{
			// A caret right after a "\r\n" line break deletes both characters in one step, so one
			// backspace does not leave a lone carriage return behind.
			string newline = "\r\n";
			// A null control or empty text does nothing.
			if (control != null && control.Text.Length != 0)
			{
				if (control is TextBox)
				{
					TextBox tb = (control as TextBox);
					int selectionStart = tb.SelectionStart;
					// With a selection, backspace deletes only the selection. The caret is put
					// back at its start because assigning Text resets it.
					if (tb.SelectionLength != 0)
					{
						tb.Text = tb.Text.Remove(selectionStart, tb.SelectionLength);
						tb.SelectionLength = 0;
						tb.SelectionStart = selectionStart;
					}
					else
					{
						// With the caret at position 0 and no selection, nothing precedes it, so
						// nothing is removed.
						if (selectionStart == 0) return;
						int ln = 1;
						// Example: Text "ab\r\n" with caret 4: Substring(2, 2) is the line break,
						// so ln becomes 2, Text becomes "ab" and the caret moves to 2. With caret
						// 1 the selectionStart >= 2 guard fails and only one character is removed.
						if (selectionStart >= newline.Length && tb.Text.Substring(selectionStart - newline.Length, newline.Length) == newline)
						{
							ln = newline.Length;
						}
						tb.Text = tb.Text.Remove(selectionStart - ln, ln);
						tb.SelectionStart = selectionStart - ln;
					}
				}
				else
				{
					// Other controls lose their last character, whatever the caret position or
					// line breaks. The non-empty check above keeps Remove from being called with
					// index -1.
					control.Text = control.Text.Remove(control.Text.Length - 1, 1);
				}
			}
		}

		/// <summary>
		/// 显示等待框
		/// </summary>
		public static void Waiting()
		{
			// The private image field picks the mode. With an image, the wait form is shown and
			// sized to the image. Without one, only the mouse cursor changes to the wait cursor.
			if (image != null)
			{
				sandGlassForm.Show();
				if (image != null)
					sandGlassForm.Size = image.Size;
				sandGlassForm.Refresh();
				// Refresh and DoEvents let the wait form paint before the caller starts work that
				// may block the UI thread. DoEvents also processes other queued messages, so event
				// handlers can run re-entrantly at this point.
				UIUtility.DoEvents();
			}
			else
				Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>
		/// 结束等待框
		/// </summary>
		public static void StopWaiting()
		{
			// Undoes Waiting by the same image test: it hides the wait form, or sets
			// Cursor.Current back to Default. If image changes between the two calls, this branch
			// differs from the one Waiting took.
			if (image != null)
				sandGlassForm.Hide();
			else
				Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// 处理消息队列
		/// </summary>
		public static void DoEvents()
		{
			// Pumps the Windows message queue on the calling thread; handlers for pending input
			// and paint messages can run before this returns.
			System.Windows.Forms.Application.DoEvents();
		}

		#region 控件创建
        /// <summary>
        /// 获取DataGridControl对象
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="columnHeaderTexts">显示的标题数组</param>
        /// <param name="columnMappings">处理的数据列数组</param>
        /// <param name="columnWidths">每一列的宽度(%)数组</param>
        /// <param name="columnAlignments">每一列显示的对齐方式数组</param>
        /// <returns></returns>
		public static DataGridEx GetGrid(
			int width,
			int height,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments)
		{
            // Defaults: percentColumnWidth false, so columnWidths are used directly as widths, and
            // no selection column.
            return GetGrid(width, height, columnHeaderTexts, columnMappings, columnWidths, columnAlignments, false, null);
		}

        /// <summary>
        /// 获取DataGridControl对象
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="columnHeaderTexts">显示的标题数组</param>
        /// <param name="columnMappings">处理的数据列数组</param>
        /// <param name="columnWidths">每一列的宽度(%)数组</param>
        /// <param name="columnAlignments">每一列显示的对齐方式数组</param>
        /// <param name="percentColumnWidth">是否按比例显示列宽(True 是 Flase则是不变)</param>
        /// <param name="selectionColumnMapping">复选框列绑定列</param>
        /// <returns></returns>
		public static DataGridEx GetGrid(
			int width,
			int height,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments,
			bool percentColumnWidth,
			string selectionColumnMapping)
		{
            // Adds the normal-size default (IsLarge false).
            return GetGrid(width, height, columnHeaderTexts, columnMappings, columnWidths, columnAlignments, percentColumnWidth, selectionColumnMapping, false);
		}
        /// <summary>
        /// 获取DataGridControl对象
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="columnHeaderTexts">显示的标题数组</param>
        /// <param name="columnMappings">处理的数据列数组</param>
        /// <param name="columnWidths">每一列的宽度(%)数组</param>
        /// <param name="columnAlignments">每一列显示的对齐方式数组</param>
        /// <param name="percentColumnWidth">是否按比例显示列宽(True 是 Flase则是不变)</param>
        /// <param name="selectionColumnMapping">复选框列绑定列</param>
        /// <param name="IsLarge">是否为大表格专用格式(True 则为 大格式的字体和布局)</param>
        /// <returns></returns>
        public static DataGridEx GetGrid(
            int width,
            int height,
            string[] columnHeaderTexts,
            string[] columnMappings,
            int[] columnWidths,
            DataGridExContentAlignment[] columnAlignments,
            bool percentColumnWidth,
            string selectionColumnMapping,
            bool IsLarge)
        {
            // The data columns use the DataGridExFormattedTextBoxColumn type.
            return GetGrid(width, height, columnHeaderTexts, columnMappings, columnWidths, columnAlignments, percentColumnWidth, selectionColumnMapping, IsLarge, typeof(PrineVik.UI.DataGridExFormattedTextBoxColumn));
        }
        /// <summary>
        /// 获取DataGridControl对象
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="columnHeaderTexts">显示的标题数组</param>
        /// <param name="columnMappings">处理的数据列数组</param>
        /// <param name="columnWidths">每一列的宽度(%)数组</param>
        /// <param name="columnAlignments">每一列显示的对齐方式数组</param>
        /// <param name="percentColumnWidth">是否按比例显示列宽(True 是 Flase则是不变)</param>
        /// <param name="selectionColumnMapping">复选框列绑定列</param>
        /// <param name="IsLarge">是否为大表格专用格式(True 则为 大格式的字体和布局)</param>
        /// <param name="textColumnType">表格中所用 类别 Text</param>
        /// <returns></returns>
        public static DataGridEx GetGrid(
            int width,
            int height,
            string[] columnHeaderTexts,
            string[] columnMappings,
            int[] columnWidths,
            DataGridExContentAlignment[] columnAlignments,
            bool percentColumnWidth,
            string selectionColumnMapping,
            bool IsLarge,
            Type textColumnType)
        {
            // Adds no newLineName columns.
            return GetGrid(width, height, columnHeaderTexts, columnMappings, columnWidths, columnAlignments, percentColumnWidth, selectionColumnMapping, IsLarge, textColumnType, null);
        }

        /// <summary>
        /// 如果屏幕较小则调整单元格显示方式
        /// </summary>
        /// <param name="dataGrid"></param>
        private static void ProcessColumnHeadersHeightInSmallScreen(ref DataGridEx dataGrid)
        {
            // Both dimensions must be below 1024x768. A portrait 800x1024 screen, for instance, is
            // not treated as small. Only the header font size changes, to 6 points, keeping the
            // font's name and style.
            if (ScreenWidth < 1024 && ScreenHeight < 768)
            {
                dataGrid.ColumnHeadersFont = new Font(dataGrid.ColumnHeadersFont.Name, 6F, dataGrid.ColumnHeadersFont.Style);
            }
        }
        /// <summary>
        /// 获取DataGridControl对象
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="columnHeaderTexts">显示的标题数组</param>
        /// <param name="columnMappings">处理的数据列数组</param>
        /// <param name="columnWidths">每一列的宽度(%)数组</param>
        /// <param name="columnAlignments">每一列显示的对齐方式数组</param>
        /// <param name="percentColumnWidth">是否按比例显示列宽(True 是 Flase则是不变)</param>
        /// <param name="selectionColumnMapping">复选框列绑定列</param>
        /// <param name="IsLarge">是否为大表格专用格式(True 则为 大格式的字体和布局)</param>
        /// <param name="textColumnType">表格中所用 类别 Text</param>
        /// <param name="newLineName">新的另起一行的Column 名字</param>
        /// <returns></returns>
		public static DataGridEx GetGrid(
			int width,
			int height,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments,
			bool percentColumnWidth,
			string selectionColumnMapping,
            bool IsLarge,
            Type textColumnType,
            Dictionary<string, string> newLineName)
		{
			// Running total of the column widths. It becomes the width of each newLineName column,
			// so those span the selection column and all data columns.
			int unionWidth = 0;
			// Read from the static fields on each call, so changing VScrollBarWidth or
			// DataGridRowHeight affects only grids built afterwards.
			int vscrollWidth = UIUtility.VScrollBarWidth;
			int rowHeight = UIUtility.DataGridRowHeight;
			Font cellFont = new Font("Arial", 10, FontStyle.Bold);
			DataGridEx dataGrid = new DataGridEx();

			//标题显示行号
			dataGrid.ShowRowNumberOnHeader = true;
			//边框颜色
			dataGrid.BorderColor = Color.Black;
			//不显示行头
			dataGrid.RowHeadersVisible = false;
			//边框宽度
			dataGrid.BorderWidth = 2;
			//边框样式
			dataGrid.BorderStyle = ControlBorderStyle.FixedSingleFlat;
			//单元格
			dataGrid.CellBorderStyle = DataGridExCellBorderStyle.FixedSingle;
			//单元格内边距
			dataGrid.CellPadding = new System.Windows.Forms.Padding(4, 0, 2, 0);
			dataGrid.BackColor = ThemeService.Theme.Grid.GridBackColor;
			dataGrid.ForeColor = ThemeService.Theme.Grid.GridForeColor;

			//列头部高度
			dataGrid.ColumnHeadersHeight = 19;
			//列头部背景颜色
			dataGrid.ColumnHeadersBackColor = ThemeService.Theme.Grid.GridHeaderBackColor;
			//列头部前景颜色
			dataGrid.ColumnHeadersForeColor = ThemeService.Theme.Grid.GridHeaderForeColor;
			//列头部字体
			dataGrid.ColumnHeadersFont = new Font("Arial", 9, FontStyle.Bold);
			//行头部背景颜色
			dataGrid.RowHeadersBackColor = ThemeService.Theme.Grid.GridHeaderBackColor;
			//行头部前景颜色
			dataGrid.RowHeadersForeColor = ThemeService.Theme.Grid.GridHeaderForeColor;
			//选中项的背景颜色
			dataGrid.SelectionBackColor = Color.Empty;
			//选中项的前景颜色
			dataGrid.SelectionForeColor = System.Drawing.Color.Black;
			//设置大小
			dataGrid.Size = new System.Drawing.Size(width, height);
			//如果是较小的屏幕则 自动调整大小
			ProcessColumnHeadersHeightInSmallScreen(ref dataGrid);

			// Runs after the small-screen step, so on a large grid the 16-point header font
			// replaces the 6-point one. IsLarge also sets the border to 5, which changes the
			// scroll bar and usable width computed next. With VScrollBarWidth 40 the bar is 40 -
			// 2*5 = 30 wide instead of 36. Rows become 30 + 12 = 42 high with the default row
			// height.
			if (IsLarge)
			{
				cellFont = new Font("Arial", 14, FontStyle.Bold);
				dataGrid.BorderWidth = 5;
				dataGrid.RowHeadersFont = new Font("Arial", 10, FontStyle.Bold);
				dataGrid.ColumnHeadersHeight = 32;
				rowHeight += 12;
				dataGrid.ColumnHeadersFont = new Font("Arial", 16, FontStyle.Bold);
			}

			//垂直滚动条的宽度
			dataGrid.VScrollBar.Width = vscrollWidth - 2 * dataGrid.BorderWidth;
			//垂直滚动条的位置
			dataGrid.VScrollBar.Left = dataGrid.Width - dataGrid.BorderWidth - dataGrid.VScrollBar.Width;
			//Body部分的前景颜色
			System.Drawing.Color itemForeColor = ThemeService.Theme.Grid.GridForeColor;
			//Body部分背景颜色
			System.Drawing.Color itemBackColor = ThemeService.Theme.Grid.GridBackColor;
			//交替单元格的背景颜色
			System.Drawing.Color itemAlternatingBackColor = ThemeService.Theme.Grid.GridAlternatingBackColor;
			//可描述的部分区域大小
			int describableAreaWidth = dataGrid.Width - 2 * dataGrid.BorderWidth - dataGrid.VScrollBar.Width;
			//如果有选择列，则添加一个标记选择的列到数据表格控件中
			if (string.IsNullOrEmpty(selectionColumnMapping) == false)
			{
				// The optional check-box column is added first, so it is leftmost. Its fixed 48
				// pixels are added to unionWidth and taken out of the width that the percentage
				// columns share.
				DataGridExCheckBoxColumn selectionColumnStyle = new DataGridExCheckBoxColumn();
				//放于左侧
				selectionColumnStyle.ColumnPosition = DataGridExColumnPosition.Left;
				//垂直居中
				selectionColumnStyle.Alignment = DataGridExContentAlignment.MiddleCenter;
				//背景颜色
				selectionColumnStyle.BackColor = itemBackColor;
				//交替单元格的背景颜色
				selectionColumnStyle.AlternatingBackColor = itemAlternatingBackColor;
				//绑定列
				selectionColumnStyle.MappingName = selectionColumnMapping;
				//设置宽度
				selectionColumnStyle.Width = 48;
				//设置高度
				selectionColumnStyle.Height = rowHeight;
				//添加到数据表格控件中
				dataGrid.ColumnStyles.Add(selectionColumnStyle);
				//积累宽度
				unionWidth += selectionColumnStyle.Width;
				//减去已占用的部分
				describableAreaWidth -= selectionColumnStyle.Width;
			}

			//根据数据表格列名，创建数据表格列样式，并添加到数据表格中
			for (int i = 0; i < columnHeaderTexts.Length; i++)
			{
				// textColumnType is created by full name from its own assembly using a public
				// parameterless constructor. It must be DataGridExFormattedTextBoxColumn or derive
				// from it; otherwise the as-cast yields null and the next line throws.
				// columnMappings, columnWidths and columnAlignments are indexed by i, so each must
				// be at least as long as columnHeaderTexts.
				PrineVik.UI.DataGridExFormattedTextBoxColumn gridColumn = textColumnType.Assembly.CreateInstance(textColumnType.FullName) as PrineVik.UI.DataGridExFormattedTextBoxColumn;
				gridColumn.Height = rowHeight;
				gridColumn.ColumnPosition = DataGridExColumnPosition.Left;//放于左侧
				//如果列宽是按比例计算的，则根据可描述列宽，按比例分配各列宽度
				if (percentColumnWidth == true)
				{
					// Percentages apply to the grid width minus both borders, the scroll bar and
					// any selection column. Example: width 600, border 2, scroll bar 36 and a
					// selection column give 600 - 4 - 36 - 48 = 512, so 25 gives 128.
					// Convert.ToInt32 on a decimal rounds to nearest with ties to even, so the
					// summed widths can miss the area by a few pixels.
					gridColumn.Width =
						Convert.ToInt32(describableAreaWidth * ((decimal)columnWidths[i] / 100));
				}
				else
				{
					// Without percentages, the array value is used as the column width itself.
					gridColumn.Width = columnWidths[i];
				}
				unionWidth += gridColumn.Width;
				gridColumn.HeaderText = columnHeaderTexts[i];//标题的中文名称
				gridColumn.MappingName = columnMappings[i];//绑定的列名
				gridColumn.Alignment = columnAlignments[i];//显示的标示
				gridColumn.Font = cellFont;
				//列背景色
				gridColumn.BackColor = itemBackColor;
				//交替列的背景色
				gridColumn.AlternatingBackColor = itemAlternatingBackColor;
				//列的HeaderText字体颜色
				gridColumn.ForeColor = itemForeColor;

				dataGrid.ColumnStyles.Add(gridColumn);
			}
            //如果设定了新的一行
			if (newLineName != null)
			{
                PrineVik.UI.DataGridExFormattedTextBoxColumn gridColumn = new PrineVik.UI.DataGridExFormattedTextBoxColumn();
                //设置新一行信息
                foreach (string key in newLineName.Keys)
                {
                    // One column per dictionary key, in the dictionary's enumeration order. The
                    // key is the bound field and the value is the header text. Each column is
                    // unionWidth wide with a fixed height of 20 whatever IsLarge is, and all of
                    // them come after the data columns.
                    gridColumn = new PrineVik.UI.DataGridExFormattedTextBoxColumn();
                    
                    gridColumn.HeaderText = newLineName[key];
                    gridColumn.Width = unionWidth;
                    gridColumn.Height = 20;
                    gridColumn.Font = cellFont;
                    gridColumn.ColumnPosition = DataGridExColumnPosition.Left;
                    gridColumn.Alignment = DataGridExContentAlignment.MiddleLeft;
                    gridColumn.MappingName = key;
                    gridColumn.Alignment = DataGridExContentAlignment.MiddleCenter;
                    gridColumn.BackColor = itemBackColor;
                    gridColumn.AlternatingBackColor = itemAlternatingBackColor;
                    gridColumn.ForeColor = itemForeColor;


                    dataGrid.ColumnStyles.Add(gridColumn);
                }
			}
            //应用主题中字体的Size大小
            ThemeService.Theme.ApplyFontSize(dataGrid);
			// Returned only after the theme's font-size step has run on the finished grid with
			// every column added.
			return dataGrid;
		}

        /// <summary>
		/// 获取DataGridControl对象
		/// </summary>
		/// <param name="width">宽度</param>
		/// <param name="height">高度</param>
		/// <param name="cellFont">单元格字体</param>
		/// <param name="rowHeight">行高度</param>
		/// <param name="vscrollWidth">垂直滚动条宽度</param>
		/// <param name="columnHeaderTexts">显示的标题数组</param>
		/// <param name="columnMappings">处理的数据列数组</param>
		/// <param name="columnWidths">每一列的宽度(%)数组</param>
		/// <param name="columnAlignments">每一列显示的对齐方式数组</param>
		/// <param name="percentColumnWidth">是否按比例显示列宽(True 是 Flase则是不变)</param>
		/// <param name="selectionColumnMapping">复选框列绑定列</param>
		/// <param name="textColumnType">表格中所用 类别 Text</param> 
		/// <returns></returns>
		public static DataGridEx GetGrid(
			int width,
			int height,
            Font cellFont,
            int rowHeight,
            int vscrollWidth,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments,
			bool percentColumnWidth,
			string selectionColumnMapping,
			Type textColumnType)
		{
			// A separate variant in which the caller supplies the cell font, row height and
			// scroll-bar width instead of the static defaults. It has no IsLarge or newLineName
			// handling, takes its border color from the theme and keeps no running width total.
			DataGridEx dataGrid = new DataGridEx();

			//标题显示行号
			dataGrid.ShowRowNumberOnHeader = true;
			//边框颜色
			dataGrid.BorderColor = ThemeService.Theme.BorderColor;
			//不显示行头
			dataGrid.RowHeadersVisible = false;
			//边框宽度
			dataGrid.BorderWidth = 2;
			//边框样式
			dataGrid.BorderStyle = ControlBorderStyle.FixedSingleFlat;
			//单元格
			dataGrid.CellBorderStyle = DataGridExCellBorderStyle.FixedSingle;
			//单元格内边距
			dataGrid.CellPadding = new System.Windows.Forms.Padding(4, 0, 2, 0);
			dataGrid.BackColor = ThemeService.Theme.Grid.GridBackColor;
			dataGrid.ForeColor = ThemeService.Theme.Grid.GridForeColor;

			//列头部高度
			dataGrid.ColumnHeadersHeight = 19;
			//列头部背景颜色
			dataGrid.ColumnHeadersBackColor = ThemeService.Theme.Grid.GridHeaderBackColor;
			//列头部前景颜色
			dataGrid.ColumnHeadersForeColor = ThemeService.Theme.Grid.GridHeaderForeColor;
			//列头部字体
			dataGrid.ColumnHeadersFont = new Font("Arial", 9, System.Drawing.FontStyle.Bold);
            // Runs right after the 9-point header font is set, so on a small screen the header
            // ends at 6 points; nothing later in this method changes it.
            ProcessColumnHeadersHeightInSmallScreen(ref dataGrid);
			//行头部背景颜色
			dataGrid.RowHeadersBackColor = ThemeService.Theme.Grid.GridHeaderBackColor;
			//行头部前景颜色
			dataGrid.RowHeadersForeColor = ThemeService.Theme.Grid.GridHeaderForeColor;
			//选中项的背景颜色
			dataGrid.SelectionBackColor = Color.Empty;
			//选中项的前景颜色
			dataGrid.SelectionForeColor = System.Drawing.Color.Black;
			//设置大小
			dataGrid.Size = new System.Drawing.Size(width, height);

			//垂直滚动条的宽度
			dataGrid.VScrollBar.Width = vscrollWidth - 2 * dataGrid.BorderWidth;
			//垂直滚动条的位置
			dataGrid.VScrollBar.Left = dataGrid.Width - dataGrid.BorderWidth - dataGrid.VScrollBar.Width;
			//Body部分的前景颜色
			System.Drawing.Color itemForeColor = ThemeService.Theme.Grid.GridForeColor;
			//Body部分背景颜色
			System.Drawing.Color itemBackColor = ThemeService.Theme.Grid.GridBackColor;
			//交替单元格的背景颜色
			System.Drawing.Color itemAlternatingBackColor = ThemeService.Theme.Grid.GridAlternatingBackColor;
			//可描述的部分区域大小
			int describableAreaWidth = dataGrid.Width - 2 * dataGrid.BorderWidth - dataGrid.VScrollBar.Width;
			//如果有选择列，则添加一个标记选择的列到数据表格控件中
			if (string.IsNullOrEmpty(selectionColumnMapping) == false)
			{
				// The same 48-pixel leftmost check-box column as in the other builders; here it
				// only reduces describableAreaWidth.
				DataGridExCheckBoxColumn selectionColumnStyle = new DataGridExCheckBoxColumn();
				//放于左侧
				selectionColumnStyle.ColumnPosition = DataGridExColumnPosition.Left;
				//垂直居中
				selectionColumnStyle.Alignment = DataGridExContentAlignment.MiddleCenter;
				//背景颜色
				selectionColumnStyle.BackColor = itemBackColor;
				//交替单元格的背景颜色
				selectionColumnStyle.AlternatingBackColor = itemAlternatingBackColor;
				//绑定列
				selectionColumnStyle.MappingName = selectionColumnMapping;
				//设置宽度
				selectionColumnStyle.Width = 48;
				//设置高度
				selectionColumnStyle.Height = rowHeight;
				//添加到数据表格控件中
				dataGrid.ColumnStyles.Add(selectionColumnStyle);
				//减去已占用的部分
				describableAreaWidth -= selectionColumnStyle.Width;
			}

			//根据数据表格列名，创建数据表格列样式，并添加到数据表格中
			for (int i = 0; i < columnHeaderTexts.Length; i++)
			{
				// Same requirements on textColumnType and the array lengths as in the
				// eleven-argument GetGrid. All data columns share the caller's cellFont instance.
				PrineVik.UI.DataGridExFormattedTextBoxColumn gridColumn = textColumnType.Assembly.CreateInstance(textColumnType.FullName) as PrineVik.UI.DataGridExFormattedTextBoxColumn;
				gridColumn.Height = rowHeight;
				gridColumn.ColumnPosition = DataGridExColumnPosition.Left;//放于左侧
				//如果列宽是按比例计算的，则根据可描述列宽，按比例分配各列宽度
				if (percentColumnWidth == true)
				{
					// With vscrollWidth 40 and border 2 the bar is 36 wide, so a 500-pixel grid
					// leaves 500 - 4 - 36 = 460 pixels for percentages, or 412 with a selection
					// column.
					gridColumn.Width =
						Convert.ToInt32(describableAreaWidth * ((decimal)columnWidths[i] / 100));
				}
				else
				{
					gridColumn.Width = columnWidths[i];
				}
				gridColumn.HeaderText = columnHeaderTexts[i];//标题的中文名称
				gridColumn.MappingName = columnMappings[i];//绑定的列名
				gridColumn.Alignment = columnAlignments[i];//显示的标示
				gridColumn.Font = cellFont;
				//列背景色
				gridColumn.BackColor = itemBackColor;
				//交替列的背景色
				gridColumn.AlternatingBackColor = itemAlternatingBackColor;
				//列的HeaderText字体颜色
				gridColumn.ForeColor = itemForeColor;

				dataGrid.ColumnStyles.Add(gridColumn);
			}
            //应用主题中字体的Size大小
            ThemeService.Theme.ApplyFontSize(dataGrid);
			return dataGrid;
		}

		/// <summary>
		/// 获取DataGridControl对象
		/// </summary>
		/// <param name="width">宽度</param>
		/// <param name="height">高度</param>
		/// <param name="columnHeaderTexts">显示的标题数组</param>
		/// <param name="columnMappings">处理的数据列数组</param>
		/// <param name="columnWidths">每一列的宽度(%)数组</param>
		/// <param name="columnAlignments">每一列显示的对齐方式数组</param>
		/// <param name="percentColumnWidth">是否按比例显示列宽(True 是 Flase则是不变)</param>
		/// <param name="selectionColumnMapping">复选框列绑定列</param>
		/// <param name="IsLarge">是否为大表格专用格式(True 则为 大格式的字体和布局)</param>
		/// <param name="textColumnType">表格中所用 类别 Text</param>
		/// <returns></returns>
		public static GridEx GetGridEx(
			int width,
			int height,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments,
			bool percentColumnWidth,
			string selectionColumnMapping,
			bool IsLarge,
			Type textColumnType)
		{
			// Forwards with no newLineName columns.
			return GetGridEx(width, height, columnHeaderTexts, columnMappings, columnWidths, columnAlignments, percentColumnWidth, selectionColumnMapping, IsLarge, textColumnType, null);
		}

		/// <summary>
		/// 获取DataGridControl对象
		/// </summary>
		/// <param name="width">宽度</param>
		/// <param name="height">高度</param>
		/// <param name="columnHeaderTexts">显示的标题数组</param>
		/// <param name="columnMappings">处理的数据列数组</param>
		/// <param name="columnWidths">每一列的宽度(%)数组</param>
		/// <param name="columnAlignments">每一列显示的对齐方式数组</param>
		/// <param name="percentColumnWidth">是否按比例显示列宽(True 是 Flase则是不变)</param>
		/// <param name="selectionColumnMapping">复选框列绑定列</param>
		/// <param name="IsLarge">是否为大表格专用格式(True 则为 大格式的字体和布局)</param>
		/// <param name="textColumnType">表格中所用 类别 Text</param>
		/// <param name="newLineName">新的另起一行的Column 名字</param>
		/// <returns></returns>
		public static GridEx GetGridEx(
			int width,
			int height,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments,
			bool percentColumnWidth,
			string selectionColumnMapping,
			bool IsLarge,
			Type textColumnType,
			Dictionary<string, string> newLineName)
		{
			// Builds a GridEx with the same steps as the eleven-argument GetGrid. The differences
			// are the theme's border color and an 8-point small-screen header font set inline.
			int unionWidth = 0;
			int vscrollWidth = UIUtility.VScrollBarWidth;
			int rowHeight = UIUtility.DataGridRowHeight;
			Font cellFont = new Font("Arial", 10, FontStyle.Bold);
			GridEx dataGrid = new GridEx();

			//标题显示行号
			dataGrid.ShowRowNumberOnHeader = true;
			//边框颜色
			dataGrid.BorderColor = ThemeService.Theme.BorderColor;
			//不显示行头
			dataGrid.RowHeadersVisible = false;
			//边框宽度
			dataGrid.BorderWidth = 2;
			//边框样式
			dataGrid.BorderStyle = ControlBorderStyle.FixedSingleFlat;
			//单元格
			dataGrid.CellBorderStyle = DataGridExCellBorderStyle.FixedSingle;
			//单元格内边距
			dataGrid.CellPadding = new System.Windows.Forms.Padding(4, 0, 2, 0);
			dataGrid.BackColor = ThemeService.Theme.Grid.GridBackColor;
			dataGrid.ForeColor = ThemeService.Theme.Grid.GridForeColor;

			//列头部高度
			dataGrid.ColumnHeadersHeight = 19;
			//列头部背景颜色
			dataGrid.ColumnHeadersBackColor = ThemeService.Theme.Grid.GridHeaderBackColor;
			//列头部前景颜色
			dataGrid.ColumnHeadersForeColor = ThemeService.Theme.Grid.GridHeaderForeColor;
			//列头部字体
			dataGrid.ColumnHeadersFont = new Font("Arial", 9, FontStyle.Bold);
			//行头部背景颜色
			dataGrid.RowHeadersBackColor = ThemeService.Theme.Grid.GridHeaderBackColor;
			//行头部前景颜色
			dataGrid.RowHeadersForeColor = ThemeService.Theme.Grid.GridHeaderForeColor;
			//选中项的背景颜色
			dataGrid.SelectionBackColor = Color.Empty;
			//选中项的前景颜色
			dataGrid.SelectionForeColor = System.Drawing.Color.Black;
			//设置大小
			dataGrid.Size = new System.Drawing.Size(width, height);
			//如果是较小的屏幕则 自动调整大小
			if (ScreenWidth < 1024 && ScreenHeight < 768)
			{
				// The small-screen test needs both dimensions below 1024x768. IsLarge, checked
				// next, replaces this font with 16 points.
				dataGrid.ColumnHeadersFont = new Font(dataGrid.ColumnHeadersFont.Name, 8F, dataGrid.ColumnHeadersFont.Style);
			}
			// Large mode: border 5 makes the scroll bar vscrollWidth - 10 wide (30 with the
			// default 40), and rows are 12 pixels taller than DataGridRowHeight.
			if (IsLarge)
			{
				cellFont = new Font("Arial", 14, FontStyle.Bold);
				dataGrid.BorderWidth = 5;
				dataGrid.RowHeadersFont = new Font("Arial", 10, FontStyle.Bold);
				dataGrid.ColumnHeadersHeight = 32;
				rowHeight += 12;
				dataGrid.ColumnHeadersFont = new Font("Arial", 16, FontStyle.Bold);
			}

			//垂直滚动条的宽度
			dataGrid.VScrollBar.Width = vscrollWidth - 2 * dataGrid.BorderWidth;
			//垂直滚动条的位置
			dataGrid.VScrollBar.Left = dataGrid.Width - dataGrid.BorderWidth - dataGrid.VScrollBar.Width;
			//Body部分的前景颜色
			System.Drawing.Color itemForeColor = ThemeService.Theme.Grid.GridForeColor;
			//Body部分背景颜色
			System.Drawing.Color itemBackColor = ThemeService.Theme.Grid.GridBackColor;
			//交替单元格的背景颜色
			System.Drawing.Color itemAlternatingBackColor = ThemeService.Theme.Grid.GridAlternatingBackColor;
			//可描述的部分区域大小
			int describableAreaWidth = dataGrid.Width - 2 * dataGrid.BorderWidth - dataGrid.VScrollBar.Width;
			//如果有选择列，则添加一个标记选择的列到数据表格控件中
			if (string.IsNullOrEmpty(selectionColumnMapping) == false)
			{
				// Leftmost 48-pixel check-box column; it is counted in unionWidth and removed from
				// the shared percentage area.
				DataGridExCheckBoxColumn selectionColumnStyle = new DataGridExCheckBoxColumn();
				//放于左侧
				selectionColumnStyle.ColumnPosition = DataGridExColumnPosition.Left;
				//垂直居中
				selectionColumnStyle.Alignment = DataGridExContentAlignment.MiddleCenter;
				//背景颜色
				selectionColumnStyle.BackColor = itemBackColor;
				//交替单元格的背景颜色
				selectionColumnStyle.AlternatingBackColor = itemAlternatingBackColor;
				//绑定列
				selectionColumnStyle.MappingName = selectionColumnMapping;
				//设置宽度
				selectionColumnStyle.Width = 48;
				//设置高度
				selectionColumnStyle.Height = rowHeight;
				//添加到数据表格控件中
				dataGrid.ColumnStyles.Add(selectionColumnStyle);
				//积累宽度
				unionWidth += selectionColumnStyle.Width;
				//减去已占用的部分
				describableAreaWidth -= selectionColumnStyle.Width;
			}

			//根据数据表格列名，创建数据表格列样式，并添加到数据表格中
			for (int i = 0; i < columnHeaderTexts.Length; i++)
			{
				// As in GetGrid, textColumnType needs a public parameterless constructor and must
				// be DataGridExFormattedTextBoxColumn or derived from it, or gridColumn is null
				// and the next line throws.
				PrineVik.UI.DataGridExFormattedTextBoxColumn gridColumn = textColumnType.Assembly.CreateInstance(textColumnType.FullName) as PrineVik.UI.DataGridExFormattedTextBoxColumn;
				gridColumn.Height = rowHeight;
				gridColumn.ColumnPosition = DataGridExColumnPosition.Left;//放于左侧
				//如果列宽是按比例计算的，则根据可描述列宽，按比例分配各列宽度
				if (percentColumnWidth == true)
				{
					// Example with IsLarge and width 800: 800 - 2*5 - 30 = 760 usable pixels, so
					// 50 gives 380.
					gridColumn.Width =
						Convert.ToInt32(describableAreaWidth * ((decimal)columnWidths[i] / 100));
				}
				else
				{
					gridColumn.Width = columnWidths[i];
				}
				unionWidth += gridColumn.Width;
				gridColumn.HeaderText = columnHeaderTexts[i];//标题的中文名称
				gridColumn.MappingName = columnMappings[i];//绑定的列名
				gridColumn.Alignment = columnAlignments[i];//显示的标示
				gridColumn.Font = cellFont;
				//列背景色
				gridColumn.BackColor = itemBackColor;
				//交替列的背景色
				gridColumn.AlternatingBackColor = itemAlternatingBackColor;
				//列的HeaderText字体颜色
				gridColumn.ForeColor = itemForeColor;

				dataGrid.ColumnStyles.Add(gridColumn);
			}
			//如果设定了新的一行
			if (newLineName != null)
			{
				PrineVik.UI.DataGridExFormattedTextBoxColumn gridColumn = new PrineVik.UI.DataGridExFormattedTextBoxColumn();
				//设置新一行信息
				foreach (string key in newLineName.Keys)
				{
					// Each key becomes a column unionWidth wide and 20 high, placed after all data
					// columns in the dictionary's enumeration order.
					gridColumn = new PrineVik.UI.DataGridExFormattedTextBoxColumn();

					gridColumn.HeaderText = newLineName[key];
					gridColumn.Width = unionWidth;
					gridColumn.Height = 20;
					gridColumn.Font = cellFont;
					gridColumn.ColumnPosition = DataGridExColumnPosition.Left;
					gridColumn.Alignment = DataGridExContentAlignment.MiddleLeft;
					gridColumn.MappingName = key;
					gridColumn.Alignment = DataGridExContentAlignment.MiddleCenter;
					gridColumn.BackColor = itemBackColor;
					gridColumn.AlternatingBackColor = itemAlternatingBackColor;
					gridColumn.ForeColor = itemForeColor;

					dataGrid.ColumnStyles.Add(gridColumn);
				}
			}
			//应用主题中字体的Size大小
			ThemeService.Theme.ApplyFontSize(dataGrid);
			return dataGrid;
		}

        #endregion

        #region 对象处理

        /// <summary>
        /// 返回点的控件
        /// </summary>
        /// <param name="screenPoint">鼠标的绝对位置</param>
        /// <param name="self">调用的对象</param>
        /// <param name="toplevelControl">处理父对象</param>
        /// <returns></returns>
        public static Control GetParent(Point screenPoint, Control self, Control toplevelControl)
        {
            // Containers are pushed in pre-order, parents before children, so popping tests the
            // most deeply nested and last-visited containers first. The first hit is therefore the
            // innermost container under the point. Example: Form F holds Panel A, which holds
            // Panel B; the stack is F, A, B, and a point inside B returns B.
            Stack<Control> stacks = new Stack<Control>();
            DepthFirstTravel(toplevelControl, stacks);
            while (stacks.Count > 0)
            {
                Control current = stacks.Pop();
                Point curP = current.PointToScreen(new Point(0, 0));
                Rectangle rc = new Rectangle(curP.X, curP.Y, current.Width, current.Height);
                // self is skipped, so when the point lies inside self the result is the next
                // enclosing container. In the example above, with self being B, the result is A.
                if (rc.Contains(screenPoint) && current != self)
                    return current;
            }
            // Reached when no container's screen rectangle holds the point. This includes the case
            // where toplevelControl is not a Form, Panel or BorderPanel, so the stack stays empty.
            return toplevelControl;
        }
        /// <summary>
        /// 深度遍历控件
        /// </summary>
        /// <param name="toplevelControl">最顶层的控件</param>
        /// <param name="stack">处理过程中需要的堆栈</param>
        public static void DepthFirstTravel(Control toplevelControl, System.Collections.Generic.Stack<Control> stack)
        {
            // Only Form, Panel (which includes its subclasses, such as FlowLayoutPanel) and
            // BorderPanel are pushed and searched. Any other control ends the branch, so
            // containers nested inside a GroupBox, for example, are never visited.
            if (toplevelControl is Form ||
                toplevelControl is Panel ||
                toplevelControl is BorderPanel)
            {
                stack.Push(toplevelControl);
            }
            else
            {
                return;
            }
            // Children are visited in Controls collection order. For overlapping siblings,
            // GetParent therefore pops and tests the later one first.
            foreach (Control control in toplevelControl.Controls)
            {
                DepthFirstTravel(control, stack);
            }
        }
        #endregion

        #region FormEx

        /// <summary>
        /// 清除背景颜色
        /// </summary>
        /// <param name="graphice">传入的背景面</param>
        /// <param name="backColor">要清除的背景颜色</param>
        public static void Clear(System.Drawing.Graphics graphice, System.Drawing.Color backColor)
        {
            // Exceptions from Graphics.Clear are caught and not rethrown, so a failed clear
            // returns quietly to the painting code.
            try
            {
                graphice.Clear(backColor);
            }
            catch (Exception ex)
            {
                string errorInfo = string.Format("{0}:{1}", ex.Message, (ex.InnerException != null ? ex.InnerException.Message : string.Empty) + "-->" + ex.StackTrace);
            }
        }
        #endregion
    }
}
