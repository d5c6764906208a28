/*
 * Reads a text file at a fixed path into a list of lines, using one of two encodings. Both readers
 * always set the out list. They return false when the file is missing or reading throws, printing
 * the exception and keeping whatever lines were already read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZWLibrary
{
    public class UI_File
    {
        private string _path;
        public UI_File(string path)
        {
            _path = path;
        }
        internal bool UnicodeReadByLines(out List<string> content)
        {
            content = new List<string>();
            try
            {
                if (!File.Exists(_path))
                    return false;

                // File.OpenText reads as UTF-8 and detects a byte order mark.
                using (StreamReader sr = File.OpenText(_path))
                {
                    string s = "";
                    while ((s = sr.ReadLine()) != null)
                    {
                        content.Add(s);
                    }
                }
            }
            catch (Exception e)
            {
                ZWPrinter.Print(e);
                return false;
            }
            return true;
        }
        internal bool ANSIReadByLines(out List<string> content)
        {
            content = new List<string>();
            try
            {
                if (!File.Exists(_path))
                    return false;

                // Decodes with the platform's default encoding, unlike the UTF-8 reader above.
                string[] lines = File.ReadAllLines(_path, Encoding.Default);
                foreach (string line in lines)
                {
                    content.Add(line);
                }
            }
            catch (Exception e)
            {
                ZWPrinter.Print(e);
                return false;
            }

            return true;
        }
    }
}
