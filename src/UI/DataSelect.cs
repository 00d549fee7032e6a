/*
 * Shows a modal picker over a DataTable or a string array and returns what the user picked. The
 * static SelectData and ShowData methods build the private form, fill its fields and call
 * ShowDialog, then turn the DialogResult and the selection into an index, an index array, -1 or
 * null. OnLoad chooses the layout. In button mode LoadData stacks one hand-painted DataControl per
 * item, plus a last one that exits. In grid mode LoadGrid places a DataGridEx and OK/Cancel or
 * Exit buttons under it. The static flags isShow and AcceptEmptyResult carry settings from a
 * static caller into the dialog it opens, so they must be set before ShowDialog and cleared after
 * it.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Wisdor.Windows.Controls;
using Wisdor.Windows.Drawing;

using PrineVik.Core;
using PrineVik.Core.Services;

namespace PrineVik.UI
{
	public class DataSelect : FormEx
	{
		/// <summary>
		/// One column of a button row: OnPaint reads Field from the current DataRow and draws it in
		/// a strip Width pixels wide, and LoadData adds up all Widths to size every button.
		/// </summary>
		new public class ColumnStyle
		{
			public string Field;
			public string Text;
			public int Width;
			public StringAlignment Alignment = StringAlignment.Near;
			public ColumnStyleFormat Format = ColumnStyleFormat.Text;
		}

		public enum ColumnStyleFormat
		{
			Text=0,
			Number = 1,
			Currency = 2,
			DateTime = 3,
		}

		new public class ColumnStyleCollection : List<ColumnStyle>
		{
		}

		/// <summary>
		/// One clickable row in button mode. Index ties it to a position in the owner's data, and
		/// an Index outside 0..DataLength-1 paints its own Text instead, which is how the last,
		/// exit control is drawn.
		/// </summary>
		public class DataControl : Control,IButtonItem
		{
			/// <summary>
			/// Left offset of the first column when a DataTable row is painted.
			/// </summary>
			public const int PADDING = 12;

			private int index=-1;
			/// <summary>
			/// Passed to every DrawBorder call so the border looks pressed while the mouse button
			/// is down.
			/// </summary>
			private bool isMouseDown = false;
			private int borderWidth = 1;
			private Image backgroundImage = null;
			private bool isFirstWordOnFirstLine = false;
			private bool isStop = false;

			private DataSelect dataSelect;
			public DataSelect DataSelect
			{
				get
				{
					return this.dataSelect;
				}
				set
				{
					this.dataSelect = value;
				}
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				this.isMouseDown = true;

				base.OnMouseDown (e);

				// Repaints so the border switches to the pressed look at once; OnMouseUp does the
				// same to switch it back.
				this.Invalidate();
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				
				
				this.isMouseDown = false;

				base.OnMouseUp (e);

				this.Invalidate();
				
			}

			public int Index
			{
				get { return this.index; }
				set { this.index = value; }
			}

			public int BorderWidth
			{
				get { return borderWidth; }
				set { borderWidth = value; }
			}

			protected override void OnPaintBackground(PaintEventArgs e)
			{
				base.OnPaintBackground(e);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				Graphics g = e.Graphics;

				int x = PADDING;

				StringFormat format = new StringFormat();
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Center;

				// With 3 items the exit control has Index 3, and 3 >= DataLength, so it draws its
				// Text in ForeColor rather than a data cell in AccentForeColor.
				if (this.Index >= this.dataSelect.DataLength || this.Index < 0)
				{
					ControlPaintEx.DrawText(g,this.Text,this.Font,ThemeService.Theme.ForeColor,
						format,this.ClientRectangle);
				}
				else
				{
					switch (this.dataSelect.dataSelectType)
					{
						case DataSelectTypes.DataTable:
							foreach (ColumnStyle style in this.dataSelect.ColumnStyles)
							{
								
								int wordX = x;
								int wordWidth = style.Width;

								// A lone centred column spans the whole control from x = 0,
								// ignoring PADDING and its own Width, so the text sits in the true
								// middle of the button.
								if (style.Alignment == StringAlignment.Center && this.dataSelect.ColumnStyles.Count == 1) 
								{
									wordX = 0;
									wordWidth = this.Width;
								}

								
								Rectangle rect = new Rectangle(wordX, 0 , wordWidth, this.Height);

								format.Alignment = style.Alignment;

								string text = String.Empty;
								// The cell is turned into a string first and then parsed for the
								// Number, Currency and DateTime formats; an empty cell (a null) is
								// shown blank, text that does not parse throws during painting.
								string cellText = this.dataSelect.DataTable.Rows[this.index][style.Field].ToString();

								switch (cellText.Length == 0 ? ColumnStyleFormat.Text : style.Format)
								{
									case ColumnStyleFormat.Number:
										text = Convert.ToDecimal(cellText).ToString();
										break;
									case ColumnStyleFormat.Currency:
										text = Convert.ToDecimal(cellText).ToString();
										break;
									case ColumnStyleFormat.DateTime:
										text = Convert.ToDateTime(cellText).ToString();
										break;
									default:
										text = cellText;
										break;
								}

								ControlPaintEx.DrawText(g,text,this.Font,ThemeService.Theme.AccentForeColor,
									format,rect);

								// Columns are laid end to end: with PADDING 12 and widths 100 and
								// 80, the first covers 12..112 and the second 112..192.
								x = rect.Right;
									
							}
							break;
						case DataSelectTypes.Array:
							ControlPaintEx.DrawText(g,this.dataSelect.dataArray[this.index],this.Font,ThemeService.Theme.AccentForeColor,
								format,this.ClientRectangle);
							break;
						default:
							ControlPaintEx.DrawText(g,this.Text,this.Font,ThemeService.Theme.AccentForeColor,
								format,this.ClientRectangle);
							break;
					}
				}
				format.Dispose();
				
				// The row whose Index matches selectedIndex (for example the defaultSelectIndex
				// passed to SelectData) gets a 4-pixel border with fore and back colours swapped
				// from the normal border.
				if (this.dataSelect.selectedIndex == this.Index)
				{
					ControlPaintEx.DrawBorder(g, this.ClientRectangle, 4, 
						this.isMouseDown, ThemeService.Theme.ForeColor, BackColor, this.Parent.BackColor);
				}
				else
				{
					// Flat style always uses the colour overload with the current borderWidth;
					// other styles use the plain overload only at width 1, which is the width the
					// focus handlers restore on LostFocus.
					if (VisualStyleManager.VisualStyle == VisualStyle.Flat)
					{
						ControlPaintEx.DrawBorder(g, this.ClientRectangle, this.borderWidth, 
							this.isMouseDown, BackColor ,ThemeService.Theme.ForeColor, this.Parent.BackColor);
					}
					else
					{
						if (this.borderWidth == 1)
							ControlPaintEx.DrawBorder(g, this.ClientRectangle, this.isMouseDown);
						else
							ControlPaintEx.DrawBorder(g, this.ClientRectangle, this.borderWidth, 
								this.isMouseDown, BackColor ,ThemeService.Theme.ForeColor, this.Parent.BackColor);
					}
				}
				
			}

			// Determines whether the given colors are near to each other
			static private bool IsNearColor(Color color1, Color color2)
			{
				int dr = Math.Abs(color1.R - color2.R);
				int dg = Math.Abs(color1.G - color2.G);
				int db = Math.Abs(color1.B - color2.B);
				bool result = ( dr <= 20 && dg <= 20 && db <= 20 );
				return result;
			}

			#region IButtonItem 成员

			/// <summary>
			/// The interface bound setter simply forwards to Control.Bounds.
			/// </summary>
			Rectangle IButtonItem.Bounds
			{
				set
				{
					this.Bounds = value;
				}
			}

			public Image BackgroundImage
			{
				get
				{
					return this.backgroundImage;
				}
				set
				{
					this.backgroundImage = value;
				}
			}

			bool IButtonItem.Enabled
			{
				get
				{
					return this.Enabled;
				}
				set
				{
					this.Enabled = value;
				}
			}

			public bool IsFirstWordOnFirstLine
			{
				get
				{
					return this.isFirstWordOnFirstLine;
				}
				set
				{
					this.isFirstWordOnFirstLine = value;
				}
			}

			public bool IsMouseDown
			{
				get
				{
					return this.isMouseDown;
				}
			}

			Control IButtonItem.Parent
			{
				get
				{
					return this.Parent;
				}
				set
				{
					this.Parent = value;
				}
			}

			object IButtonItem.Tag
			{
				get
				{
					return this.Tag;
				}
				set
				{
					this.Tag = value;
				}
			}

			public bool Stoped
			{
				set
				{
					this.isStop = value;
				}
				get
				{
					return this.isStop;
				}
			}

			string IButtonItem.Name
			{
				get
				{
					return this.Name;
				}
				set
				{
					this.Name = value;
				}
			}

			#endregion
		}
		/// <summary>
		/// When set, clicking a row reports its index here and leaves the dialog open instead of
		/// closing it with OK.
		/// </summary>
		public OperationDelegate SelectChange;
		/// <summary>
		/// Space used as the panel's left margin in the designer, as text padding in LoadData and
		/// as the gap between the grid and its buttons.
		/// </summary>
		const int BUTTON_MARGIN = 12;
		public const int MIN_WIDTH = 200;
		public const int VSCROLL_BAR_WIDTH = 26;
		/// <summary>
		/// Name of the bool column that marks checked rows in multi-select mode; it is also handed
		/// to UIUtility.GetGrid so the grid shows that column.
		/// </summary>
		public const string MULTI_SELECT_COLUMN_NAME = "DATASELECT_SELECT_COLUMN";

		private DataTable dataTable;
		private string[] dataArray;
		private DataSelectTypes dataSelectType;
		private DataSelectVisualTypes dataSelectVisualType;
		private DataGridEx dataGrid;

		ColumnStyleCollection columnStyle = new ColumnStyleCollection();
		/// <summary>
		/// The picked item in button mode, -1 for none; OnPaint also compares it with each
		/// control's Index to highlight one row.
		/// </summary>
		private int selectedIndex = -1;
		/// <summary>
		/// Filled only by btnOK_Click in multi-select mode; otherwise it stays null.
		/// </summary>
		int[] selectedIndexs=null;

		private bool multiSelect = false;

		DataControl btnCancel;
		System.Windows.Forms.Panel pnlContent;

		/// <summary>
		/// One shared font is used both to measure item text in LoadData and to draw it, so the
		/// measured widths match what is painted.
		/// </summary>
		private static Font defaultFont = new Font(ThemeService.Theme.FontName,14,FontStyle.Regular);
		/// <summary>
		/// True only while ShowData runs; LoadGrid then shows a single Exit button instead of OK
		/// and Cancel, making the grid view-only.
		/// </summary>
		static bool isShow = false;
		/// <summary>
		/// When false, OK in multi-select mode is ignored until at least one row is checked.
		/// </summary>
		static bool AcceptEmptyResult = false;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Always true, so every DataControl gets the key and focus handlers.
		/// </summary>
		private bool IsPC
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Number of selectable items: the array length or the row count, and 0 when no data type
		/// was set.
		/// </summary>
		public int DataLength
		{
			get 
			{ 
				switch (this.dataSelectType)
				{
					case DataSelectTypes.Array:
						return this.dataArray.Length;
					case DataSelectTypes.DataTable:
						return dataTable.Rows.Count;
					default:
						return 0;
				}
				
			}
		}
		/// <summary>
		/// In grid mode this reads the grid's current row each time it is called, so the static
		/// callers read it before the using block disposes the form.
		/// </summary>
		public int SelectedIndex
		{
			get 
			{ 
				if (this.dataSelectVisualType == DataSelectVisualTypes.Button)
					return this.selectedIndex; 
				else
				{
					return this.dataGrid.CurrentRowIndex;
				}
			}
		}
		
		public DataSelect.ColumnStyleCollection ColumnStyles
		{
			get { return columnStyle; }
			set { columnStyle = value; }
		}
		public DataTable DataTable
		{
			get
			{
				return this.dataTable;
			}
			set
			{
				this.dataTable = value;
			}
		}

		/// <summary>
		/// Private so that forms are created only through the static SelectData and ShowData
		/// methods.
		/// </summary>
		private DataSelect()
		{		
			// 该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();

			ThemeService.ApplyTheme(this);

		}

		/// <summary>
		/// 显示数据
		/// </summary>
		public static void ShowData(
			string caption,
			int formWidth,
			int formHeight,
			DataTable data,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments)
		{
			// AcceptEmptyResult and isShow are static; AcceptEmptyResult holds for the next
			// dialog only, which clears it when it closes.
			AcceptEmptyResult = true;

			// LoadGrid runs inside ShowDialog and reads this flag, so it has to be set before the
			// call and cleared once the dialog returns; the selection returned by SelectData is
			// discarded.
			isShow = true;

			SelectData(caption, formWidth, formHeight,false, data, columnHeaderTexts, columnMappings, columnWidths,
				columnAlignments);
						
			isShow = false;
		}
		/// <summary>
		/// 选择数据
		/// </summary>
		public static int SelectData(string caption, DataTable data, DataSelect.ColumnStyleCollection columnStyles)
		{
			// Button-mode picker over table rows: returns the clicked row's index, or -1 when the
			// dialog ends with Cancel (Escape or the exit control).
			using (DataSelect form = new DataSelect())
			{
				form.dataSelectType = DataSelectTypes.DataTable;
				form.Text = caption;
				form.DataTable = data;
				form.ColumnStyles = columnStyles;

				DialogResult dr = form.ShowDialog();

				if (dr == DialogResult.Cancel)
					return -1;

				return form.SelectedIndex;
			}
		}
		public static int SelectData(string caption, DataTable data, DataSelect.ColumnStyleCollection columnStyles,
			OperationDelegate selectChange)
		{
			using (DataSelect form = new DataSelect())
			{
				form.dataSelectType = DataSelectTypes.DataTable;
				form.Text = caption;
				form.DataTable = data;
				form.ColumnStyles = columnStyles;
				// With a callback, row clicks never set OK, so on the paths here the dialog ends
				// with Cancel and this returns -1; the caller learns of picks through
				// selectChange.
				form.SelectChange = selectChange;

				DialogResult dr = form.ShowDialog();

				if (dr == DialogResult.Cancel)
					return -1;

				return form.SelectedIndex;
			}
		}
		public static int[] SelectData(string caption,
			int formWidth,
			int formHeight,
			bool multiSelect,
			bool accptEmptyResult,
			DataTable data,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments)
		{
			// Stored in the static flag, which the grid overload resets to false after its dialog
			// closes.
			AcceptEmptyResult = accptEmptyResult;

			return SelectData(caption, formWidth, formHeight, multiSelect, data, columnHeaderTexts, columnMappings, columnWidths,
				columnAlignments);
		}
		public static int[] SelectData(string caption,
			int formWidth,
			int formHeight,
			bool multiSelect,
			DataTable data,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments,
			Dictionary<string,string> dicSpecialColumnFormat
			)
		{

			using (DataSelect form = new DataSelect())
			{
				
				// Must run before GetGrid, because the grid is created at pnlContent's new size.
				form.SetSize(formWidth, formHeight);

				form.dataGrid = UIUtility.GetGrid(form.pnlContent.Width, form.pnlContent.Height, columnHeaderTexts, columnMappings, columnWidths, columnAlignments,
					true, multiSelect?MULTI_SELECT_COLUMN_NAME:null);

				// Each key names a grid column style whose Format string is replaced by the
				// dictionary value.
				if (dicSpecialColumnFormat != null && dicSpecialColumnFormat.Count > 0)
				{
					foreach (string key in dicSpecialColumnFormat.Keys )
					{
						form.dataGrid.ColumnStyles[key].Format = dicSpecialColumnFormat[key];	
					}
				}

				DataTable dataTable;

				if (multiSelect)
				{
					// The check column goes into a copy, so the caller's table is left unchanged.
					// The row order is the same, so the returned positions still match the
					// caller's rows.
					dataTable = data.Copy();

					// A table that already has the column keeps its values, so some rows can start
					// out checked.
					if (!(dataTable.Columns.Contains(MULTI_SELECT_COLUMN_NAME) ))
					{
						dataTable.Columns.Add(MULTI_SELECT_COLUMN_NAME, typeof(bool));

						foreach (DataRow dr in dataTable.Rows)
						{
							dr[MULTI_SELECT_COLUMN_NAME] = false;
						}
					}

					form.dataGrid.CellClicked += new DataGridExCellEventHandler(dataGrid_CellClicked);				
					
					form.dataGrid.DataSource = dataTable;
					
					form.DataTable = dataTable;
				}
				else
				{
					form.dataGrid.DataSource = data ;

					form.DataTable = data;
				}
				
				// Grid visual type makes OnLoad call LoadGrid instead of LoadData.
				form.dataSelectType = DataSelectTypes.DataTable;
				form.dataSelectVisualType = DataSelectVisualTypes.Grid;

				form.Text = caption;

				form.multiSelect = multiSelect;

				DialogResult result = form.ShowDialog();
				// Cleared after every dialog, so an accptEmptyResult of true applies to this one
				// call only.
				AcceptEmptyResult = false;

				if (result == DialogResult.Cancel)
					return null;


				if (multiSelect)
				{
					// May be an empty array when AcceptEmptyResult allowed OK with nothing
					// checked.
					return form.selectedIndexs;
				}
				else
				{
				
					// Single-select result comes from the grid's current row; -1 (no current row)
					// becomes null rather than an array.
					if (form.SelectedIndex == -1 )
						return null;

					return new int[]{form.SelectedIndex};
				}
			}
		}
		public static int[] SelectData(string caption,
			int formWidth,
			int formHeight,
			bool multiSelect,
			DataTable data,
			string[] columnHeaderTexts,
			string[] columnMappings,
			int[] columnWidths,
			DataGridExContentAlignment[] columnAlignments)
		{
			return SelectData(caption, formWidth, formHeight, multiSelect, data, columnHeaderTexts, columnMappings, columnWidths,
				columnAlignments, null);
		}
		
		/// <summary>
		/// Static, so one handler serves every form; it uses the sender's own data source and flips
		/// the check value of the clicked row, ignoring clicks in any other column.
		/// </summary>
		private static void  dataGrid_CellClicked(object sender, DataGridExCellEventArgs e)
		{
			if (e.ColumnMappingName != MULTI_SELECT_COLUMN_NAME) return;

			DataTable dt = (sender as DataGridEx).DataSource as DataTable;
			dt.Rows[e.RowIndex][e.ColumnMappingName] = (!UnboxingUtility.Unbox(dt.Rows[e.RowIndex][e.ColumnMappingName],false));			
		}

		public static int SelectData(string caption, string[] data)
		{
			return SelectData(caption, data, -1);
		}
		public static int SelectData(string caption, string[] data, int defaultSelectIndex)
		{
			using (DataSelect form = new DataSelect())
			{
				form.dataSelectType = DataSelectTypes.Array;
				form.Text = caption;
				form.dataArray = data;
				// Array mode draws each string across the whole control, so column styles are not
				// needed.
				form.ColumnStyles = null;
				// Preselects a row for highlighting only; if the user cancels, -1 is still
				// returned.
				form.selectedIndex = defaultSelectIndex;
								
				DialogResult dr = form.ShowDialog();

				if ( dr == DialogResult.Cancel )
					return -1; 

				return form.SelectedIndex;
			}
		}

		/// <summary>
		/// Hides the on-screen keyboard, builds the buttons or grid, and centres the form only
		/// afterwards, because LoadData changes the form size.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			if ( KeyboardForm.GetShowInstance().Visible )
				KeyboardForm.GetShowInstance().Hide();

			if (this.dataSelectVisualType == DataSelectVisualTypes.Button)
				this.LoadData();
			else
			{
				this.LoadGrid();
			}

			UIUtility.CenterScreen(this);
		}

		/// <summary>
		/// Places the grid in the panel and the buttons just below it, centred on the form. With
		/// Width 408, CENTER_LEFT is 204: OK starts at 204 - 30 - 100 = 74 and Cancel at 234,
		/// leaving a 60-pixel gap between them.
		/// </summary>
		private void LoadGrid()
		{
			this.dataGrid.Size = pnlContent.Size;
			this.dataGrid.Parent = pnlContent;

			int BUTTON_HEIGHT = 60;
			int BUTTON_LEFT_RIGHT = 100;
			int BUTTON_TOP = this.pnlContent.Bottom + BUTTON_MARGIN;
			int BUTTON_SPACING = 60;
			int CENTER_LEFT = this.Width / 2;
			
			if (!isShow)
			{
				ImageButton button = new Wisdor.Windows.Controls.ImageButton();
				button.Font = new Font(ThemeService.Theme.FontName, 10.0f, FontStyle.Bold);
				button.Size = new Size(BUTTON_LEFT_RIGHT, BUTTON_HEIGHT);
				button.Location = new Point(CENTER_LEFT - (BUTTON_SPACING / 2) - BUTTON_LEFT_RIGHT, BUTTON_TOP);
				button.Click += new EventHandler(btnOK_Click);
				button.Text = SystemProperties.TranslateData["OK"];
				button.BackColor = ThemeService.Theme.Button.DialogOKButtonBackColor;
				button.ForeColor = ThemeService.Theme.ForeColor;

				ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["OK"]);

				button.Parent = this;

				ImageButton button2 = new Wisdor.Windows.Controls.ImageButton();
				button2.Font = new Font(ThemeService.Theme.FontName, 10.0f, FontStyle.Bold);
				button2.Size = new Size(BUTTON_LEFT_RIGHT, BUTTON_HEIGHT);
				button2.Location = new Point(CENTER_LEFT + (BUTTON_SPACING / 2), BUTTON_TOP);
				button2.Click += new EventHandler(btnCancel_Click);
				button2.Text = SystemProperties.TranslateData["Cancel_dll"];
				button2.BackColor = ThemeService.Theme.Button.DialogOKButtonBackColor;
				button2.ForeColor = ThemeService.Theme.ForeColor;

				ThemeService.Theme.ApplyButtonStyle(button2, SystemProperties.TranslateData["Cancel_dll"]);

				button2.Parent = this;
			}
			else
			{
				ImageButton button = new Wisdor.Windows.Controls.ImageButton();
				button.Font = new Font(ThemeService.Theme.FontName, 10.0f, FontStyle.Bold);
				button.Size = new Size(BUTTON_LEFT_RIGHT, BUTTON_HEIGHT);
				// A single Exit button is centred: 204 - 50 = 154 for a 408-wide form.
				button.Location = new Point(CENTER_LEFT - (BUTTON_LEFT_RIGHT / 2), BUTTON_TOP);
				button.Click += new EventHandler(btnCancel_Click);
				button.Text = SystemProperties.TranslateData["Exit_dll"];
				button.BackColor = ThemeService.Theme.Button.DialogOKButtonBackColor;
				button.ForeColor = ThemeService.Theme.ForeColor;

				ThemeService.Theme.ApplyButtonStyle(button, SystemProperties.TranslateData["Exit_dll"]);

				button.Parent = this;
			}
		}

		/// <summary>
		/// Resizes the form and keeps the panel's left margin on both sides and the space under it,
		/// plus BUTTON_MARGIN. For a panel at (12, 60) with 73 pixels below it, SetSize(600, 500)
		/// gives a 576 x 355 panel.
		/// </summary>
		private void SetSize(int width,int height)
		{
			int top = this.pnlContent.Top;
			int left = this.pnlContent.Left;

			int bottomSpace = this.Height - this.pnlContent.Bottom;

			this.Size = new System.Drawing.Size(width, height);
			this.pnlContent.Size = new System.Drawing.Size(this.Width - left * 2, this.Height - top - bottomSpace - BUTTON_MARGIN);

		}

		/// <summary>
		/// In multi-select mode it collects the positions of checked rows and, if none are checked
		/// and empty results are not accepted, returns without closing. In single-select mode the
		/// grid's current row is read later through SelectedIndex.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.multiSelect)
			{
				List<int> selectedIndex = new List<int>();
				
				for (int m = 0; m < this.DataTable.Rows.Count; m++)
				{
					bool select = UnboxingUtility.Unbox(this.DataTable.Rows[m][MULTI_SELECT_COLUMN_NAME], false);

					if (select)
					{
						selectedIndex.Add(m);
					}
				}

				if (selectedIndex.Count == 0 && AcceptEmptyResult == false) 
				{
					return;
				}

				this.selectedIndexs = selectedIndex.ToArray();

			}

			this.DialogResult = DialogResult.OK;

			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;

			this.Close();
		}

		/// <summary>
		/// 选择数据
		/// </summary>
		private void LoadData()
		{
			// Builds the button list. Width is the sum of column widths, or the widest item text,
			// raised to the title width if that is wider. It then gets 2 * 12 padding, a floor of
			// MIN_WIDTH and a ceiling of the screen width. Styles of 150 and 120 give 270 + 24 =
			// 294.
			this.pnlContent.Controls.Clear();

			int padding = BUTTON_MARGIN;

			int x = 0;

			switch (this.dataSelectType)
			{
				case DataSelectTypes.DataTable:
					foreach (ColumnStyle style in this.ColumnStyles)
					{
						x += style.Width;
					}
					break;
				case DataSelectTypes.Array:
					using (Graphics g = CreateGraphics())
					{
						foreach (string text in this.dataArray)
						{
							int width = (int)g.MeasureString(text, defaultFont).Width;
							if (width > x ) x = width;
						}
					}

					break;
			}

			using (Graphics g2 = CreateGraphics())
			{
				int titleWidth = (int)g2.MeasureString(this.Text, this.TitleFont).Width;
				if (titleWidth > x)
				{
					x = titleWidth;

				}
			}

			x += 2 * padding;

			if (x < MIN_WIDTH)
			{
				x = MIN_WIDTH;
			}

			if (x > UIUtility.ScreenWidth)
			{
				x = UIUtility.ScreenWidth;
			}

			int _left = 0;
			int _offsetX = BUTTON_MARGIN;

			// 按钮间距
			int _verticalOffset = 10;

			int _height = 70;
			int _margin = 4;

			int _top = 0;


			// Runs DataLength + 1 times; the extra control (i == DataLength) becomes the exit
			// button and is parented to the form, not to the scrolling panel.
			for (int i = 0; i <= this.DataLength; i++)
			{
				// 构造
				DataControl _control = new DataControl();

				// 设置
				_control.Size = new Size(x, _height);
				_control.Location = new Point(_left, _top);
				_control.Index = i;
				_control.Font = defaultFont;
				_control.Parent = this.pnlContent;

				_control.Click += new EventHandler(control_Click);

				if (this.IsPC)
				{
					_control.KeyDown += new KeyEventHandler(control_KeyDown);
					_control.GotFocus += new EventHandler(control_GotFocus);
					_control.LostFocus += new EventHandler(control_LostFocus);
				}

				_control.DataSelect = this;
				_control.BackColor = ThemeService.Theme.AccentColor;

				if (i == this.DataLength)
				{
					// 取消按钮
					btnCancel = _control;
					_control.BackColor = ThemeService.Theme.Button.DialogOKButtonBackColor;
					_control.Text = SystemProperties.TranslateData["Exit_dll"];

					_control.Parent = this;
				}
				else
				{

					// Only data rows move _top down, 74 pixels each (70 high plus 4 apart), so the
					// exit control is repositioned below the panel later.
					_top += _height + _margin;
				}
			}
					
			_top += _verticalOffset;

			int _scrollBarHeight = 0;

			// If the stacked rows would run past the screen bottom, the panel height is capped so
			// the auto-scrolling panel scrolls. The width grows by VSCROLL_BAR_WIDTH to leave room
			// for the scroll bar.
			if (_top > Screen.PrimaryScreen.Bounds.Height - _height - _verticalOffset - this.pnlContent.Top)
			{
				_scrollBarHeight += _offsetX;

				_top = Screen.PrimaryScreen.Bounds.Height - this.pnlContent.Top - _height - _verticalOffset - _scrollBarHeight;

				x += DataSelect.VSCROLL_BAR_WIDTH;
			}

			this.pnlContent.Height = _top;

			// The form is sized to the panel plus one button row; the exit control is then shifted
			// by the panel's left margin so it lines up with the rows.
			this.Size = new Size(x + 2 * pnlContent.Left, pnlContent.Bottom + _height + _verticalOffset + _scrollBarHeight);
			this.btnCancel.Left += this.pnlContent.Left;
			this.btnCancel.Top = pnlContent.Bottom + _scrollBarHeight;
		}

		private void control_LostFocus(object sender, EventArgs e)
		{
			DataControl control = sender as DataControl;
			control.BorderWidth = 1;
			control.Refresh();
		}

		/// <summary>
		/// Thick border marks the keyboard-focused row; control_LostFocus puts it back to 1.
		/// </summary>
		private void control_GotFocus(object sender, EventArgs e)
		{
			DataControl control = sender as DataControl;
			control.BorderWidth = 4;
			control.Refresh();
		}

		/// <summary>
		/// Enter acts like a click on the focused row; Escape clears the selection and cancels, and
		/// setting DialogResult closes the modal form.
		/// </summary>
		private void control_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.control_Click(sender, EventArgs.Empty);
			}
			else if (e.KeyCode == Keys.Escape )
			{
				this.selectedIndex = -1;
				this.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// An in-range Index selects that item. The exit control, whose Index equals DataLength,
		/// falls to the else branch and cancels.
		/// </summary>
		private void control_Click(object sender, EventArgs e)
		{
			DataControl control = sender as DataControl;

			if (control.Index >= 0 && control.Index < this.DataLength )
			{
				this.selectedIndex = control.Index;

				if (SelectChange != null)
				{
					SelectChange(selectedIndex);
				}
				else
				{
					this.DialogResult = DialogResult.OK;
				}
			}
			else
			{
				this.selectedIndex = -1;
				this.DialogResult = DialogResult.Cancel;
			}
		}

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
        private void InitializeComponent()
        {
            this.pnlContent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContent.AutoScroll = true;
            this.pnlContent.Location = new System.Drawing.Point(BUTTON_MARGIN, 60);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(384, 303);
            // 
            // DataSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(408, 436);
            this.ControlBox = false;
            this.Controls.Add(this.pnlContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DataSelect";
            this.ShowDialogBorder = true;
            this.Text = "DataSelect";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

		#endregion
	}
}
