/*
 * Looks up localized strings through two binary resource providers, one for the selected culture
 * and one always in English. Initialize must run before GetString, Culture or Contains, because
 * the providers start as null. GetString falls back to the English provider only when a name is
 * missing and the culture is hu-HU.
 */
using System;
using System.IO;
using System.Globalization;

namespace PrineVik.Core
{
    public class ResourceService
    {
        private static ResourceBase resourceProviderEn = null;
        
        private const string FILE_EXTENSION = ".resources";

        private static ResourceBase resourceProvider;

        public static CultureInfo Culture
        {
            get
            {
                return resourceProvider.Culture;
            }
            set
            {
                // Setting the culture changes only the main provider, and the English fallback
                // keeps its own culture.
                if (resourceProvider.Culture != value)
                    resourceProvider.Culture = value;  
            }
        }

        /// <summary>
        /// Init the resoure service.
        /// </summary>
        public static void Initialize(string baseName, string resourceDir, string cultureName)
        {
            // Any failure to build the culture, including a null or unknown name, is swallowed.
            // That leaves culture null, so the other overload falls back to English.
            CultureInfo culture=null;
            try
            {
                culture = new CultureInfo(cultureName);
            }
            catch
            { }

            Initialize(baseName, resourceDir, culture);
        }

        public static void Initialize(string baseName, string resourceDir, CultureInfo culture)
        {
            if (baseName == null)
                throw new ArgumentNullException("baseName");
            if (resourceDir == null)
                throw new ArgumentNullException("resourceDir");
            if(culture ==null)
            {
                culture = new CultureInfo("en");
            }
            // Calling Initialize again replaces both providers.
            resourceProvider = new BinaryResource(baseName, resourceDir,culture);

            resourceProviderEn = new BinaryResource(baseName, resourceDir, new CultureInfo("en"));

            LogService.Info("Resource service init success. current culture is: " + culture.Name);
        }

        public static string GetString(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (resourceProvider == null)
                throw new Exception("resource provider not initailize.");

            // Contains checks the main provider. For any other culture, a missing name goes
            // straight to resourceProvider.GetString.
            if (!Contains(name) && resourceProvider.Culture.Name =="hu-HU")
                return GetDefaultString(name);
            else
                return resourceProvider.GetString(name);
        }
        /// <summary>
        ///  access default language
        /// </summary>
        public static string GetDefaultString(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (resourceProviderEn == null)
                throw new Exception("resource provider not initailize.");

            return resourceProviderEn.GetString(name);
        }

        public static bool HasResource(CultureInfo culture, string applicationSymbol)
        {
            // Example: symbol PrineVik and culture hu-HU look for PrineVik.hu-HU.resources in the
            // Resources folder under the startup path.
            string path = IOUtility.Combine(IOUtility.ApplicationStartupPath,"Resources", string.Format("{0}.{1}{2}", applicationSymbol, culture.Name, FILE_EXTENSION));
            return File.Exists(path);
        }

        public static bool Contains(string name)
        {
            // Throws NullReferenceException if called before Initialize.
            return resourceProvider.Contains(name);
        }
    }
}
