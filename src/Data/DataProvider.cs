/*
 * Holds the program's device, relation, PLU and group model objects in static fields shared by all
 * code in the process. Initialize creates a new instance of each. Until Initialize runs, all four
 * properties return null. The setters let callers replace any single instance.
 */
namespace PrineVik.Data
{
    public class DataProvider
    {

        static RelationModels relationModels;
        static PluModels pluModels;
        static GroupModels groupModels;
        static DeviceModels deviceModels;

        public static DeviceModels DeviceModels
        {
            get { return DataProvider.deviceModels; }
            set { DataProvider.deviceModels = value; }
        }

        public static RelationModels RelationModels
        {
            get { return DataProvider.relationModels; }
            set { DataProvider.relationModels = value; }
        }

        public static PluModels PluModels
        {
            get { return DataProvider.pluModels; }
            set { DataProvider.pluModels = value; }
        }

        public static GroupModels GroupModels
        {
            get { return DataProvider.groupModels; }
            set { DataProvider.groupModels = value; }
        }

        /// <summary>
        /// Calling Initialize again replaces all four instances; code that kept references to the
        /// earlier objects keeps using those.
        /// </summary>
        public static void Initialize()
        {
            relationModels = new RelationModels();
            pluModels = new PluModels();
            groupModels = new GroupModels();
            deviceModels = new DeviceModels();

        }
    }
}
