/*
 * Reads and saves PLU hotkey relations through the DataBase base class. Query starts from the PLU
 * table and left-joins the relation rows, so each PLU row is returned along with fixed display
 * styling columns. Update saves through the base class, and only after a successful save it
 * removes relations that have no hotkey or whose PLU is gone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineVik.Core;
using PrineVik.Core.Services;

namespace PrineVik.Data
{
    public class RelationModels : DataBase
    {
        public const string TABLE_NAME = "CurCommTb_Relation";

        public const string PLUID_FIELD = "PluID";
        public const string GROUPID_FIELD = "GroupID";
        public const string ISSHOWTOUCH1_FIELD = "IsShowTouch1";
        public const string ISSHOWTOUCH2_FIELD = "IsShowTouch2";
        public const string POSITION1_FIELD = "Position1";
        public const string POSITION2_FIELD = "Position2";
        public const string STOCKNO_FIELD = "StockNo";

        public RelationModels()
        {
            tableName = TABLE_NAME;
            // PluID is the only key, so there is at most one relation row per PLU.
            primaryKey = PLUID_FIELD;
            primaryKeys = new string[] { PLUID_FIELD };
        }

        public override DataTable Query()
        {
            return QueryFromDB();
        }

        protected override DataTable QueryFromDB()
        {
            // An empty key list means no filter, so every PLU row is returned.
            return QueryFromDB(new List<string>());
        }

        /// <summary>
        /// 获取整个PLU表的所有PLUId,GROUPID,各种热键位置信息
        /// </summary>
        protected override DataTable QueryFromDB(List<string> keyList)
        {
            string queryString = string.Empty;
            // PluID comes from the PLU table's ID, so it is filled even when no relation row
            // matches. IsShowTouch1 and the button and font columns are literals, the same for
            // every row.
            string fieldString = "a.ID as PluID,b.GroupID,b.Position1,Name1,1 as IsShowTouch1,-8168916 as ButtonColor,'Arial' as FontName,-1 as FontColor,16 as FontSize,0 as FontBold,0 as FontItalic,0 as FontUnderline,0 as FontStrikeout";
            // A PLU whose GroupID is null or 0 still appears, but its relation columns come back
            // null because the join condition cannot match.
            string tables = "PLUTbl a left join CurCommTb_Relation b on a.ID=b.PluID and ifnull(a.GroupID,0)<>0";
            try
            {
                DataTable table = null;
                // With keys, the rows are filtered on primaryKey using the IN list built by
                // GetKeyFilterString.
                if (keyList.Count == 0)
                    queryString = string.Format("Select {0} from {1}", fieldString, tables);
                else
                    queryString = string.Format("Select {0} from {1} where {2} in {3}", fieldString, tables, primaryKey, GetKeyFilterString(keyList));
                table = DataAccessService.ExecuteDataTable(queryString);
                CreatePrimaryKey(table);
                return table;
            }
            catch (Exception err)
            {
                // Any failure is logged and null is returned, so callers must check for null
                // before using the table.
                LogService.Error(err.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取整个Relation表的所有信息
        /// </summary>
        /// <returns></returns>
        public DataTable QueryRelation()
        {
            // Unlike Query, this reads only the stored relation rows, with no join and no styling
            // columns.
            return DataAccessService.ExecuteDataTable(string.Format("Select * from {0}", tableName));
        }

        //先更新Relation表，成功后删除热键位置为0或PLU已不存在的关系
        public override int Update(DataTable table)
        {
            // The cleanup statements are prepared here but run only after the base save reports
            // success.
            List<string> SQLs = new List<string>();
            SQLs.Add(string.Format("delete from {0} where ifnull(Position1,0) = 0", tableName));//0为没有热键，删除这个Relation
            // Removes relations whose PLU ID no longer exists in the PLU table.
            SQLs.Add(string.Format("delete from {0} where PluID not in(select ID from Plutbl)", tableName));

            // Any base result other than 1 returns 0 and skips the cleanup. The result of the
            // cleanup itself is not checked, so 1 is returned once the save succeeds.
            if (base.Update(table) == 1)
            {
                DataAccessService.ExecuteNonQuery(SQLs);
                return 1;
            }
            return 0;
        }
    }
}
