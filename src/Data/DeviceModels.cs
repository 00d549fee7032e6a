/*
 * Maps the DeviceTbl table onto the shared DataBase plumbing, keyed by HostInfo. It also adds one
 * query that returns each row's HostInfo, renamed DeviceAddr, together with its Name.
 */
using PrineVik.Core.Services;

namespace PrineVik.Data
{
    public class DeviceModels : DataBase
    {
        public const string TABLE_NAME = "DeviceTbl";

        public const string DEVICEADDR_FIELD = "HostInfo";
        public const string NAME_FIELD = "Name";

        public DeviceModels()
        {
            tableName = TABLE_NAME;
            primaryKey = DEVICEADDR_FIELD;
            primaryKeys = new string[] { DEVICEADDR_FIELD };
        }

        public System.Data.DataTable QueryRelation()
        {
            return DataAccessService.ExecuteDataTable(string.Format("Select HostInfo as DeviceAddr,Name from {0}", tableName));
        }
    }
}
