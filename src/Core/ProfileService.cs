/*
 * Exposes one shared profile, an Xml store over PrineVik.xml in the application folder, through
 * static pass-through methods. The static constructor builds the store once, before first use of
 * the class, so every call below works on that same instance. Transactions are begun, committed
 * and rolled back on this shared instance, so a BeginTransaction call should be paired with a
 * CommitTransaction or RollbackTransaction call.
 */
using System;
using System.IO;
using Wisdor.Profile;


namespace PrineVik.Core
{
    public class ProfileService
    {
        public const string FILE_NAME = "PrineVik.xml";

        /// <summary>
        /// Resolved once from the application file path and never changed afterwards.
        /// </summary>
        private static readonly string PROFILE_FILE;

        private static Profile profile;

        /// <summary>
        /// Reference to the described profile
        /// </summary>
        public static Profile Profile
        {
            get
            {
                return profile;
            }
        }

        /// <summary>
        /// Runs before the first static member is accessed. No check for the file is made here;
        /// HasProfile performs that check separately.
        /// </summary>
        static ProfileService()
        {
            PROFILE_FILE = IOUtility.GetApplicationFilePath(FILE_NAME);
            profile = new Xml(PROFILE_FILE);
        }

        /// <summary>
        /// Calls GetDataSet and discards its result.
        /// </summary>
        public static void DataSet()
        {
            Profile.GetDataSet();
        }

        public static void ClearCache()
        {
            Profile.ClearCache();
        }

        public static bool HasProfile()
        {
            // Builds the path again instead of reading PROFILE_FILE, but both come from the same
            // call with the same file name.
            return File.Exists(IOUtility.GetApplicationFilePath(FILE_NAME));
        }

        public static void BeginTransaction()
        {
            Profile.BeginTransaction();
        }

        public static void CommitTransaction()
        {
            Profile.CommitTransaction();
        }

        public static void RollbackTransaction()
        {
            Profile.RollbackTransaction();
        }
        /// <summary>
        /// Unlike the other members, this is an instance method, so it needs a ProfileService
        /// object. It still acts on the shared static profile.
        /// </summary>
        public void RemoveEntry(string section, string entry)
        {
            Profile.RemoveEntry(section, entry);
        }

        public static void RemoveSection(string section)
        {
            Profile.RemoveSection(section);
        }

        public static object GetValue(string section, string entry)
        {
            return Profile.GetValue(section, entry);
        }

        public static bool GetValue(string section, string entry, bool defaultValue)
        {
            return Profile.GetValue(section, entry, defaultValue);
        }
        public static DateTime GetValue(string section, string entry, DateTime defaultValue)
        {
            return Profile.GetValue(section, entry, defaultValue);
        }

        public static decimal GetValue(string section, string entry, decimal defaultValue)
        {
            return Profile.GetValue(section, entry, defaultValue);
        }

        public static double GetValue(string section, string entry, double defaultValue)
        {
            return Profile.GetValue(section, entry, defaultValue);
        }

        public static int GetValue(string section, string entry, int defaultValue)
        {
            return Profile.GetValue(section, entry, defaultValue);
        }
        public static short GetValue(string section, string entry, Int16 defaultValue)
        {
            return Profile.GetValue(section, entry, defaultValue);
        }

        public static string GetValue(string section, string entry, string defaultValue)
        {
            return Profile.GetValue(section, entry, defaultValue);
        }

        public static void SetValue(string section, string entry, object value)
        {
            Profile.SetValue(section, entry, value);
        }

        public static void SetValueForcibly(string section, string entry, object value)
        {
            Profile.SetValueForcibly(section, entry, value);
        }

        public static bool HasEntry(string section, string entry)
        {
            return Profile.HasEntry(section, entry);
        }

        public static bool HasSection(string section)
        {
            return Profile.HasSection(section);
        }
    }
}
