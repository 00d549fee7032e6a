/*
 * Converts loosely typed values into strings, booleans, integers, decimals, colors, dates and
 * floats, returning a caller-supplied default instead of throwing. Each typed Unbox overload
 * returns the default for null or DBNull. It then tries Convert with the invariant culture,
 * retries with the current culture, and turns any remaining exception into the default. The Color
 * overload builds on the int overload. The Is methods apply the same two-culture attempt to text
 * and report whether either attempt succeeds.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace PrineVik.Core
{
    /// <summary>
    /// object类型变量拆包操作实用函数
    /// 由于object变量类型范围宽，转换函数要求适应能力强，不产生拆包错误
    /// 采用try...catch技术捕捉异常，保证不会产生无效的拆包失败
    /// 提供各种数据类型向字符串的转换操作
    /// </summary>
    public class UnboxingUtility
    {
        /// <summary>
        /// A null format gives IFormattable values their general format under the invariant
        /// culture, so 1.5 becomes "1.5" whatever the current culture is.
        /// </summary>
        public static string ToString(object value)
        {
            return UnboxingUtility.ToString(value, (string)null);
        }   
        public static string ToString(object value, string format)
        {
            // Numeric types and DateTime take this path; other values fall back to
            // object.ToString.
            if (value is IFormattable)
            {
                return ((IFormattable)value).ToString(format, CultureInfo.InvariantCulture);
            }
            // The value must not be null here, because this overload has no null check;
            // Unbox(object, string) filters null and DBNull before calling it.
            return value.ToString();            
        }
        public static string Unbox(object value, string defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                 // Any exception from a custom ToString is caught below and becomes defaultValue.
                 return UnboxingUtility.ToString(value);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static bool Unbox(object value, bool defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                // "1" and "0" are matched as text first because Convert.ToBoolean rejects them as
                // strings; an int 1 gives "1" and returns true.
                string v = value.ToString();
                if(v=="1")
                {
                    return true;
                }
                if (v == "0")
                {
                    return false;
                }
                // 适用于标准boolean常量拆包操作
                try
                {
                    // This accepts "True" or "False" in any letter case, and any nonzero number;
                    // for example, the int 2 gives true.
                    return System.Convert.ToBoolean(value,CultureInfo.InvariantCulture);
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                // If this retry also throws, for example on "yes", the outer catch returns
                // defaultValue.
                return System.Convert.ToBoolean(value);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static int Unbox(object value, int defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                // 适用于标准int常量拆包操作
                try
                {
                    // Doubles round to the nearest even integer, so 2.5 gives 2 and 3.5 gives 4;
                    // text such as "2.5", or values beyond the int range, throw and end as
                    // defaultValue.
                    return System.Convert.ToInt32(value,CultureInfo.InvariantCulture);
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                return System.Convert.ToInt32(value);
            }
            catch
            {
                return defaultValue;
            }
        }   
        /// <summary>
        /// Matches the int overload except for the nullable default, so a missing or unconvertible
        /// value can come back as null.
        /// </summary>
        public static int? Unbox(object value, int? defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                // 适用于标准int常量拆包操作
                try
                {
                    return System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                return System.Convert.ToInt32(value);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static decimal Unbox(object value, decimal defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                // 适用于标准数值常量拆包操作
                try
                {
                    // The invariant culture accepts ',' as a group separator, so "1,5" yields 15
                    // here; the current-culture retry runs only when invariant parsing throws.
                    return System.Convert.ToDecimal(value,CultureInfo.InvariantCulture);
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                return System.Convert.ToDecimal(value);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static Color Unbox(object value, Color defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                // The cast succeeds only for a boxed Color; any other type throws, and the method
                // falls through to the numeric path.
                Color ret = (Color)value;
                return ret;
            }
            catch
            {

            }
            try
            {
                // With a default of 0 from the int overload, failure and a real zero look the
                // same, so both return defaultValue below.
                int num = UnboxingUtility.Unbox(value, 0);
                if (num == 0)
                    return defaultValue;
                // The int is read as 32-bit ARGB with alpha in the high byte, so 16711680
                // (0x00FF0000) gives a fully transparent red.
                return Color.FromArgb(num);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static DateTime Unbox(object value, DateTime defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                // Numeric inputs throw InvalidCastException in every attempt and so end as
                // defaultValue; a boxed DateTime is returned unchanged.
                try
                {
                    // 适用于标准日期常量拆包操作
                    return System.Convert.ToDateTime(value,CultureInfo.InvariantCulture);
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                try
                {
                    // Text that the invariant culture cannot parse is retried with the current
                    // culture's date patterns.
                    return System.Convert.ToDateTime(value);
                }
                catch
                {
                }
                // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                return System.Convert.ToDateTime(value);

            }
            catch
            {
                return defaultValue;
            }
        }
        public static float Unbox(object value, float defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            try
            {
                try
                {
                    // 适用于标准float常量拆包操作
                    return System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                try
                {
                    return System.Convert.ToSingle(value);
                }
                catch
                {
                }
                // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                return System.Convert.ToSingle(value);

            }
            catch
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// 判定文本是否是整数的文本标示
        /// false不支持转换
        /// true 支持转换
        /// </summary>
        /// <param name="text">判定的文本</param>
        /// <returns>匹配转换结果</returns>
        public static bool IsInt(String text)
        {
            try
            {
                // 适用于标准int常量拆包操作
                try
                {
                    // Int64 is used, so "3000000000" reports true even though Unbox(object, int)
                    // returns the default for it. Null text also reports true, because Convert
                    // maps a null string to 0.
                    Int64 res = System.Convert.ToInt64(text, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                // This is reached only when invariant parsing throws; if it succeeds, control
                // falls through to the final return true.
                Int64 value = System.Convert.ToInt64(text);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判定文本是否是数值的文本标示
        /// false不支持转换
        /// true 支持转换
        /// </summary>
        /// <param name="text">判定的文本</param>
        /// <returns>匹配转换结果</returns>
        public static bool IsDecimal(String text)
        {
            try
            {
                // 适用于标准数值常量拆包操作
                try
                {
                    // As in Unbox(object, decimal), "1,5" passes the invariant attempt as 15; null
                    // text reports true because Convert maps it to zero.
                    Decimal value = System.Convert.ToDecimal(text, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                Decimal value2 = System.Convert.ToDecimal(text);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判定文本是否是布尔量的文本标示
        /// false不支持转换
        /// true 支持转换
        /// </summary>
        /// <param name="text">判定的文本</param>
        /// <returns>匹配转换结果</returns>
        public static bool IsBoolean(String text)
        {
            try
            {

                // 适用于标准boolean常量拆包操作
                try
                {
                    // Only "True" or "False" in any letter case passes, so unlike Unbox(object,
                    // bool) this reports false for "1" and "0"; null text reports true.
                    bool value = System.Convert.ToBoolean(text, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                bool value2 = System.Convert.ToBoolean(text);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判定文本是否是日期的文本标示
        /// false不支持转换
        /// true 支持转换
        /// </summary>
        /// <param name="text">判定的文本</param>
        /// <returns>匹配转换结果</returns>
        public static bool IsDateTime(String text)
        {
            try
            {

                // 适用于标准DateTime常量拆包操作
                try
                {
                    // Null text converts to DateTime.MinValue instead of throwing, so it reports
                    // true.
                    DateTime value = System.Convert.ToDateTime(text, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    // 若不适应拆包，则用系统默认设置进行拆包操作，可借助系统设置进行拆包格式转换
                }
                // A second chance for text written in the current culture's date format; an
                // exception here becomes false.
                DateTime value2 = System.Convert.ToDateTime(text);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
