/*
 * Keeps its named culture for everything except string comparison, which comes from the shared
 * "en" culture's CompareInfo, looked up by that culture's LCID on each access.
 */
namespace PrineVik.Core
{
    using System.Globalization;

    public class CultureInfoEx : CultureInfo
    {
        public CultureInfoEx(string name)
            : base(name)
        {
            LogService.Fatal("CultureInfoEx: " + name);
        }

        private static CultureInfo en = new CultureInfo("en");

        public override CompareInfo CompareInfo
        {
            get
            {
                return CompareInfo.GetCompareInfo(en.LCID);
            }
        }
    }
}
