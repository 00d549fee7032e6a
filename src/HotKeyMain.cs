/*
 * Provides a full-screen editor for laying out PLU hotkeys and group (category) buttons on two
 * paged grids, with edits held in three in-memory DataTables copied from the data provider. The
 * group grid reads groupData rows by ShowPosition. Selecting a group re-pages the PLU grid, which
 * then asks GetRelationData for that group's relationData rows by Position1. The footer buttons
 * renumber, generate, zero or clear these positions in memory. Save writes relationData and
 * groupData through the providers, and Exit rejects whatever is unsaved. Sync saves first, exports
 * the stored tables and the layout to files, passes their directory to a native library, and reads
 * back any returned files before querying again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Wisdor.Windows.Controls;
using Wisdor.Windows.Controls.ItemView;
using PrineVik.Core;
using PrineVik.Core.Services;
using PrineVik.Data;
using PrineVik.UI;
using System.IO;
using System.Runtime.InteropServices;

namespace PrineVik
{
    public class HotKeyMain : FormEx
    {
        #region Constant

        private const int SELECTITEMCOLOR = -10127738;
        /// <summary>
        /// Width given to each of the seven left-hand footer buttons by InitializeButtonSize, only
        /// on screens at least 1600 pixels wide.
        /// </summary>
        public const int BUTTON_WIDTH = 115;

        /// <summary>
        /// The d_ names are the files btnDownload_Click asks DataConverter to write into the output
        /// directory before calling the native sync.
        /// </summary>
        public const string D_TSKDATA = "d_TsData.tsk";
        public const string D_GRPDATA = "d_TsData.grp";
        public const string D_DEVDATA = "d_TsData.Dev";
        public const string D_OPTION = "d_options.txt";
        /// <summary>
        /// The u_ names are the files btnDownload_Click deletes before the native call and reads
        /// afterwards. The task and group files must both exist for anything to be read back, while
        /// the options file is optional.
        /// </summary>
        public const string U_TSKDATA = "u_TsData.tsk";
        public const string U_GRPDATA = "u_TsData.grp";
        public const string U_DEVDATA = "u_TsData.Dev";
        public const string U_OPTION = "u_options.txt";
        /// <summary>
        /// Language file that DataConverter.SaveLanguageToFile writes as the last export step of a
        /// sync.
        /// </summary>
        public const string LNG_LANGUAGE = "Language.lng";
        /// <summary>
        /// Native library bound by the DllImport below; it is resolved on the first HotkeySync
        /// call, and a missing library makes that call throw.
        /// </summary>
        private const string LibraryName = "TsHotkeySync.dll";
        #endregion



        #region singleton

        //singleton
        private static HotKeyMain instance;
        private static object lockHelper = new object();

        /// <summary>
        /// Receives the directory the export files were written to; CharSet.Ansi marshals the path
        /// as a single-byte string and the calling convention is stdcall.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern void HotkeySync(string sDirectoryPath);

        /// <summary>
        /// 建立HotKeyMain的唯一实例
        /// </summary>
        public static HotKeyMain GetInstance()
        {
            // Creates the form lazily on the first call. Later calls return the same object, so
            // its tables and grids keep their state between uses.
            if (instance == null)
            {
                instance = new HotKeyMain();
            }
            return instance;
        }
        #endregion

        #region Attribute

        /// <summary>
        /// Class plu data table
        /// </summary>
        private DataTable pluData;
        /// <summary>
        /// Class constructor Group data table
        /// </summary>
        private DataTable groupData;
        /// <summary>
        /// Class storehotkey data table
        /// </summary>
        private DataTable relationData;
        private ImageButton btnReArrangeGroup;
        private ImageButton btnRearrangePlu;
        private ImageButton btnExit;
        private ImageButton btnSave;
        private BorderPanel pnlFooter;
        private ItemContainerView GroupHotkeyView;
        private ItemContainerView PluHotkeyView;
        private ImageButton btnGeneralAllPlu;
        private ImageButton btnDeleteHotkey;
        private ImageButton btnClearHotkey;
        private ImageButton btnLayoutSetting;
        private ImageButton btnSyncData;               
        /// <summary>
        /// Disposed in Dispose when set; InitializeComponent never assigns it, so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion


        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because InitializeForm sets sizes, texts and
        /// properties on the controls it creates.
        /// </summary>
        public HotKeyMain()
        {
            InitializeComponent();
            InitializeForm();
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Initialize form
        /// </summary>
        private void InitializeForm()
        {
            // Order matters: FullScreen enlarges the form before ResizeItemView fits the grid
            // items to it, and the data is queried and bound last, once the grids have their final
            // size and theme.
            InitializeButtonSize();
            ReadLanguage();
            InitializeItemView();
            UIUtility.FullScreen(this);
            ResizeItemView();
            ThemeService.ApplyTheme(this);
            SetViewProperty(true);
        }
        /// <summary>
        /// Set view parameter
        /// </summary>
        /// <param name="NeedQuery"></param>
        private void SetViewProperty(bool NeedQuery)
        {
            // True reloads all three tables from the provider and drops in-memory edits. False
            // rebinds the grids to the tables as they are, which is what layout changes and Exit
            // use.
            if (NeedQuery) QueryData();
            // The PLU grid is configured before the group grid because SetGroupViewProperty may
            // fire GroupItem_Click, which re-pages the PLU grid. That needs the PLU field names
            // and the GetRelationData handler to be in place already.
            SetPluViewProperty();
            SetGroupViewProperty();
        }

        private void ResizeItemView()
        {
            // Re-lays the items of both grids after their row or column counts or the form size
            // have changed.
            PluHotkeyView.ResizeItems();
            GroupHotkeyView.ResizeItems();
        }
        /// <summary>
        /// Initialize itemview row column
        /// </summary>
        private void InitializeItemView()
        {
            // The grid dimensions come from SystemProperties, which both Layout Settings and
            // SetMenuRowValue (after a sync) can change.
            PluHotkeyView.RowCount = SystemProperties.PluRowCnt;
            PluHotkeyView.ColumnCount = SystemProperties.PluColumnCnt;
            GroupHotkeyView.RowCount = SystemProperties.GroupRowCnt;
            GroupHotkeyView.ColumnCount = SystemProperties.GroupColumnCnt;
        }

        private void InitializeButtonSize()
        {
            int iWidth = Screen.PrimaryScreen.Bounds.Width;
            int iHeight = Screen.PrimaryScreen.Bounds.Height;
            // Each button is placed 5 pixels right of the previous one. With btnReArrangeGroup at
            // left 3, the lefts become 3, 123, 243, 363, 483, 603 and 723. Smaller screens keep
            // the designer layout of 85-pixel buttons spaced 91 apart. Save and Exit are not
            // moved.
            if (iWidth>=1600)
            {
                btnReArrangeGroup.Width = BUTTON_WIDTH;                
                btnRearrangePlu.Width = BUTTON_WIDTH;
                btnRearrangePlu.Location = new Point(btnReArrangeGroup.Left + btnReArrangeGroup.Width + 5, btnRearrangePlu.Location.Y);
                btnGeneralAllPlu.Width = BUTTON_WIDTH;
                btnGeneralAllPlu.Location = new Point(btnRearrangePlu.Left + btnRearrangePlu.Width + 5, btnGeneralAllPlu.Location.Y);
                btnDeleteHotkey.Width = BUTTON_WIDTH;
                btnDeleteHotkey.Location = new Point(btnGeneralAllPlu.Left + btnGeneralAllPlu.Width + 5, btnDeleteHotkey.Location.Y);
                btnClearHotkey.Width = BUTTON_WIDTH;
                btnClearHotkey.Location = new Point(btnDeleteHotkey.Left + btnDeleteHotkey.Width + 5, btnClearHotkey.Location.Y);
                btnLayoutSetting.Width = BUTTON_WIDTH;
                btnLayoutSetting.Location = new Point(btnClearHotkey.Left + btnClearHotkey.Width + 5, btnLayoutSetting.Location.Y);
                btnSyncData.Width = BUTTON_WIDTH;
                btnSyncData.Location = new Point(btnLayoutSetting.Left + btnLayoutSetting.Width + 5, btnSyncData.Location.Y);
            }
        }

        /// <summary>
        /// Read language file
        /// </summary>
        private void ReadLanguage()
        {
            // form title
            this.Text = SystemProperties.TranslateData["Hotkey Editor"];
            // Each text is looked up in the translation table by a fixed key and replaces the
            // designer text.
            btnReArrangeGroup.Text = SystemProperties.TranslateData["Category Reorganization"];
            btnRearrangePlu.Text = SystemProperties.TranslateData["Rearrange PLU"];
            btnGeneralAllPlu.Text = SystemProperties.TranslateData["Generate PLU hotkey"];
            btnDeleteHotkey.Text = SystemProperties.TranslateData["Delete PLU hotkey"];
            btnClearHotkey.Text = SystemProperties.TranslateData["Clear PLU hotkey"];
            btnLayoutSetting.Text = SystemProperties.TranslateData["Layout Settings"];
            btnSyncData.Text = SystemProperties.TranslateData["Synchronous_data_dll"];            
            btnSave.Text = SystemProperties.TranslateData["Save"];
            btnExit.Text = SystemProperties.TranslateData["Exit_dll"];

            TransPluHotkeyView();
        }

        private void TransPluHotkeyView()
        {
        }
        /// <summary>
        /// Query data from plu tables and group tables.
        /// </summary>
        private void QueryData()
        {
            // Copy gives the form its own tables, so edits reach the store only when SaveData
            // passes them to Update. Rows.Find in the handlers below needs these copies to carry a
            // primary key.
            pluData = DataProvider.PluModels.Query().Copy();            
            groupData = DataProvider.GroupModels.Query().Copy();
            relationData = DataProvider.RelationModels.Query().Copy();
        }

        /// <summary>
        /// Set view parameters
        /// </summary>
        private void SetPluViewProperty()
        {
            // The border colour is taken from the footer panel, which the theme has already
            // styled, so both grids match it.
            PluHotkeyView.BorderColor = pnlFooter.BorderColor;
            PluHotkeyView.ParentItemBackColor = System.Drawing.Color.Black;
            PluHotkeyView.ParentItemForeColor = System.Drawing.Color.White;

            PluHotkeyView.DefaultBackColor = ThemeService.Theme.AccentColor;
            PluHotkeyView.DefaultForeColor = ThemeService.Theme.AccentForeColor;

            // These names tell the grid which columns of the DataRows returned by GetRelationData
            // hold the position, code, caption, type, colours and font; relationData must contain
            // all of them.
            PluHotkeyView.PositionFieldName = "Position1";
            PluHotkeyView.ItemCodeFieldName = "PluID";
            PluHotkeyView.ItemDescriptionFieldName = "Name1";
            PluHotkeyView.ItemTypeIDFieldName = "GroupID";
            PluHotkeyView.ItemBackColorFieldName = "ButtonColor";
            PluHotkeyView.ItemForeColorFieldName = "FontColor";
            PluHotkeyView.ItemFontNameFieldName = "FontName";
            PluHotkeyView.ItemFontSizeFieldName = "FontSize";
            PluHotkeyView.ItemFontBoldFieldName = "FontBold";
            PluHotkeyView.ItemFontItalicFieldName = "FontItalic";
            PluHotkeyView.ItemFontUnderlineFieldName = "FontUnderline";
            PluHotkeyView.ItemFontStrikeoutFieldName = "FontStrikeout";
            PluHotkeyView.IsNeedShowPrior = true;
            // Removed first, so that a second call (after Layout Settings or a sync) does not
            // subscribe them twice.
            PluHotkeyView.ItemClickEvent -= new EventHandler(PluItem_Click);
            PluHotkeyView.GetItemDataEvent -= new GetItemDataEventHandler(GetRelationData);
            PluHotkeyView.PositionChangedEvent -= new PositionChangedEventHandler(Plu_PositionChanged);
            PluHotkeyView.ItemClickEvent += new EventHandler(PluItem_Click);
            PluHotkeyView.GetItemDataEvent += new GetItemDataEventHandler(GetRelationData);
            PluHotkeyView.PositionChangedEvent += new PositionChangedEventHandler(Plu_PositionChanged);
        }
        private void SetGroupViewProperty()
        {
            GroupHotkeyView.BorderColor = pnlFooter.BorderColor;
            GroupHotkeyView.ParentItemBackColor = ThemeService.Theme.AccentColor;
            GroupHotkeyView.ParentItemForeColor = ThemeService.Theme.AccentForeColor;

            GroupHotkeyView.DefaultBackColor = ThemeService.Theme.AccentColor;
            GroupHotkeyView.DefaultForeColor = ThemeService.Theme.AccentForeColor;

            // The group grid reads groupData, using ShowPosition for the cell and ID as the item
            // code that GetRelationData filters relationData by.
            GroupHotkeyView.PositionFieldName = "ShowPosition";
            GroupHotkeyView.ItemCodeFieldName = "ID";
            GroupHotkeyView.ItemDescriptionFieldName = "Name";
            GroupHotkeyView.ItemBackColorFieldName = "ButtonColor";
            GroupHotkeyView.ItemForeColorFieldName = "FontColor";
            GroupHotkeyView.ItemFontNameFieldName = "FontName";
            GroupHotkeyView.ItemFontSizeFieldName = "FontSize";
            GroupHotkeyView.ItemFontBoldFieldName = "FontBold";
            GroupHotkeyView.ItemFontItalicFieldName = "FontItalic";
            GroupHotkeyView.ItemFontUnderlineFieldName = "FontUnderline";
            GroupHotkeyView.ItemFontStrikeoutFieldName = "FontStrikeout";
            GroupHotkeyView.ItemClickEvent -= new EventHandler(GroupItem_Click);
            GroupHotkeyView.GetItemDataEvent -= new GetItemDataEventHandler(GetGroupData);
            GroupHotkeyView.PositionChangedEvent -= new PositionChangedEventHandler(Group_PositionChanged);
            GroupHotkeyView.ItemClickEvent += new EventHandler(GroupItem_Click);
            GroupHotkeyView.GetItemDataEvent += new GetItemDataEventHandler(GetGroupData);
            GroupHotkeyView.PositionChangedEvent += new PositionChangedEventHandler(Group_PositionChanged);
            // Setting page 1 makes the grid request its first page through GetGroupData.
            GroupHotkeyView.PageIndex = 1;
            // Controls.Count is tested first so the indexer is not reached on an empty grid, and
            // an empty first cell skips the refresh.
            if (GroupHotkeyView.Controls.Count > 0 && !string.IsNullOrEmpty(GroupHotkeyView[0].Code))
            {
                GroupItem_Click(GroupHotkeyView[0], EventArgs.Empty);
            }
        }

        #endregion


        #region event

        /// <summary>
        /// Plu event process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PluItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Get the relationdata
        /// </summary>
        /// <param name="startPosition"></param>
        /// <param name="endPosition"></param>
        /// <returns></returns>
        private DataRow[] GetRelationData(int startPosition, int endPosition)
        {

            // Returns null, not rows, when no group is selected or the selected cell is empty.
            if (GroupHotkeyView.SelectedItem == null) return null;
            if (string.IsNullOrEmpty(GroupHotkeyView.SelectedItem.Code)) return null;
            PluHotkeyView.ItemTypeIDFieldName = "GroupID";
            // For group 3 and positions 1 to 40 this gives "GroupID = '3' and Position1 >= 1 and
            // Position1 <= 40", sorted by Position1. A Position1 of 0 lies outside any range
            // starting at 1 or above, which is how deleted or cleared hotkeys drop out of the
            // grid.
            string filter = string.Format("{0} = '{1}' and {2} >= {3} and {2} <= {4}", "GroupID", GroupHotkeyView.SelectedItem.Code, "Position1", startPosition, endPosition);
            return relationData.Select(filter, "Position1");
        }
        /// <summary>
        /// Modify the PluID position1
        /// </summary>
        /// <param name="item"></param>
        /// <param name="originalPosition"></param>
        /// <param name="newPosition"></param>
        private void Plu_PositionChanged(ItemView item, int originalPosition, int newPosition)
        {
            // The group code only stops the handler when no group is selected; the row itself is
            // found by the PLU code alone.
            string groupCode = GroupHotkeyView.SelectedItem.Code;

            if (string.IsNullOrEmpty(groupCode)) return;

            // Only relationData is updated, and pluData keeps its old position. A code with no
            // matching key changes nothing.
            DataRow row = relationData.Rows.Find(item.Code);
            if (row != null)
            {
                row["Position1"] = newPosition;
            }
        }
        /// <summary>
        /// Get group data
        /// </summary>
        /// <param name="startPosition"></param>
        /// <param name="endPosition"></param>
        /// <returns></returns>
        private DataRow[] GetGroupData(int startPosition, int endPosition)
        {
            // For a page covering positions 1 to 32 this gives "ShowPosition >= 1 and ShowPosition
            // <= 32", sorted by ShowPosition.
            string filter = string.Format("{0} >= {1} and {0} <= {2}",
             "ShowPosition", startPosition, endPosition);

            return groupData.Select(filter, "ShowPosition");
        }
        /// <summary>
        /// Group event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupItem_Click(object sender, EventArgs e)
        {
            // The sender is ignored and the group is read from the grid's selection, so callers
            // may pass any item or null as the sender.
            string groupID = GroupHotkeyView.SelectedItem.Code;

            if (string.IsNullOrEmpty(groupID)) return;
            // The page is reset so the PLU view reloads from page 1 for the new group; stepping
            // through page 0 makes the assignment of 1 a change even when page 1 is already shown.
            PluHotkeyView.PageIndex = 0;
            PluHotkeyView.PageIndex = 1;
        }
        /// <summary>
        /// Modify the group show position
        /// </summary>
        /// <param name="item"></param>
        /// <param name="originalPosition"></param>
        /// <param name="newPosition"></param>
        private void Group_PositionChanged(ItemView item, int originalPosition, int newPosition)
        {
            // The new ShowPosition stays in groupData until SaveData writes it; an unknown code
            // changes nothing.
            DataRow row = groupData.Rows.Find(item.Code);
            if (row != null)
            {
                row["ShowPosition"] = newPosition;
            }
        }
        /// <summary>
        /// exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Unsaved edits are dropped and the grids show the saved layout again, so an editor
            // opened again through GetInstance neither shows nor saves them.
            RollBackChangedData();
            // Rebinds the grids without a new query, so they repaint from the rolled-back tables.
            SetViewProperty(false);
            // Tells a ShowDialog caller that the edits were not kept.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Cancel operations
        /// </summary>
        protected virtual void RollBackChangedData()
        {
            // RejectChanges restores each row as it was at its last AcceptChanges, which SaveData
            // calls after a successful update.
            relationData.RejectChanges();
            groupData.RejectChanges();
        }

        private void HotKeyMain_Load(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Passing the button as the sender is what makes SaveData show the success dialog.
            SaveData(sender);
        }

        /// <summary>
        /// False when a data check fails or the save throws.
        /// </summary>
        private bool SaveData(object sender)
        {
            try
            {
                // The button is disabled and repainted before the wait starts, and the finally
                // block enables it again on every exit path, including the early returns.
                btnSave.Enabled = false;
                UIUtility.RefreshControl(btnSave);
                UIUtility.Waiting();
                // The group grid is checked before anything is written; if it fails, the PLU check
                // and the save are skipped and false is returned.
                if (!GroupHotkeyView.DataCheck()) return false;
                if (!PluHotkeyView.DataCheck()) return false;

                // A saved table accepts its changes, so Exit's rollback keeps what was saved.
                if (DataProvider.RelationModels.Update(relationData) == 1) relationData.AcceptChanges();
                // A table is accepted only when Update returns 1; any other result leaves its
                // changes pending, so Exit would still roll them back.
                if (DataProvider.GroupModels.Update(groupData) == 1) groupData.AcceptChanges();
                // Compares the sender by reference, so a null or other sender saves without the
                // dialog.
                if (sender != null && sender == btnSave) DialogBox.Show(SystemProperties.TranslateData["Save successfully"], SystemProperties.TranslateData["Tips"]);
                return true;
            }
            catch (Exception ex)
            {
                // The message is logged and shown, and false tells btnDownload_Click to stop
                // before exporting.
                LogService.Error(ex.Message);
                DialogBox.Show(ex.Message);
                return false;
            }
            finally
            {
                UIUtility.StopWaiting();
                btnSave.Enabled = true;
            }
        }
        /// <summary>
        /// Rearrange category informartion
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRearrangeCategory_Click(object sender, EventArgs e)
        {
            // Index 0 sorts by ID and index 1 by Name; -1 from SelectData leaves everything
            // unchanged.
            string[] sRearrangeType = new string[] { SystemProperties.TranslateData["Rearrange Number"],SystemProperties.TranslateData["Rearrange Name"]};
            int iSelectedIndexReType = DataSelect.SelectData(SystemProperties.TranslateData["Rearrangement Condition"], sRearrangeType);
            if (iSelectedIndexReType == -1) return;
            if (DialogBox.Show(SystemProperties.TranslateData["Rearrange Change"], "", MessageBoxButtons.YesNo) == DialogResult.No) return;
            GroupHotkeyView.ResetDesignItems(string.Empty);
            // The sorted copy is numbered 1, 2, 3 in that order. For IDs 5, 2 and 9 sorted by ID,
            // 2 gets 1, 5 gets 2 and 9 gets 3. The sort follows the column's data type, so a text
            // ID column puts "10" before "2".
            groupData.DefaultView.Sort = iSelectedIndexReType == 0 ? "ID" : "Name";
            DataTable dataTableTemp = groupData.DefaultView.ToTable();
            int showPosition = 1;
            foreach (DataRow dr in dataTableTemp.Rows)
                dr["ShowPosition"] = showPosition++;
            // Merge matches rows by primary key, so the new ShowPosition values overwrite the
            // existing rows rather than adding new ones.
            groupData.Merge(dataTableTemp);
            // Resetting the view keeps the temporary sort from affecting later uses of
            // groupData.DefaultView.
            groupData.DefaultView.RowFilter = string.Empty;
            groupData.DefaultView.Sort = string.Empty;
            GroupHotkeyView.PageIndex = 0; //make the default view browse first
            GroupHotkeyView.PageIndex = 1;
        }
        /// <summary>
        /// Rearrange goods information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRearrangePlu_Click(object sender, EventArgs e)
        {
            // Index 0 renumbers the PLUs of every group in groupData, and any other index only
            // those of the selected group.
            string[] sRearrangeObject = new string[] { SystemProperties.TranslateData["Rearrange all plu"], SystemProperties.TranslateData["Rearrange ALL"] };
            int iSelectedIndexReObj = DataSelect.SelectData(SystemProperties.TranslateData["Rearrange Object"], sRearrangeObject);
            if (iSelectedIndexReObj == -1) return;

            string[] sRearrangeType = new string[] { SystemProperties.TranslateData["Rearrange Number"], SystemProperties.TranslateData["Rearrange Name"]};
            int iSelectedIndexReType = DataSelect.SelectData(SystemProperties.TranslateData["Rearrangement Condition"], sRearrangeType);
            if (iSelectedIndexReType == -1) return;
            if (DialogBox.Show(SystemProperties.TranslateData["Rearrange Change"], "", MessageBoxButtons.YesNo) == DialogResult.No) return;

            // Sorting by GroupID first keeps each group's rows together and in the chosen order,
            // and ReArrangePluInGroup numbers them in that table order.
            relationData.DefaultView.Sort = "GroupID," + (iSelectedIndexReType == 0 ? "PluID" : "Name1");
            DataTable dataTableTemp = relationData.DefaultView.ToTable();

            // For a group holding PLUs 7, 3 and 12 sorted by PluID, 3 gets 1, 7 gets 2 and 12 gets
            // 3. Rows whose GroupID matches no group keep their old positions.
            if (iSelectedIndexReObj == 0)
            {
                PluHotkeyView.ResetDesignItems(string.Empty);
                foreach (DataRow drGroup in groupData.Rows)
                {
                    string groupCode = drGroup["ID"].ToString();
                    ReArrangePluInGroup(dataTableTemp, groupCode, "GroupID", "Position1");
                }
                // Merge copies the new Position1 values back into relationData through its PluID
                // key.
                relationData.Merge(dataTableTemp);
            }
            else
            {
                // With no group selected there is no group to renumber.
                string groupID = GroupHotkeyView.SelectedItem == null ? null : GroupHotkeyView.SelectedItem.Code;
                PluHotkeyView.ResetDesignItems(groupID);
                ReArrangePluInGroup(dataTableTemp, groupID, "GroupID", "Position1");
                relationData.Merge(dataTableTemp);
            }
            relationData.DefaultView.RowFilter = string.Empty;
            relationData.DefaultView.Sort = string.Empty;
            // Re-pages the PLU grid so the renumbered positions are shown.
            if (GroupHotkeyView.SelectedItem != null)
            {
                GroupItem_Click(GroupHotkeyView.SelectedItem, null);
            }
        }
        /// <summary>
        /// Separate the corresponding data to rearrange goods.
        /// </summary>
        /// <param name="plus"></param>
        /// <param name="GroupID"></param>
        /// <param name="groupCodeFieldName"></param>
        /// <param name="positionFieldName"></param>
        private void ReArrangePluInGroup(DataTable plus, string GroupID, string groupCodeFieldName, string positionFieldName)
        {
            // The counter advances only on rows of the given group, so their positions run 1..n in
            // table order with no gaps. Other rows are left as they are, and the comparison is
            // made on the string form of the group value.
            int position = 1;
            foreach (DataRow dr in plus.Rows)
            {
                if (dr[groupCodeFieldName].ToString() != GroupID)
                {

                }
                else
                    dr[positionFieldName] = position++;
            }
        }

        /// <summary>
        /// Unlike ReArrangePluInGroup, rows with a nonzero position keep it, and only rows at 0 get
        /// the lowest free numbers. For a group holding positions 1, 2 and 4 plus two rows at 0,
        /// the first row gets 3 and the second gets 5.
        /// </summary>
        private void ReArrangePluInGroupUnIncludePosition(DataTable plus, string GroupID, string groupCodeFieldName, string positionFieldName)
        {
            int position = 1;
            // Holds every taken position of the group as a string, and each newly assigned number
            // is added so it cannot be handed out twice.
            List<string> aList = new List<string>();

            DataRow[] dataRows = plus.Select(string.Format("GroupID = {0}", GroupID));
            if (dataRows.Length >= 1)
            {
                foreach (DataRow dr in dataRows)
                {
                    if (Convert.ToInt32(dr[positionFieldName]) != 0)
                    {
                        aList.Add(dr[positionFieldName].ToString());
                    }
                }

                foreach (DataRow dr in dataRows)
                {
                    if (Convert.ToInt32(dr[positionFieldName]) == 0)
                    {
                        // The counter is not advanced after an assignment; this Contains check
                        // moves past the number just used on the next unplaced row.
                        if (aList.Contains(position.ToString()))
                        {
                            position = GetPosition(aList, position);
                        }
                        dr[positionFieldName] = position;
                        aList.Add(position.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first number above position that is not in aList, recursing once for each
        /// taken number in a run. With aList {1, 2, 4}, a call with 1 tries 2, which is taken, then
        /// returns 3.
        /// </summary>
        private int GetPosition(List<string> aList, int position)
        {
            int temp = ++position;

            if (aList.Contains(temp.ToString()))
            {
                temp = GetPosition(aList, temp);
            }

            return temp;
        }
        /// <summary>
        /// Generate the tag for all goods.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGeneralAllPlu_Click(object sender, EventArgs e)
        {                        
            try
            {
                UIUtility.Waiting();

                // These are the columns copied from pluData into the working table that is later
                // merged into relationData.
                List<string> aList = new List<string>();
                aList.Add("PluID");
                aList.Add("GroupID");
                aList.Add("Position1");
                aList.Add("Name1");
                aList.Add("IsShowTouch1");
                aList.Add("ButtonColor");
                aList.Add("FontName");
                aList.Add("FontColor");
                aList.Add("FontSize");
                aList.Add("FontBold");
                aList.Add("FontItalic");
                aList.Add("FontUnderline");
                aList.Add("FontStrikeout");

                string[] columns = new string[aList.Count];
                for (int i = 0; i <= aList.Count - 1; i++)
                {
                    columns[i] = aList[i];
                }
                // The true argument keeps only distinct rows across all the listed columns.
                DataTable pluHotkeys = pluData.DefaultView.ToTable(true, columns);
                // pluData holds the positions of the last query; keys moved, rearranged or cleared
                // since then hold their positions in relationData, so those are taken from it.
                foreach (DataRow dr in pluHotkeys.Rows)
                {
                    DataRow relation = relationData.Rows.Find(dr["PluID"]);
                    // A null position in relationData is turned into 0, so that PLU counts as
                    // unplaced.
                    if (relation != null) dr["Position1"] = relation["Position1"] == DBNull.Value ? 0 : relation["Position1"];
                }

                PluHotkeyView.ResetDesignItems(string.Empty);

                // Each group fills its unplaced PLUs into free slots without moving placed ones.
                // After Clear, every position is 0, so each group's PLUs are numbered from 1.
                foreach (DataRow drGroup in groupData.Rows)
                {
                    string groupCode = drGroup["ID"].ToString();
                    ReArrangePluInGroupUnIncludePosition(pluHotkeys, groupCode, "GroupID", "Position1");
                }
                // An empty relationData is replaced by an empty table with the schema of
                // pluHotkeys, keyed on PluID as Rows.Find needs. This replaces the field itself, so
                // any earlier reference to the old table no longer sees later changes.
                if (relationData.Rows.Count == 0)
                {
                    relationData = pluHotkeys.Clone();
                    relationData.PrimaryKey = new DataColumn[] { relationData.Columns["PluID"] };
                }
                // Merge updates existing rows by PluID and adds PLUs that had no relation row.
                // Columns missing from relationData are added under Merge's default schema action.
                relationData.Merge(pluHotkeys);

                // Re-pages the PLU grid so the generated positions appear.
                if (GroupHotkeyView.SelectedItem != null)
                {
                    GroupItem_Click(GroupHotkeyView.SelectedItem, null);
                }
            }
            catch (Exception ex)
            {
                LogService.Error(ex.Message);
                DialogBox.Show(ex.Message);
            }
            finally
            {
                UIUtility.StopWaiting();
            }
        }
        /// <summary>
        /// Delete hotkeys
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteHotkey_Click(object sender, EventArgs e)
        {            
            // Nothing happens unless a PLU cell with a code is selected.
            if (PluHotkeyView.SelectedItem == null) return;
            string plu = PluHotkeyView.SelectedItem.Code;
            if (string.IsNullOrEmpty(plu)) return;

            // Setting Position1 to 0 removes the key from the grid's position ranges and marks it
            // unplaced for Generate. Only the first matching row of each table is changed.
            DataRow[] aData = relationData.Select(string.Format("PLUID = {0}", plu));
            if (aData.Length >= 1)
            {
                aData[0]["Position1"] = 0;
            }
            DataRow[] pData = pluData.Select(string.Format("PLUID = {0}", plu));
            if (pData.Length >= 1)
            {
                pData[0]["Position1"] = 0;
            }

            if (GroupHotkeyView.SelectedItem != null)
            {
                GroupItem_Click(GroupHotkeyView.SelectedItem, null);
            }
        }
        /// <summary>
        /// Delete all hotkeys
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearHotkey_Click(object sender, EventArgs e)
        {
            if (DialogBox.Show(SystemProperties.TranslateData["SureClear"], "", MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            // Every relation row is zeroed, while pluData keeps its positions; Generate takes
            // positions from relationData for PLUs found there.
            foreach (DataRow dr in relationData.Rows)
            {
                dr["Position1"] = 0;
            }

            if (GroupHotkeyView.SelectedItem != null)
            {
                GroupItem_Click(GroupHotkeyView.SelectedItem, null);
            }
        }
        /// <summary>
        /// Setting the hotkey ratio
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLayoutSetting_Click(object sender, EventArgs e)
        {
            // Only a true result reapplies the grid dimensions and rebinds the grids, and without
            // a new query unsaved edits are kept.
            if (LayoutSetting.GetLayoutSetting())
            {
                InitializeItemView();
                ResizeItemView();
                SetViewProperty(false);
            }
        }
        /// <summary>
        /// Synchronous information to the cash register
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Each export call overwrites this through its out parameter. It stays empty if
            // SaveData fails, and then Directory.Exists in the finally block is false, so nothing
            // is deleted.
            string sOutputPath = string.Empty;
            try
            {
                UIUtility.Waiting();

                // A null sender saves without the success dialog, so the tables queried next
                // reflect the edits. Nothing is sent when the save fails.
                if (!SaveData(null)) return;
                // These tables are queried from the store after the save, not taken from the
                // form's in-memory copies.
                DataTable plu = DataProvider.RelationModels.QueryRelation();
                DataTable dev = DataProvider.DeviceModels.QueryRelation();
                DataTable grp = DataProvider.GroupModels.QueryRelation();

                DataConverter DataCon = new DataConverter();
                // The || chain stops at the first failing conversion, so later files are not
                // written and the warning is shown.
                if (!DataCon.SaveDataTableToFile(plu, D_TSKDATA, out sOutputPath) ||
                    !DataCon.SaveDataTableToFile(dev, D_DEVDATA, out sOutputPath) ||
                    !DataCon.SaveDataTableToFile(grp, D_GRPDATA, out sOutputPath) ||
                    !DataCon.SaveDataTableToFile(GetMenuRowColumnCount(), D_OPTION, out sOutputPath)
                    || !DataCon.SaveLanguageToFile(LNG_LANGUAGE, out sOutputPath)
                    )
                {
                    DialogBox.Show(SystemProperties.TranslateData["Data conversion failed"], SystemProperties.TranslateData["Warn"]);
                    return;
                }
                string uTskFile = string.Format("{0}\\{1}", sOutputPath, U_TSKDATA);
                string uGrpFile = string.Format("{0}\\{1}", sOutputPath, U_GRPDATA);
                string uOptionFile = string.Format("{0}\\{1}", sOutputPath, U_OPTION);
                // Earlier u_ files are removed so that their presence after HotkeySync can only
                // come from this call.
                if (File.Exists(uTskFile))
                {
                    File.Delete(uTskFile);
                }
                if (File.Exists(uGrpFile))
                {
                    File.Delete(uGrpFile);
                }
                if (File.Exists(uOptionFile))
                {
                    File.Delete(uOptionFile);
                }

                // Runs synchronously on the UI thread, and the form waits until the native call
                // returns.
                HotkeySync(sOutputPath);


                // Both files are parsed with the column lists of their models, and the commands
                // are handed, keyed 0 and 1, to RelationModels.SaveData.
                if (File.Exists(uTskFile) && File.Exists(uGrpFile))
                {
                    Dictionary<int, Core.Services.DataAccessCommands> dic = new Dictionary<int, Core.Services.DataAccessCommands>();
                    dic.Add(0, DataCon.ReadDataFromFile(uTskFile, PrineVik.Data.DataProvider.RelationModels.GetColumn()));
                    dic.Add(1, DataCon.ReadDataFromFile(uGrpFile, DataProvider.GroupModels.GetColumn()));
                    DataProvider.RelationModels.SaveData(dic);
                    if (File.Exists(uOptionFile))
                    {
                        // The options file carries the PLU layout as rows*columns, the same form
                        // GetMenuRowColumnCount writes.
                        SetMenuRowValue(DataCon.ReadLayoutFromFile(uOptionFile));
                    }
                    // Querying again replaces the in-memory tables with the stored data, including
                    // what was read back, and rebinds both grids.
                    SetViewProperty(true);
                }
            }
            finally
            {
                // The whole output directory is removed recursively, including the d_ files
                // written above, also when a step failed.
                if (Directory.Exists(sOutputPath)) Directory.Delete(sOutputPath, true);
                UIUtility.StopWaiting();
            }
         
        }
        /// <summary>
        /// Set the hokkey ratio
        /// </summary>
        /// <param name="sOption"></param>
        private void SetMenuRowValue(string sOption)
        {
            // The old counts are kept so they can be restored if parsing fails and compared to
            // decide whether the grid needs rebuilding.
            int iOldColumn = SystemProperties.PluColumnCnt;
            int iOldRow = SystemProperties.PluRowCnt;
            if (!string.IsNullOrEmpty(sOption))
            {
                // "5*8" gives 5 rows and 8 columns. A missing part, text or a value outside the
                // Int16 range throws, and the catch restores both old counts before the profile is
                // written.
                string[] sArrMenuRowColumn = sOption.Split('*');
                try
                {
                    SystemProperties.PluRowCnt = Convert.ToInt16(sArrMenuRowColumn[0]);
                    SystemProperties.PluColumnCnt = Convert.ToInt16(sArrMenuRowColumn[1]);
                    ProfileService.SetValue("LayoutSetting", "PluRow", SystemProperties.PluRowCnt);
                    ProfileService.SetValue("LayoutSetting", "PluColumn", SystemProperties.PluColumnCnt);
                    // The PLU grid is rebuilt only when a count has actually changed.
                    if (iOldColumn != SystemProperties.PluColumnCnt || iOldRow != SystemProperties.PluRowCnt)
                    {
                        InitializeItemView();
                        ResizeItemView();
                    }
                }
                catch
                {
                    SystemProperties.PluRowCnt = iOldRow;
                    SystemProperties.PluColumnCnt = iOldColumn;
                }
            }
        }
        /// <summary>
        /// Get the manu col and row
        /// </summary>
        /// <returns></returns>
        private DataTable GetMenuRowColumnCount()
        {
            // Builds a one-row Name/Value table; 5 rows and 8 columns give "5*8", which
            // SetMenuRowValue parses on the way back.
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(string));

            DataRow dr = dt.NewRow();
            dr["Name"] = "MenuRowColumnCounts";
            dr["Value"] = SystemProperties.PluRowCnt+ "*" + SystemProperties.PluColumnCnt;
            dt.Rows.Add(dr);
            return dt;
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            Wisdor.Windows.Controls.ItemView.MessageBoxService messageBoxService1 = new Wisdor.Windows.Controls.ItemView.MessageBoxService();
            Wisdor.Windows.Controls.ItemView.Translate translate1 = new Wisdor.Windows.Controls.ItemView.Translate();
            Wisdor.Windows.Controls.ItemView.MessageBoxService messageBoxService2 = new Wisdor.Windows.Controls.ItemView.MessageBoxService();
            Wisdor.Windows.Controls.ItemView.Translate translate2 = new Wisdor.Windows.Controls.ItemView.Translate();
            this.btnReArrangeGroup = new Wisdor.Windows.Controls.ImageButton();
            this.btnRearrangePlu = new Wisdor.Windows.Controls.ImageButton();
            this.btnExit = new Wisdor.Windows.Controls.ImageButton();
            this.btnSave = new Wisdor.Windows.Controls.ImageButton();
            this.pnlFooter = new Wisdor.Windows.Controls.BorderPanel();
            this.btnSyncData = new Wisdor.Windows.Controls.ImageButton();
            this.btnLayoutSetting = new Wisdor.Windows.Controls.ImageButton();
            this.btnClearHotkey = new Wisdor.Windows.Controls.ImageButton();
            this.btnDeleteHotkey = new Wisdor.Windows.Controls.ImageButton();
            this.btnGeneralAllPlu = new Wisdor.Windows.Controls.ImageButton();
            this.GroupHotkeyView = new Wisdor.Windows.Controls.ItemView.ItemContainerView();
            this.PluHotkeyView = new Wisdor.Windows.Controls.ItemView.ItemContainerView();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReArrangeGroup
            // 
            this.btnReArrangeGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReArrangeGroup.Annotation = null;
            this.btnReArrangeGroup.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnReArrangeGroup.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnReArrangeGroup.BorderWidth = 1;
            this.btnReArrangeGroup.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnReArrangeGroup.Function = null;
            this.btnReArrangeGroup.Image = null;
            this.btnReArrangeGroup.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnReArrangeGroup.Location = new System.Drawing.Point(3, 4);
            this.btnReArrangeGroup.Name = "btnReArrangeGroup";
            this.btnReArrangeGroup.Padding = new System.Windows.Forms.Padding(4);
            this.btnReArrangeGroup.Size = new System.Drawing.Size(85, 60);
            this.btnReArrangeGroup.TabIndex = 2;
            this.btnReArrangeGroup.Text = "Rearrange Group";
            this.btnReArrangeGroup.TypeGroup = null;
            this.btnReArrangeGroup.TypeName = null;
            this.btnReArrangeGroup.UseThemeStyle = true;
            this.btnReArrangeGroup.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnReArrangeGroup.Click += new System.EventHandler(this.btnRearrangeCategory_Click);
            // 
            // btnRearrangePlu
            // 
            this.btnRearrangePlu.Annotation = null;
            this.btnRearrangePlu.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnRearrangePlu.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnRearrangePlu.BorderWidth = 1;
            this.btnRearrangePlu.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnRearrangePlu.Function = null;
            this.btnRearrangePlu.Image = null;
            this.btnRearrangePlu.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnRearrangePlu.Location = new System.Drawing.Point(94, 4);
            this.btnRearrangePlu.Name = "btnRearrangePlu";
            this.btnRearrangePlu.Padding = new System.Windows.Forms.Padding(4);
            this.btnRearrangePlu.Size = new System.Drawing.Size(85, 60);
            this.btnRearrangePlu.TabIndex = 3;
            this.btnRearrangePlu.Text = "Rearrange Plu";
            this.btnRearrangePlu.TypeGroup = null;
            this.btnRearrangePlu.TypeName = null;
            this.btnRearrangePlu.UseThemeStyle = true;
            this.btnRearrangePlu.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnRearrangePlu.Click += new System.EventHandler(this.btnRearrangePlu_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Annotation = null;
            this.btnExit.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnExit.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnExit.BorderWidth = 1;
            this.btnExit.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnExit.Function = null;
            this.btnExit.Image = null;
            this.btnExit.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnExit.Location = new System.Drawing.Point(750, 4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Padding = new System.Windows.Forms.Padding(4);
            this.btnExit.Size = new System.Drawing.Size(85, 60);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "Cancel";
            this.btnExit.TypeGroup = null;
            this.btnExit.TypeName = null;
            this.btnExit.UseThemeStyle = true;
            this.btnExit.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Annotation = null;
            this.btnSave.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnSave.BorderWidth = 1;
            this.btnSave.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.Function = null;
            this.btnSave.Image = null;
            this.btnSave.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnSave.Location = new System.Drawing.Point(659, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Padding = new System.Windows.Forms.Padding(4);
            this.btnSave.Size = new System.Drawing.Size(85, 60);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.TypeGroup = null;
            this.btnSave.TypeName = null;
            this.btnSave.UseThemeStyle = true;
            this.btnSave.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pnlFooter
            // 
            this.pnlFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFooter.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.pnlFooter.BorderWidth = 2;
            this.pnlFooter.Controls.Add(this.btnSyncData);
            this.pnlFooter.Controls.Add(this.btnLayoutSetting);
            this.pnlFooter.Controls.Add(this.btnClearHotkey);
            this.pnlFooter.Controls.Add(this.btnDeleteHotkey);
            this.pnlFooter.Controls.Add(this.btnGeneralAllPlu);
            this.pnlFooter.Controls.Add(this.btnReArrangeGroup);
            this.pnlFooter.Controls.Add(this.btnRearrangePlu);
            this.pnlFooter.Controls.Add(this.btnExit);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Image = null;
            this.pnlFooter.Location = new System.Drawing.Point(6, 676);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(840, 70);
            this.pnlFooter.TabIndex = 3;
            this.pnlFooter.Title = null;
            this.pnlFooter.TitleFont = new System.Drawing.Font("Arial", 10F);
            this.pnlFooter.TitleForeColor = System.Drawing.Color.Black;
            this.pnlFooter.TypeGroup = null;
            this.pnlFooter.TypeName = null;
            this.pnlFooter.UseThemeStyle = true;
            // 
            // btnSyncData
            // 
            this.btnSyncData.Annotation = null;
            this.btnSyncData.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnSyncData.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnSyncData.BorderWidth = 1;
            this.btnSyncData.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnSyncData.Function = null;
            this.btnSyncData.Image = null;
            this.btnSyncData.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnSyncData.Location = new System.Drawing.Point(549, 4);
            this.btnSyncData.Name = "btnSyncData";
            this.btnSyncData.Padding = new System.Windows.Forms.Padding(4);
            this.btnSyncData.Size = new System.Drawing.Size(85, 60);
            this.btnSyncData.TabIndex = 8;
            this.btnSyncData.Text = "SyncData";
            this.btnSyncData.TypeGroup = null;
            this.btnSyncData.TypeName = null;
            this.btnSyncData.UseThemeStyle = true;
            this.btnSyncData.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnSyncData.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnLayoutSetting
            // 
            this.btnLayoutSetting.Annotation = null;
            this.btnLayoutSetting.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnLayoutSetting.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnLayoutSetting.BorderWidth = 1;
            this.btnLayoutSetting.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnLayoutSetting.Function = null;
            this.btnLayoutSetting.Image = null;
            this.btnLayoutSetting.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnLayoutSetting.Location = new System.Drawing.Point(458, 4);
            this.btnLayoutSetting.Name = "btnLayoutSetting";
            this.btnLayoutSetting.Padding = new System.Windows.Forms.Padding(4);
            this.btnLayoutSetting.Size = new System.Drawing.Size(85, 60);
            this.btnLayoutSetting.TabIndex = 7;
            this.btnLayoutSetting.Text = "Layout Setting";
            this.btnLayoutSetting.TypeGroup = null;
            this.btnLayoutSetting.TypeName = null;
            this.btnLayoutSetting.UseThemeStyle = true;
            this.btnLayoutSetting.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnLayoutSetting.Click += new System.EventHandler(this.btnLayoutSetting_Click);
            // 
            // btnClearHotkey
            // 
            this.btnClearHotkey.Annotation = null;
            this.btnClearHotkey.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnClearHotkey.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnClearHotkey.BorderWidth = 1;
            this.btnClearHotkey.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnClearHotkey.Function = null;
            this.btnClearHotkey.Image = null;
            this.btnClearHotkey.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnClearHotkey.Location = new System.Drawing.Point(367, 4);
            this.btnClearHotkey.Name = "btnClearHotkey";
            this.btnClearHotkey.Padding = new System.Windows.Forms.Padding(4);
            this.btnClearHotkey.Size = new System.Drawing.Size(85, 60);
            this.btnClearHotkey.TabIndex = 6;
            this.btnClearHotkey.Text = "Clear Hotkey";
            this.btnClearHotkey.TypeGroup = null;
            this.btnClearHotkey.TypeName = null;
            this.btnClearHotkey.UseThemeStyle = true;
            this.btnClearHotkey.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnClearHotkey.Click += new System.EventHandler(this.btnClearHotkey_Click);
            // 
            // btnDeleteHotkey
            // 
            this.btnDeleteHotkey.Annotation = null;
            this.btnDeleteHotkey.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnDeleteHotkey.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnDeleteHotkey.BorderWidth = 1;
            this.btnDeleteHotkey.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnDeleteHotkey.Function = null;
            this.btnDeleteHotkey.Image = null;
            this.btnDeleteHotkey.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnDeleteHotkey.Location = new System.Drawing.Point(276, 4);
            this.btnDeleteHotkey.Name = "btnDeleteHotkey";
            this.btnDeleteHotkey.Padding = new System.Windows.Forms.Padding(4);
            this.btnDeleteHotkey.Size = new System.Drawing.Size(85, 60);
            this.btnDeleteHotkey.TabIndex = 5;
            this.btnDeleteHotkey.Text = "Delete  Plu Hotkey";
            this.btnDeleteHotkey.TypeGroup = null;
            this.btnDeleteHotkey.TypeName = null;
            this.btnDeleteHotkey.UseThemeStyle = true;
            this.btnDeleteHotkey.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnDeleteHotkey.Click += new System.EventHandler(this.btnDeleteHotkey_Click);
            // 
            // btnGeneralAllPlu
            // 
            this.btnGeneralAllPlu.Annotation = null;
            this.btnGeneralAllPlu.AnnotationFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnGeneralAllPlu.AnnotationForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnGeneralAllPlu.BorderWidth = 1;
            this.btnGeneralAllPlu.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.btnGeneralAllPlu.Function = null;
            this.btnGeneralAllPlu.Image = null;
            this.btnGeneralAllPlu.ImageLayout = Wisdor.Windows.Controls.ImagePosition.Top;
            this.btnGeneralAllPlu.Location = new System.Drawing.Point(185, 4);
            this.btnGeneralAllPlu.Name = "btnGeneralAllPlu";
            this.btnGeneralAllPlu.Padding = new System.Windows.Forms.Padding(4);
            this.btnGeneralAllPlu.Size = new System.Drawing.Size(85, 60);
            this.btnGeneralAllPlu.TabIndex = 4;
            this.btnGeneralAllPlu.Text = "General All Plu";
            this.btnGeneralAllPlu.TypeGroup = null;
            this.btnGeneralAllPlu.TypeName = null;
            this.btnGeneralAllPlu.UseThemeStyle = true;
            this.btnGeneralAllPlu.VisualStyle = Wisdor.Windows.Drawing.VisualStyle.Flat;
            this.btnGeneralAllPlu.Click += new System.EventHandler(this.btnGeneralAllPlu_Click);
            // 
            // GroupHotkeyView
            // 
            this.GroupHotkeyView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupHotkeyView.BorderColor = System.Drawing.Color.Red;
            this.GroupHotkeyView.BorderWidth = 2;
            this.GroupHotkeyView.ColumnCount = 8;
            this.GroupHotkeyView.DefaultBackColor = System.Drawing.Color.White;
            this.GroupHotkeyView.DefaultForeColor = System.Drawing.Color.Black;
            this.GroupHotkeyView.IsDesignMode = true;
            this.GroupHotkeyView.IsNeedShowPrior = false;
            this.GroupHotkeyView.Isvirtual = false;
            this.GroupHotkeyView.ItemBackColorFieldName = null;
            this.GroupHotkeyView.ItemCodeFieldName = null;
            this.GroupHotkeyView.ItemDescriptionFieldName = null;
            this.GroupHotkeyView.ItemEmptyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.GroupHotkeyView.ItemFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupHotkeyView.ItemFontBoldFieldName = null;
            this.GroupHotkeyView.ItemFontItalicFieldName = null;
            this.GroupHotkeyView.ItemFontNameFieldName = null;
            this.GroupHotkeyView.ItemFontSizeFieldName = null;
            this.GroupHotkeyView.ItemFontStrikeoutFieldName = null;
            this.GroupHotkeyView.ItemFontUnderlineFieldName = null;
            this.GroupHotkeyView.ItemForeColor = System.Drawing.SystemColors.ControlText;
            this.GroupHotkeyView.ItemForeColorFieldName = null;
            this.GroupHotkeyView.ItemHasDataBackColor = System.Drawing.SystemColors.Control;
            this.GroupHotkeyView.ItemMargin = 1;
            this.GroupHotkeyView.ItemSize = new System.Drawing.Size(90, 55);
            this.GroupHotkeyView.ItemTypeIDFieldName = null;
            this.GroupHotkeyView.Location = new System.Drawing.Point(6, 431);
            this.GroupHotkeyView.MessageBoxService = messageBoxService1;
            this.GroupHotkeyView.Name = "GroupHotkeyView";
            this.GroupHotkeyView.NextPageBackColor = System.Drawing.Color.Brown;
            this.GroupHotkeyView.PageIndex = -1;
            this.GroupHotkeyView.ParentItemBackColor = System.Drawing.Color.Black;
            this.GroupHotkeyView.ParentItemCode = "";
            this.GroupHotkeyView.ParentItemForeColor = System.Drawing.Color.Black;
            this.GroupHotkeyView.PositionFieldName = null;
            this.GroupHotkeyView.PriorLevelBackColor = System.Drawing.Color.Brown;
            this.GroupHotkeyView.PriorPageBackColor = System.Drawing.Color.Brown;
            this.GroupHotkeyView.RowCount = 4;
            this.GroupHotkeyView.Size = new System.Drawing.Size(840, 242);
            this.GroupHotkeyView.TabIndex = 4;
            this.GroupHotkeyView.TransferItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.GroupHotkeyView.TranslateServie = translate1;
            // 
            // PluHotkeyView
            // 
            this.PluHotkeyView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PluHotkeyView.BorderColor = System.Drawing.Color.Red;
            this.PluHotkeyView.BorderWidth = 2;
            this.PluHotkeyView.ColumnCount = 8;
            this.PluHotkeyView.DefaultBackColor = System.Drawing.Color.White;
            this.PluHotkeyView.DefaultForeColor = System.Drawing.Color.Black;
            this.PluHotkeyView.IsDesignMode = true;
            this.PluHotkeyView.IsNeedShowPrior = false;
            this.PluHotkeyView.Isvirtual = false;
            this.PluHotkeyView.ItemBackColorFieldName = null;
            this.PluHotkeyView.ItemCodeFieldName = null;
            this.PluHotkeyView.ItemDescriptionFieldName = null;
            this.PluHotkeyView.ItemEmptyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.PluHotkeyView.ItemFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.PluHotkeyView.ItemFontBoldFieldName = null;
            this.PluHotkeyView.ItemFontItalicFieldName = null;
            this.PluHotkeyView.ItemFontNameFieldName = null;
            this.PluHotkeyView.ItemFontSizeFieldName = null;
            this.PluHotkeyView.ItemFontStrikeoutFieldName = null;
            this.PluHotkeyView.ItemFontUnderlineFieldName = null;
            this.PluHotkeyView.ItemForeColor = System.Drawing.SystemColors.ControlText;
            this.PluHotkeyView.ItemForeColorFieldName = null;
            this.PluHotkeyView.ItemHasDataBackColor = System.Drawing.SystemColors.Control;
            this.PluHotkeyView.ItemMargin = 1;
            this.PluHotkeyView.ItemSize = new System.Drawing.Size(90, 55);
            this.PluHotkeyView.ItemTypeIDFieldName = null;
            this.PluHotkeyView.Location = new System.Drawing.Point(6, 62);
            this.PluHotkeyView.MessageBoxService = messageBoxService2;
            this.PluHotkeyView.Name = "PluHotkeyView";
            this.PluHotkeyView.NextPageBackColor = System.Drawing.Color.Brown;
            this.PluHotkeyView.PageIndex = -1;
            this.PluHotkeyView.ParentItemBackColor = System.Drawing.Color.Black;
            this.PluHotkeyView.ParentItemCode = "";
            this.PluHotkeyView.ParentItemForeColor = System.Drawing.Color.Black;
            this.PluHotkeyView.PositionFieldName = null;
            this.PluHotkeyView.PriorLevelBackColor = System.Drawing.Color.Brown;
            this.PluHotkeyView.PriorPageBackColor = System.Drawing.Color.Brown;
            this.PluHotkeyView.RowCount = 5;
            this.PluHotkeyView.Size = new System.Drawing.Size(840, 363);
            this.PluHotkeyView.TabIndex = 5;
            this.PluHotkeyView.TransferItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(113)))), ((int)(((byte)(113)))));
            this.PluHotkeyView.TranslateServie = translate2;
            // 
            // HotKeyMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(853, 750);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.GroupHotkeyView);
            this.Controls.Add(this.PluHotkeyView);
            this.Name = "HotKeyMain";
            this.ShowDialogBorder = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "热键编辑器";
            this.Load += new System.EventHandler(this.HotKeyMain_Load);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
