/*
 * Data access for the group table fixes the table name and the ID key, and replaces the base
 * query. The new query skips rows with no name, returns the button style columns as fixed values
 * and orders rows by ShowPosition descending. After loading, rows whose ShowPosition is 0 get
 * numbers above the largest existing one. This happens only in the returned table and nothing is
 * written back. QueryRelation returns the raw named rows without that handling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineVik.Core.Services;
using PrineVik.Core;

namespace PrineVik.Data
{
    /// <summary>
    /// Group表。
    /// </summary>
    public class GroupModels : DataBase
    {
        /// <summary>
        /// 表名。
        /// </summary>
        public const string TABLE_NAME = "GroupTbl";
        
        /// <summary>
        /// ID字段。
        /// </summary>
        public const string ID_FIELD = "ID";

        /// <summary>
        /// 名字字段。
        /// </summary>
        public const string NAME_FIELD = "Name";

        /// <summary>
        /// 显示位置
        /// </summary>
        public const string SHOWPOSITION_FIELD = "ShowPosition";

        /// <summary>
        /// 按钮背景颜色字段。
        /// </summary>
        public const string BACK_COLOR_FIELD = "ButtonColor";

        /// <summary>
        /// 按钮字体字段。
        /// </summary>
        public const string FONT_NAME_FIELD = "FontName";

        /// <summary>
        /// 按钮字色字段。
        /// </summary>
        public const string FORE_COLOR_FIELD = "FontColor";

        /// <summary>
        /// 按钮字号字段。
        /// </summary>
        public const string FONT_SIZE_FIELD = "FontSize";

        /// <summary>
        /// 按钮字加粗字段。
        /// </summary>
        public const string FONT_BOLD_FIELD = "FontBold";

        /// <summary>
        /// 按钮字斜体字段。
        /// </summary>
        public const string FONT_ITALIC_FIELD = "FontItalic";

        /// <summary>
        /// 按钮字下划线字段。
        /// </summary>
        public const string FONT_UNDER_LINE_FIELD = "FontUnderline";

        /// <summary>
        /// 按钮字删除线字段。
        /// </summary>
        public const string FONT_STRIKEOUT_FIELD = "FontStrikeout";

        public GroupModels()
        {
            tableName = TABLE_NAME;
            primaryKey = ID_FIELD;
            // Because primaryKeys is set, CreatePrimaryKey takes the key column ID from this
            // array.
            primaryKeys = new string[] { ID_FIELD};
        }

        public override DataTable Query()  
        {
            return QueryFromDB();
        }

        protected override DataTable QueryFromDB()
        {
            return QueryFromDB(new List<string>());
        }

        protected override DataTable QueryFromDB(List<string> keyList)
        {
            // ifnull turns a missing ShowPosition into 0, and the style columns are constants in
            // the select rather than values read from the table.
            string column = "ID,Name,DepartmentID,ifnull(ShowPosition,0) as ShowPosition,-8168916 as ButtonColor,'Arial' as FontName,-1 as FontColor,16 as FontSize,0 as FontBold,0 as FontItalic,0 as FontUnderline,0 as FontStrikeout";
            // This is appended to both selects, so rows with a null or empty Name are never
            // returned, keyed or not.
            string filter = " and ifnull(Name,'')<>''";
            try
            {
                DataTable dt = null;
                if (keyList.Count == 0)                
                {
                    dt = DataAccessService.ExecuteDataTable(String.Format("Select {0} from {1} where 1=1 {2} order by ShowPosition desc", column, this.TableName,filter));
                }                
                else
                {
                    dt = DataAccessService.ExecuteDataTable(String.Format("Select {0} from {1} where {2} in {3} {4} order by ShowPosition desc", column, this.TableName, primaryKey, GetKeyFilterString(keyList),filter));
                }
                if (dt != null)
                {
                    if(dt.Rows.Count>0)
                    {
                        // The descending order puts the largest ShowPosition in the first row.
                        // Each row holding 0 then gets the next number above it in row order. For
                        // example, positions 5, 3, 0, 0 become 5, 3, 6, 7, and if every row holds
                        // 0 they become 1, 2, 3 and so on.
                        int maxShowPosition = Convert.ToInt32(dt.Rows[0][SHOWPOSITION_FIELD]);
                        foreach (DataRow drRow in dt.Rows)
                        {
                            if (Convert.ToInt32(drRow[SHOWPOSITION_FIELD]) == 0)
                            {
                                maxShowPosition++;
                                drRow[SHOWPOSITION_FIELD] = maxShowPosition;
                            }
                        }
                    }
                }
                CreatePrimaryKey(dt); 
                return dt;
            }
            catch (Exception ex)
            {
                LogService.Error(ex.Message);
            }
            return null;
        }
        public DataTable QueryRelation()
        {
            // Unlike QueryFromDB, this sets no primary key, applies no ordering and lets
            // exceptions reach the caller.
            string sql = String.Format("Select * from {0} where ifnull(Name,'')<>''", tableName);
            return DataAccessService.ExecuteDataTable(sql);
        }

    }
}
