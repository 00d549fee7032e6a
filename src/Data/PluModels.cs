/*
 * Loads the PLU list with each item's group, its position from the relation table and fixed button
 * style values. The result is keyed through the base CreatePrimaryKey. As in the base query,
 * errors are logged and give a null result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Wisdor.DataAccess;
using PrineVik.Core;
using PrineVik.Core.Services;

namespace PrineVik.Data
{
    /// <summary>
    /// PLU表
    /// </summary>
    public class PluModels : DataBase
    {
        /// <summary>
        /// 表名。
        /// </summary>
        public const string TABLE_NAME = "PLUTBl";
        
        /// <summary>
        /// ID字段。
        /// </summary>
        public const string ID_FIELD = "ID";

        /// <summary>
        /// 名字字段。
        /// </summary>
        public const string NAME_FIELD = "Name1";
        
        /// <summary>
        /// 分组ID字段。
        /// </summary>
        public const string GROUPID_FIELD = "GroupID";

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

        public PluModels()
        {
            tableName = TABLE_NAME;
            primaryKey = RelationModels.PLUID_FIELD;
            primaryKeys = new string[] { RelationModels.PLUID_FIELD };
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
            // The join condition sits in the left join's ON clause, so every PLU row is returned,
            // and only rows with a non-zero GroupID can pick up a relation row. Position1 becomes
            // 0 when there is no match, when it is null and when it holds an empty string.
            // IsShowTouch1 is 1 on every row, and rows sort by group and then by position.
            string sql = "select a.ID as PluID,a.GroupID,case when ifnull(b.Position1,0)= '' then 0 else ifnull(b.Position1,0) end as Position1,Name1,1 as IsShowTouch1,-8168916 as ButtonColor,'Arial' as FontName,-1 as FontColor,16 as FontSize,0 as FontBold,0 as FontItalic,0 as FontUnderline,0 as FontStrikeout  from plutbl a left join CurCommtb_Relation b on a.ID=b.PLUID and ifnull(a.GroupID,0)<>0 order by a.GroupID,b.Position1";
            try
            {
                // If one PLU joins to more than one relation row, its key value repeats. Setting
                // the key then throws, and the catch below returns null.
                DataTable dt = DataAccessService.ExecuteDataTable(sql);
                // The query renames ID to PluID, so the key set in the constructor names PluID.
                CreatePrimaryKey(dt);
                return dt;
            }
            catch (Exception ex)
            {
                LogService.Error(ex.Message);
            }
            return null;
        }
    }
}
