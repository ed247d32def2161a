using System.Configuration;
using System.Globalization;

namespace Autodesk.RaaS.RevitAddin
{
    /// <summary>
    /// The add-in's settings, read from the settings file beside the assembly (RaaS.RevitAddin.dll.config).
    /// </summary>
    internal static class Config
    {
        /// <summary>
        /// Address of the online rendering service; its pages are found below it.
        /// </summary>
        internal static string WebSiteUrl = ConfigurationManager.OpenExeConfiguration(typeof(Config).Assembly.Location)
            .AppSettings.Settings["WebSiteUrl"].Value;

        /// <summary>
        /// The current UI language as a two-letter code, for the service's pages.
        /// </summary>
        internal static string GetLanguage()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
