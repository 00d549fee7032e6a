/*
 * Holds application-wide settings in static fields: four row and column counts for the Plu and
 * Group layouts, a translation dictionary and a language name. Initialize fills only the four
 * counts, reading them from the LayoutSetting section through ProfileService. TranslateData and
 * Language keep whatever callers assign. Because Initialize overwrites the counts, any values set
 * through the properties before it runs are lost.
 */
namespace PrineVik.Core
{
    using System;
    using System.Collections.Generic;

    public class SystemProperties
    {
        /// <summary>
        /// 按键布局的显示行数
        /// </summary>
        private static int pluRowCnt;

        /// <summary>
        /// 按键布局的显示列数
        /// </summary>
        private static int pluColumnCnt;

        /// <summary>
        /// 键类布局的显示行数
        /// </summary>
        private static int groupRowCnt;

        /// <summary>
        /// 键类布局的显示列数
        /// </summary>
        private static int groupColumnCnt;

        /// <summary>
        /// Translate result.
        /// </summary>
        private static Dictionary<string, string> translateData;

        /// <summary>
        /// Language type.
        /// </summary>
        private static string language;

        /// <summary>
        /// 按键布局的显示行数
        /// </summary>
        public static int PluRowCnt
        {
            set
            {
                // There is no range check: zero or negative counts are stored as given.
                pluRowCnt = value;
            }

            get { return pluRowCnt; }
        }

        /// <summary>
        /// 按键布局的显示列数
        /// </summary>
        public static int PluColumnCnt
        {
            set
            {
                pluColumnCnt = value;
            }

            get { return pluColumnCnt; }
        }

        /// <summary>
        ///  键类布局的显示行数
        /// </summary>
        public static int GroupRowCnt
        {
            set
            {
                groupRowCnt = value;
            }

            get { return groupRowCnt; }
        }

        /// <summary>
        /// 键类布局的显示列数
        /// </summary>
        public static int GroupColumnCnt
        {
            set
            {
                groupColumnCnt = value;
            }

            get { return groupColumnCnt; }
        }

        /// <summary>
        /// 翻译数据对象
        /// </summary>
        public static Dictionary<string, string> TranslateData
        {
            get
            {
                return translateData;
            }

            set
            {
                // The dictionary is stored by reference, so later changes made by the caller are
                // seen by every reader.
                translateData = value;
            }
        }

        /// <summary>
        /// 语言对象
        /// </summary>
        public static string Language
        {
            get
            {
                return language;
            }

            set
            {
                language = value;
            }
        }

        /// <summary>
        /// 初始化系统配置属性
        /// </summary>
        public static void Initialize()
        {
            // When ProfileService returns the given defaults, both layouts get 5 rows and 6
            // columns. A stored value that is not an integer makes Convert.ToInt32 throw
            // FormatException and stops the remaining reads.
            pluRowCnt = Convert.ToInt32(ProfileService.GetValue("LayoutSetting", "PluRow", "5"));
            pluColumnCnt = Convert.ToInt32(ProfileService.GetValue("LayoutSetting", "PluColumn", "6"));
            groupRowCnt = Convert.ToInt32(ProfileService.GetValue("LayoutSetting", "GroupRow", "5"));
            groupColumnCnt = Convert.ToInt32(ProfileService.GetValue("LayoutSetting", "GroupColumn", "6"));
        }
    }
}
