/*
 * Parses an INI file once, at construction, and Get wraps the parsed result in a new Settings on
 * each call.
 */
using ZWLibrary;

namespace ZWMetric
{
    class SettingsINIReader
    {
        string _path;
        /// <summary>
        /// Static, so a reader built later replaces the configuration that every instance returns.
        /// </summary>
        static INI _cfg;
        public SettingsINIReader(string path)
        {
            _path = path;
            INI_Factory iniFac = new INI_Factory();
            iniFac.ReadFromFile(_path);
            _cfg = iniFac.Get();
        }
        static string CONFIG_SEPARATOR = "=";
        internal Settings Get()
        {
            return new Settings(_cfg);
        }
    }
}
