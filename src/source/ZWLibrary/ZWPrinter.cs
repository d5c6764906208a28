/*
 * Writes text to the command line of the active document; every overload turns its value into a
 * string and goes through Print(string).
 */
using System;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ZWLibrary
{
    public class ZWPrinter
    {
        public static void Print(ZwSoft.ZwCAD.Runtime.ErrorStatus val)
        {
            Print(val.ToString());
        }
        public static void Print(Exception val)
        {
            Print(val.ToString());
        }
        internal static void NewLine()
        {
            Print("\n");
        }
        internal static void Print(int val)
        {
            Print(val.ToString());
        }
        public static void Print(string val)
        {
            try
            {
                // If writing fails, for example with no active document, the exception is written
                // to the console instead.
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(val);
            }
            catch (Exception e)
            {
                Console.Write(e);

            }

        }
    }
}
