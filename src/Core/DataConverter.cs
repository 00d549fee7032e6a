/*
 * Moves tabular data between DataTables, an in-memory translation map and tab-separated text
 * files. The two save methods write UTF-8 files into a temp folder next to the parent of the
 * current directory, and they report failures through LogService and a false return. The two
 * readers decode files as GBK and split them on carriage returns and tabs. One pulls out a single
 * layout value, and the other turns each data line into a SQL statement. The readers expect lines
 * ending in CR LF, which is why they strip stray line feeds from fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using PrineVik.Core.Services;

namespace PrineVik.Core
{
    public class DataConverter
    {
        /// <summary>
        /// Separators used by the readers. Fields split on tab and lines split on carriage return,
        /// which leaves any following line feed at the start of the next piece.
        /// </summary>
        public const string SYMBOL_TAB_STRING = "\t";
        public const string SYMBOL_ENTER_STRING = "\r";
        public const char SYMBOL_TAB_CHAR = '\t';
        public const char SYMBOL_ENTER_CHAR = '\r';

        /// <summary>
        /// 将查询数据导出到文本文件
        /// </summary>
        public bool SaveDataTableToFile(DataTable data, string fileName, out string sDirectoryPath)
        {
            // Path.GetFullPath("..") resolves against the process's current directory, so the
            // folder moves if that directory changes; e.g. a current directory X\bin gives X\temp.
            string dirPath = Path.GetFullPath("..") + "\\temp";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            // The out value holds only the folder. It is set before the write, so callers still
            // get it when the write below fails.
            sDirectoryPath = dirPath;
            dirPath = dirPath + "\\" + fileName; 

            bool bRet = true;
            try
            {
                // Passing false overwrites any existing file of the same name.
                StreamWriter sw = new StreamWriter(dirPath, false, System.Text.Encoding.UTF8);
                using (sw)
                {
                    //写表格头
                    foreach (DataColumn oDtColumn in data.Columns)
                    {
                        // Every header and cell is followed by a tab, so each written line ends
                        // with a trailing tab before the line break.
                        sw.Write(oDtColumn.ColumnName.ToString() + "\t");
                    }
                    sw.WriteLine();//换行
                    foreach (DataRow oDtRow in data.Rows)
                    {
                        foreach (DataColumn oDtColumn in data.Columns)
                        {
                            // Cells are read by column name, and DBNull values are written as
                            // empty text.
                            sw.Write(oDtRow[oDtColumn.ColumnName].ToString() + "\t");
                        }
                        sw.WriteLine();//换行
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and any exception from opening or writing becomes a
                // false return. Errors from creating the folder happen outside the try and are not
                // caught here.
                LogService.Error(ex.Message);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 将翻译数据导出到文本文件
        /// </summary>
        public bool SaveLanguageToFile(string fileName, out string sDirectoryPath)
        {
            string dirPath = Path.GetFullPath("..") + "\\temp";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            sDirectoryPath = dirPath;
            dirPath = dirPath + "\\" + fileName;

            bool bRet = true;
            try
            {
                StreamWriter sw = new StreamWriter(dirPath, false, System.Text.Encoding.UTF8);
                using (sw)
                {
                    // Only entries whose key contains _dll are written, one key-tab-value pair per
                    // line, in the collection's enumeration order.
                    foreach (KeyValuePair<string, string> data in SystemProperties.TranslateData)
                    {
                        if (data.Key.Contains("_dll"))
                        {
                            sw.Write(data.Key + "\t" + data.Value);
                            sw.WriteLine();//换行
                        }
                        
                    }
                    
                }
            }
            catch (Exception ex)
            {
                LogService.Error(ex.Message);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Returns the text after the first tab on the first line whose first field is
        /// MenuRowColumnCounts. It returns an empty string if no line matches or the file has no
        /// carriage return.
        /// </summary>
        public string ReadLayoutFromFile(string fileFullName)
        {
            string sLine = string.Empty;
            string sMenuRowColumnCounts = string.Empty;

            using (StreamReader sr = new StreamReader(fileFullName, Encoding.GetEncoding("GBK")))
            {
                sLine = sr.ReadToEnd();

                string[] AllLines = sLine.Split(SYMBOL_ENTER_CHAR);
                // A file with no carriage return yields a single piece and is skipped entirely.
                if (AllLines.Length > 1)
                {
                    foreach (var item in AllLines)
                    {
                        string[] lineRow = item.Split(SYMBOL_TAB_CHAR);
                        // Removing line feeds lets the key match on lines that followed a CR LF
                        // pair.
                        if (lineRow[0].Replace("\n", "") == "MenuRowColumnCounts")
                        {
                            sMenuRowColumnCounts = lineRow[1];

                            break;
                        }
                    }
                }
                
            }
            return sMenuRowColumnCounts;
        }

        /// <summary>
        /// 读取支持汉字的文本文件
        /// </summary>
        public DataAccessCommands ReadDataFromFile(string fileFullName, DataTable dtColumn)
        {
            // Builds a batch that first deletes every row of the target table, then runs one
            // replace into statement per data line. The first line of the file is the header that
            // names the columns.
            DataAccessCommands dataAccessCommands = new DataAccessCommands();
            string sLine = string.Empty;
            string sSqlTemp = string.Empty;
            List<string> lstSql = new List<string>();

            using (StreamReader sr = new StreamReader(fileFullName, Encoding.GetEncoding("GBK")))
            {
                sLine = sr.ReadToEnd();

                string[] AllLines = sLine.Split(SYMBOL_ENTER_CHAR);
                if (AllLines.Length > 1)
                {
                    // The delete is queued only when the file has more than one line, so a
                    // single-line file returns an empty command list.
                    dataAccessCommands.Add(string.Format("Delete from {0}", dtColumn.TableName), null);

                    StringBuilder sbSql = new StringBuilder();
                    sbSql.Append("replace into " + dtColumn.TableName + "(");

                    // Header names not in dtColumn are dropped; e.g. header A, X, B against a
                    // table with columns A and B gives replace into T(A,B) values.
                    string[] firstRow = AllLines[0].Split(SYMBOL_TAB_CHAR);
                    foreach (string col in firstRow)
                    {
                        if(!dtColumn.Columns.Contains(col))
                            continue;
                        sbSql.Append(col + ",");
                    }
                    // Removes the trailing comma left by the loop.
                    sbSql.Remove(sbSql.Length - 1, 1);
                    sbSql.Append(") values");

                    bool isFirst = true;
                    foreach (string item in AllLines)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                            continue;
                        }
                        // Blank lines are skipped, including the lone line feed after the final
                        // CR.
                        if (item.Replace("\n", "") == "")
                            continue;
                        StringBuilder sbTemp = new StringBuilder();
                        sbTemp.Append("(");
                        string[] lineRow = item.Split(SYMBOL_TAB_CHAR);
                        // Walks the header positions so each value lines up with its header
                        // column, skipping the same columns the header loop skipped.
                        for (int i = 0; i <= firstRow.Length - 1; i++)
                        {
                            if(!dtColumn.Columns.Contains(firstRow[i]))
                                continue;

                            // Empty fields become the string '0'. Other fields have line feeds
                            // removed and single quotes doubled, so it's becomes 'it''s'.
                            if (lineRow[i] == "")
                            {
                                sbTemp.Append("'0'" + ",");
                            }
                            else
                                sbTemp.Append("'" + lineRow[i].Replace("\n", "").Replace("'", "''") + "'" + ",");
                        }

                        sbTemp.Remove(sbTemp.Length - 1, 1);
                        sbTemp.Append(")");
                        sSqlTemp = sbSql.ToString() + sbTemp.ToString();
                        dataAccessCommands.Add(sSqlTemp, null);
                    }
                }
            }
            return dataAccessCommands;
        }

    }
}
