// Stand-in for the outside Wisdor.Profile library: settings kept as sections and entries in an
// XML file, <profile><section name=".."><entry name="..">value</entry></section></profile>.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Wisdor.Profile
{
    public abstract class Profile
    {
        public abstract object GetValue(string section, string entry);
        public abstract void SetValueForcibly(string section, string entry, object value);
        public abstract void RemoveEntry(string section, string entry);
        public abstract void RemoveSection(string section);
        public abstract bool HasSection(string section);
        public abstract DataSet GetDataSet();
        public abstract void ClearCache();
        public abstract void BeginTransaction();
        public abstract void CommitTransaction();
        public abstract void RollbackTransaction();

        public bool HasEntry(string section, string entry)
        {
            return GetValue(section, entry) != null;
        }

        /// <summary>
        /// Writes only when the stored text differs from the value's.
        /// </summary>
        public void SetValue(string section, string entry, object value)
        {
            object current = GetValue(section, entry);
            if (current == null || value == null || (string)current != ToText(value))
                SetValueForcibly(section, entry, value);
        }

        protected static string ToText(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A missing entry, or a text that does not convert to the default's type, gives the default.
        /// </summary>
        private T Get<T>(string section, string entry, T defaultValue)
        {
            object value = GetValue(section, entry);
            if (value == null) return defaultValue;
            try { return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); }
            catch (FormatException) { return defaultValue; }
            catch (OverflowException) { return defaultValue; }
        }

        public bool GetValue(string section, string entry, bool defaultValue) { return Get(section, entry, defaultValue); }
        public DateTime GetValue(string section, string entry, DateTime defaultValue) { return Get(section, entry, defaultValue); }
        public decimal GetValue(string section, string entry, decimal defaultValue) { return Get(section, entry, defaultValue); }
        public double GetValue(string section, string entry, double defaultValue) { return Get(section, entry, defaultValue); }
        public int GetValue(string section, string entry, int defaultValue) { return Get(section, entry, defaultValue); }
        public short GetValue(string section, string entry, short defaultValue) { return Get(section, entry, defaultValue); }
        public string GetValue(string section, string entry, string defaultValue) { return Get(section, entry, defaultValue); }
    }

    /// <summary>
    /// Profile in an XML file. The document is cached; changes are written at once, or at commit
    /// while a transaction is open.
    /// </summary>
    public class Xml : Profile
    {
        private readonly string fileName;
        private XmlDocument document;
        private bool inTransaction;

        public Xml(string fileName)
        {
            this.fileName = fileName;
        }

        private XmlDocument Document
        {
            get
            {
                if (document == null)
                {
                    document = new XmlDocument();
                    if (File.Exists(fileName))
                        document.Load(fileName);
                    else
                        document.AppendChild(document.CreateElement("profile"));
                }
                return document;
            }
        }

        private XmlElement FindSection(string section)
        {
            return (XmlElement)Document.DocumentElement.SelectSingleNode(string.Format("section[@name='{0}']", section));
        }

        private XmlElement FindEntry(string section, string entry)
        {
            XmlElement node = FindSection(section);
            return node == null ? null : (XmlElement)node.SelectSingleNode(string.Format("entry[@name='{0}']", entry));
        }

        private void Save()
        {
            if (!inTransaction)
                Document.Save(fileName);
        }

        public override object GetValue(string section, string entry)
        {
            XmlElement node = FindEntry(section, entry);
            return node == null ? null : node.InnerText;
        }

        public override void SetValueForcibly(string section, string entry, object value)
        {
            if (value == null)
            {
                RemoveEntry(section, entry);
                return;
            }
            XmlElement sectionNode = FindSection(section);
            if (sectionNode == null)
            {
                sectionNode = Document.CreateElement("section");
                sectionNode.SetAttribute("name", section);
                Document.DocumentElement.AppendChild(sectionNode);
            }
            XmlElement entryNode = FindEntry(section, entry);
            if (entryNode == null)
            {
                entryNode = Document.CreateElement("entry");
                entryNode.SetAttribute("name", entry);
                sectionNode.AppendChild(entryNode);
            }
            entryNode.InnerText = ToText(value);
            Save();
        }

        public override void RemoveEntry(string section, string entry)
        {
            XmlElement node = FindEntry(section, entry);
            if (node == null) return;
            node.ParentNode.RemoveChild(node);
            Save();
        }

        public override void RemoveSection(string section)
        {
            XmlElement node = FindSection(section);
            if (node == null) return;
            node.ParentNode.RemoveChild(node);
            Save();
        }

        public override bool HasSection(string section)
        {
            return FindSection(section) != null;
        }

        /// <summary>
        /// One table per section, with one row per entry (Name, Value).
        /// </summary>
        public override DataSet GetDataSet()
        {
            DataSet dataSet = new DataSet("profile");
            foreach (XmlElement section in Document.DocumentElement.SelectNodes("section"))
            {
                DataTable table = dataSet.Tables.Add(section.GetAttribute("name"));
                table.Columns.Add("Name");
                table.Columns.Add("Value");
                foreach (XmlElement entry in section.SelectNodes("entry"))
                    table.Rows.Add(entry.GetAttribute("name"), entry.InnerText);
            }
            return dataSet;
        }

        public override void ClearCache()
        {
            document = null;
        }

        public override void BeginTransaction()
        {
            inTransaction = true;
        }

        public override void CommitTransaction()
        {
            inTransaction = false;
            Save();
        }

        public override void RollbackTransaction()
        {
            inTransaction = false;
            ClearCache();
        }
    }
}
