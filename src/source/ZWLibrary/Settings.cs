/*
 * Exposes an INI configuration as named settings, reading and writing parameters by section and
 * merging sections taken from other settings.
 */
using ZwSoft.ZwCAD.Geometry;
using System.IO;

namespace ZWLibrary
{
    public class Settings
    {
        private INI _cfg;

        public Settings(INI cfg)
        {
            _cfg = cfg;
        }

        public Settings()
        {
            _cfg = new INI();
        }
        public string Get(string section, string param)
        {
            return _cfg.Get(section, param);
        }

        public string ArealDescription
        {
            get
            {
                // Each description property takes its section's Template parameter and strips
                // folder and extension, e.g. "blocks/Area.dwg" gives "Area"; a missing section or
                // parameter gives "".
                return Description(Get("ArealDescription", "Template"));
            }
        }

        public string LinearDescription
        {
            get
            {
                return Description(Get("LinearDescription", "Template"));
            }
        }

        public string CountDescription
        {
            get
            {
                return Description(Get("CountDescription", "Template"));
            }
        }

        private string Description(string template)
        {
            return Path.GetFileNameWithoutExtension(template);
        }

        public void Set(string sectionName, string paramName, string val)
        {
            _cfg.Set(sectionName, paramName, val);
        }
        public int SectionsCount()
        {
            return _cfg.Length;
        }

        internal void Update(INI_Section section)
        {
            _cfg.Update(section);
        }

        internal void Update(Settings sets)
        {
            // A null argument is ignored; otherwise same-named sections of the other settings
            // replace these.
            if (sets == null) return;
            _cfg.Update(sets._cfg);
        }
    }
}
