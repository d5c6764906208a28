/*
 * Parses INI-style lines into an INI object. ReadFromFile reads the file through UI_File's
 * default-encoding reader and passes the lines to Load, which can also be called directly. Load
 * strips comments and sends each line to section or key=value handling. The open section lives in
 * _InBuild and moves into _cfg at the next header or at the end of the lines. Get returns _cfg,
 * which stays null if no header was seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWLibrary
{
    public class INI_Factory
    {
        private static string SEPARATOR = "=";
        private static string SECTIONBEGIN = "[";
        private static string SECTIONEND = "]";
        private static string COMMENTSYMBOL = ";";

        private INI _cfg;
        private INI_Section _InBuild;
        private List<string> _content;

        /// <summary>
        /// A missing or unreadable file prints a message and leaves the result unchanged.
        /// </summary>
        internal void ReadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                ZWPrinter.Print($"{path}! ");
                ZWPrinter.Print(new FileNotFoundException());
                return;
            }

            UI_File ui_file = new UI_File(path);
            if (!ui_file.ANSIReadByLines(out _content))
                return;
            Load();
        }

        private void Load()
        {
            Load(_content);
        }

        private void AddParam(string line)
        {
            if (_InBuild == null)
                return;
            // Only the text between the first and second '=' becomes the value, so "k=a=b" stores
            // key k with value a. Nothing is trimmed, and lines that come before any header are
            // dropped by the check above.
            string[] spl = line.Split(SEPARATOR.ToCharArray());
            if (spl.Length < 2) return;
            _InBuild.Add(spl[0], spl[1]);
        }
        private bool IsParamLine(string line)
        {
            if (line.IndexOf(SEPARATOR) <= 0) return false;
            return true;
        }

        private void SectionBegin(string line)
        {
            FinalizeSection();
            string sname = line.Substring(
                line.IndexOf(SECTIONBEGIN) + 1,
                line.IndexOf(SECTIONEND) - line.IndexOf(SECTIONBEGIN) - 1);
            _InBuild = new INI_Section(sname);
        }

        private void FinalizeSection()
        {
            if (_InBuild == null)
                return;

            if (_cfg == null)
                _cfg = new INI();
            _cfg.Add(_InBuild);
            _InBuild = null;
        }

        private bool IsSectionBegin(string line)
        {
            int sectionBeginIndex = line.IndexOf(SECTIONBEGIN);
            int sectionEndIndex = line.IndexOf(SECTIONEND);

            if (sectionBeginIndex < 0) return false;
            if (sectionEndIndex < 0) return false;
            if (sectionEndIndex < sectionBeginIndex) return false;

            return true;
        }

        private string CommentLine(string line)
        {
            // Everything from the first ';' onward is cut, even inside a value: "k=v;x" becomes
            // "k=v", and ";x" becomes empty and is skipped.
            if (line.IndexOf(COMMENTSYMBOL) > -1)
                line = line.Substring(0, line.IndexOf(COMMENTSYMBOL));
            return line;
        }

        internal INI Get()
        {
            return _cfg;
        }

        internal void Load(List<string> content)
        {
            foreach (string line in content)
            {
                string str = CommentLine(line);
                if (!string.IsNullOrEmpty(str))
                {
                    // The header test runs before the parameter test, so "a=[b]" opens section b
                    // instead of being read as a parameter.
                    if (IsSectionBegin(str))
                    {
                        SectionBegin(str);
                        continue;
                    }

                    if (IsParamLine(str))
                    {
                        AddParam(str);
                        continue;
                    }

                }
            }
            FinalizeSection();
        }
    }
}
