/*
 * Holds an ordered list of INI sections looked up by name, and supports setting single parameters
 * and merging whole sections from another INI. Sections match through the name-based equality of
 * INI_Section, so Update replaces a section of the same name or appends a new one.
 */
using System.Collections.Generic;

namespace ZWLibrary
{
    public class INI
    {
        private List<INI_Section> _sections = new List<INI_Section>();

        internal void Add(INI_Section section)
        {
            if (_sections == null)
                _sections = new List<INI_Section>();
            _sections.Add(section);
        }

        public int Length { get { return _sections.Count; } }

        internal INI_Section Get(string key)
        {
            // Returns the first section with exactly this name, or null when there is none.
            int index = _sections.FindIndex(
                s => s.Name.Equals(key));
            if (index < 0) return null;
            return _sections[index];
        }

        internal void Set(string sectionName, string paramName, string val)
        {
            INI_Section section = Get(sectionName);
            if (section == null)
            {
                section = new INI_Section(sectionName);
                section.Add(paramName, val);
                _sections.Add(section);
            }
            else
            {
                // Update finds this same instance by name and writes it back in place, so section
                // order is unchanged.
                section.Set(paramName, val);
                Update(section);
            }
        }

        internal void Update(INI_Section section)
        {
            int index = _sections.FindIndex(
                s => s.Equals(section));
            if (index < 0) _sections.Add(section);
            else _sections[index] = section;
        }

        /// <summary>
        /// A missing section gives "", the same result as a missing parameter in INI_Section.Get.
        /// </summary>
        internal string Get(string section, string param)
        {
            foreach (INI_Section s in _sections)
            {
                if (s.Name.Equals(section)) return s.Get(param);
            }
            return "";
        }

        /// <summary>
        /// Sections of the other INI replace whole same-named sections here, dropping parameters
        /// only present locally; new names are appended.
        /// </summary>
        internal void Update(INI ini)
        {
            foreach (INI_Section section in ini._sections)
            {
                Update(section);
            }
        }
    }
}
