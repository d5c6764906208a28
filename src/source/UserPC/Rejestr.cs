/*
 * Reads and writes string values under keys of the local machine registry hive; Append combines
 * Read and Save to add text to the end of an existing value.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace UserPC
{
    class Rejestr
    {
        private Rejestr()
        {

        }

        public static string Read(string path, string val)
        {
            // The key is opened read-only; a missing key throws, while a missing value comes back
            // as null from the cast.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
            if (rk == null)
                throw new KeyNotFoundException(path);

            return (string)rk.GetValue(val);
        }

        public static void Save(string path, string key, string val)
        {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(path, true);
            if (rk == null)
                throw new KeyNotFoundException(path);

            rk.SetValue(key, val);
            rk.Close();
        }

        public static void Append(string path, string key, string val)
        {
            // A missing value reads as null, which concatenates as empty, so Append on it simply
            // writes val.
            string cur = Read(path, key);
            Save(path, key, cur + val);
        }
    }
}
