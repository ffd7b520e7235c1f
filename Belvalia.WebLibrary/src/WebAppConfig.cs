/*
 * Gives static access to three appSettings values, EmailHost, EmailFrom and ValidationKey. Their
 * setters change the values only in the running process's settings collection. EncryptWebConfig
 * and DecryptWebConfig protect or unprotect the connectionStrings and appSettings sections of the
 * application's web.config with the RSA provider and write the file back. Both need a current HTTP
 * request, because the config path comes from the request's application path.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.Configuration;

namespace Belvalia.WebLibrary
{
    // Inheritance and serialization.    
    [Serializable]
    public sealed class WebAppConfig
    {
        #region Constructor

        private WebAppConfig() { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Each getter needs its key in appSettings; a missing key makes ToString throw
        /// NullReferenceException.
        /// </summary>
        public static String EmailHost
        {
            get
            {
                return ConfigurationManager.AppSettings["EmailHost"].ToString();
            }

            set
            {
                SetAppSetting("EmailHost", value);
            }
        }

        public static String EmailFrom
        {
            get
            {
                return ConfigurationManager.AppSettings["EmailFrom"].ToString();
            }

            set
            {
                SetAppSetting("EmailFrom", value);
            }
        }

        public static String ValidationKey
        {
            get
            {
                return ConfigurationManager.AppSettings["ValidationKey"].ToString();
            }

            set
            {
                SetAppSetting("ValidationKey", value);
            }
        }

        /// <summary>
        /// Changes the in-memory AppSettings collection only; nothing is written to web.config, so
        /// the value is gone when the application restarts.
        /// </summary>
        private static void SetAppSetting(String key, String value)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            // AppSettings is normally read-only, so its non-public IsReadOnly flag from
            // NameObjectCollectionBase is cleared by reflection before the write.
            PropertyInfo readOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic);
            readOnly.SetValue(settings, false, null);
            try
            {
                settings[key] = value;
            }
            finally
            {
                readOnly.SetValue(settings, true, null);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Already protected sections are skipped, so repeated calls change nothing. Code reading
        /// through ConfigurationManager still gets plain values, because protected sections are
        /// decrypted when they are loaded.
        /// </summary>
        public static void EncryptWebConfig()
        {
            // Variables.
            Configuration webConfig = null;	
            ConfigurationSection configSection = null; 

            webConfig = WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
            configSection = webConfig.Sections["connectionStrings"];

            if (configSection != null)
            {
                if (!configSection.SectionInformation.IsProtected)
                {
                    configSection.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
                    // Each protected section is saved right away; saving web.config changes the
                    // file, which restarts the ASP.NET application.
                    webConfig.Save();
                }
            }

            configSection = webConfig.Sections["appSettings"];

            if (configSection != null)
            {
                if (!configSection.SectionInformation.IsProtected)
                {
                    configSection.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
                    webConfig.Save();
                }
            }
        }

        /// <summary>
        /// Mirrors EncryptWebConfig: it writes the protected sections back to web.config as plain
        /// text and leaves sections that are not protected unchanged.
        /// </summary>
        public static void DecryptWebConfig()
        {
            // Variables.
            Configuration webConfig = null;	
            ConfigurationSection configSection = null;

            webConfig = WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
            configSection = webConfig.Sections["connectionStrings"];

            if (configSection != null)
            {
                if (configSection.SectionInformation.IsProtected)
                {
                    configSection.SectionInformation.UnprotectSection();
                    webConfig.Save();			
                }
            }

            configSection = webConfig.Sections["appSettings"];

            if (configSection != null)
            {
                if (configSection.SectionInformation.IsProtected)
                {
                    configSection.SectionInformation.UnprotectSection();
                    webConfig.Save();
                }
            }
        }

        #endregion
    }
}
