/*
 * Exposes, as a static path, the folder that contains the executing assembly, taken from the
 * assembly's file location.
 */
using System.IO;
using System.Reflection;
using ZWLibrary;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Runtime;

namespace ZWMetric
{
    public class ZWMetricApp
    {
        public static string Path
        {
            get { return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }
    }
}
