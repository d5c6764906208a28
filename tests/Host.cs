using System;
using System.IO;
using Xunit;
using ZWLibrary;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

// The stand-in's document manager is shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZWMetric.Tests
{
    // ZWCAD's side: it loads the plug-in once a session; each test works in a drawing of its own.
    internal static class Host
    {
        /// <summary>
        /// The static constructor runs on the first use of Host, so every drawing NewDrawing makes
        /// is created after the plug-in has loaded.
        /// </summary>
        internal static readonly ZWMetric_Module Module = new ZWMetric_Module();

        static Host()
        {
            Module.Initialize();
        }

        internal static Database NewDrawing()
        {
            // The new drawing becomes MdiActiveDocument, and AddDictionary and the tests' helpers
            // then work in it.
            return Application.DocumentManager.Add("").Database;
        }

        internal static ObjectId AddDictionary(string name)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                DBDictionary nod = (DBDictionary)t.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
                return nod.SetAt(name, new DBDictionary());
            }
        }

        // What the command line shows while the action runs.
        internal static string CommandLine(Action action)
        {
            TextWriter stdout = Console.Out;
            StringWriter line = new StringWriter();
            Console.SetOut(line);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so an action that throws does not leave later tests writing
                // into this writer.
                Console.SetOut(stdout);
            }
            return line.ToString();
        }
    }
}
