/*
 * Registers the MTest command, which evaluates a LISP call through Lisp.Run and writes each
 * returned value on its own line to the active document's command line.
 */
using ZWLibrary;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;

namespace ZWMetric
{
    public class Test_cmd
    {
        [CommandMethod("MTest")]
        public static void DoItMethod()
        {
            Document doc = ZwSoft.ZwCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            ResultBuffer rez = Lisp.Run("(AutoNrDecrese)");
            Editor ed = doc.Editor;

            // A null buffer gets a message instead of being iterated.
            if (rez != null)
            {
                foreach (TypedValue tv in rez.AsArray())
                    ed.WriteMessage("\n"+tv.ToString());

                // The buffer is disposed only after all its values are written.
                rez.Dispose();
            }
            else
                ed.WriteMessage("\n Result buffer is null.");

        }
    }
}
