/*
 * A read-only grid column that turns each cell's value into display text before drawing it. Paint
 * reads the value through the bound property descriptor, or, for unbound lists, through a public
 * field named by MappingName. A match in ValueTextMappings wins. Otherwise the value goes through
 * the overridable GetCellText and then the static GetColumnText. GetColumnText picks a .NET format
 * code from the Format property, or from the data type when Format is empty, and falls back to
 * plain ToString.
 */
using System.Collections.Generic;
using System.Data;
using System;
using PrineVik.Core;

namespace PrineVik.UI
{
    /// <summary>
    /// 可与<see cref="Wisdor.Windows.Controls.DataGridEx"/>配合使用的列类型。
    /// 用于无法编辑并将数据通过固定格式显示的列。
    /// </summary>
    public class DataGridExFormattedTextBoxColumn : Wisdor.Windows.Controls.DataGridExTextBoxColumn
    {
        /// <summary>
        /// 布尔类型格式保留字。
        /// </summary>
        public const string BOOLEAN_FORMAT = "BOOLEAN";

        /// <summary>
        /// 值-文本映射关系。
        /// </summary>
        private Dictionary<object, string> valueTextMappings;

        /// <summary>
        /// 获取或设置值与要显示的文本的映射关系。
        /// </summary>
        public Dictionary<object, string> ValueTextMappings
        {
            // Keys are matched with object equality, so a boxed int 1 finds a key of int 1 but not
            // a key of long 1L.
            get
            {
                return valueTextMappings;
            }
            set
            {
                valueTextMappings = value;
            }
        }

        /// <summary>
        /// 绘制单元格
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="bounds">单元格边界</param>
        /// <param name="source">绑定的数据管理器</param>
        /// <param name="rowNum">绘制的行号</param>
        public override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum)
        {
            string s = string.Empty;
            try
            {
                object dataValue = null;
                Type dataType = null;
                DataRow row = null;
                // A non-null _propdesc means the column is data bound. The value comes from the
                // descriptor, and the DataTable behind the grid supplies the column type and the
                // DataRow through its DefaultView at rowNum. That table is taken directly or from
                // a DataView.
                if (_propdesc != null) // Data bound
                {
                    dataValue = _propdesc.GetValue(source.List[rowNum]);
                    DataTable table = base.Owner.DataSource as DataTable;
                    if (base.Owner.DataSource is DataView) table = ((DataView)base.Owner.DataSource).Table;
                    dataType = table.Columns[base.MappingName].DataType;
                    row = table.DefaultView[rowNum].Row;
                }
                else // Not data bound
                {
                    // Otherwise the list item must expose a public field named MappingName, and a
                    // missing field leaves fi null.
                    Type type = source.List[rowNum].GetType();
                    System.Reflection.FieldInfo fi = type.GetField(this.MappingName);
                    dataValue = fi.GetValue(source.List[rowNum]);
                    dataType = fi.FieldType;
                }

                //根据映射关系确定要显示的文本
                if (ValueTextMappings != null && dataValue != null && ValueTextMappings.ContainsKey(dataValue))
                {
                    s = valueTextMappings[dataValue];
                }
                else //如果映射关系为空或者当前值不存在于映射关系中，按照指定格式输出
                {
                    // Paint always calls the DataRow overload, and row stays null on the unbound
                    // path.
                    s = GetCellText(dataValue, dataType, this.Format, row);
                }
            }
            catch (System.NullReferenceException er)
            {
                // A NullReferenceException is rethrown with the column's name, and other
                // exceptions pass through unchanged. This happens, for example, when the
                // DataSource is neither a DataTable nor a DataView, or when the table lacks the
                // column.
                throw new System.NullReferenceException(string.Format("Column[{0}] may not exsit.", MappingName), er);
            }
            // Draws the chosen text through the base column's string overload of Paint.
            this.Paint(g, bounds, s, rowNum);
        }

        /// <summary>
        /// 根据传入的值、传入的原始数据类型和格式获取显示文本（已重载，若需要直接使用DataRow得到数据，请使用含DataRow参数的重载）
        /// </summary>
        /// <param name="objValue">原始数据值</param>
        /// <param name="dataType">原始数据类型</param>
        /// <param name="format">格式</param>
        /// <returns>显示的文本</returns>
        protected virtual string GetCellText(object objValue, System.Type dataType, string format)
        {
            // Subclasses override these to change only this column's text. The static methods give
            // the same text without a column instance.
            return GetColumnText(objValue, dataType, this.Format);
        }

        /// <summary>
        /// 根据传入的值、传入的原始数据类型和格式获取显示文本
        /// </summary>
        /// <param name="objValue">原始数据值</param>
        /// <param name="dataType">原始数据类型</param>
        /// <param name="format">格式</param>
        /// <param name="row">当前行</param>
        /// <returns>显示的文本</returns>
        protected virtual string GetCellText(object objValue, System.Type dataType, string format, DataRow row)
        {
            return GetColumnText(objValue, dataType, this.Format, row);
        }

        /// <summary>
        /// 根据传入的值、传入的原始数据类型和格式获取显示文本（静态方法，已重载，若需要直接使用DataRow得到数据，请使用含DataRow参数的重载）
        /// </summary>
        /// <param name="objValue">原始数据值</param>
        /// <param name="dataType">原始数据类型</param>
        /// <param name="format">格式</param>
        /// <returns>显示的文本</returns>
        public static string GetColumnText(object objValue, System.Type dataType, string format)
        {
            return GetColumnText(objValue, dataType, format, null);
        }

        /// <summary>
        /// 根据传入的值、传入的原始数据类型和格式获取显示文本（静态方法）
        /// </summary>
        /// <param name="objValue">原始数据值</param>
        /// <param name="dataType">原始数据类型</param>
        /// <param name="format">格式</param>
        /// <param name="row">当前行</param>
        /// <returns>显示的文本</returns>
        public static string GetColumnText(object objValue, System.Type dataType, string format, System.Data.DataRow row)
        {
            string s = objValue == null ? string.Empty : objValue.ToString();
            // DBNull shows as empty text. A null reference also starts as empty, but under a
            // numeric format Convert.ToDecimal(null) gives 0, so null under N2 shows 0.00.
            if (objValue == System.DBNull.Value) 
            { 
                return string.Empty; 
            }
            else
            {
                try
                {
                    string formatString = format;
                    // An explicit Format always wins. Types other than decimal, double, float,
                    // DateTime and bool keep an empty format and show plain ToString.
                    if (string.IsNullOrEmpty(formatString))
                    {
                        if (dataType == typeof(decimal) || dataType == typeof(double) || dataType == typeof(float))
                        {
                            formatString = "N";
                        }
                        else if (dataType == typeof(DateTime))
                        {
                            formatString = "G";
                        }
                        else if (dataType == typeof(bool))
                        {
                            formatString = BOOLEAN_FORMAT;
                        }
                    }
                    // Only the listed codes are handled, and the match is case-sensitive, so N4 or
                    // n2 leaves the plain ToString text.
                    switch (formatString)
                    {
                        case "N":
                        case "N1":
                        case "N2":
                        case "N3":
                            // The value is formatted with the code, so 1.5 with "N2" shows as
                            // "1.50".
                            s = Convert.ToDecimal(objValue).ToString(formatString);
                            break;
                        case "C":
                            s = Convert.ToDecimal(objValue).ToString(formatString);
                            break;
                        case "D":
                        case "d":
                        case "F":
                        case "f":
                        case "M":
                        case "m":
                        case "T":
                        case "t":
                        case "G":
                        case "g":
                            // The date codes likewise format with the code given, "d" giving the
                            // short date.
                            s = Convert.ToDateTime(objValue).ToString(formatString);
                            break;
                        case BOOLEAN_FORMAT:
                            // Shows Yes when UnboxingUtility.Unbox, given false as its second
                            // argument, returns true for the value, and No otherwise.
                            s = UnboxingUtility.Unbox(objValue, false) ? "Yes" : "No";
                            break;
                    }
                }
                catch { }
                // s still holds the ToString text when a conversion threw, so the text abc under
                // N2 shows abc.
                return s;
            }
        }
    }
}
