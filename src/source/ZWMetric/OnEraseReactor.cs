/*
 * Keeps automatic numbering of description blocks consistent when one is erased.
 * InitDrawingNewOrOpen hooks each newly created document, InitThisDrawing and Terminate attach and
 * detach the erase handler on the active database, and the handler passes the erased number to all
 * descriptions before running a Lisp routine.
 */
using System;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using ZWLibrary;

namespace ZWMetric
{
    class OnEraseReactor
    {
        internal static void Terminate()
        {
            // Only the currently active database is detached; handlers added to other documents
            // stay attached.
            Application.DocumentManager.MdiActiveDocument.Database.ObjectErased -= new ObjectErasedEventHandler(OnObjectErased);
        }
        internal static void InitThisDrawing()
        {
            Application.DocumentManager.MdiActiveDocument.Database.ObjectErased += new ObjectErasedEventHandler(OnObjectErased);
        }
        internal static void InitDrawingNewOrOpen()
        {
            Application.DocumentManager.DocumentCreated += new DocumentCollectionEventHandler(OnOpenDocument);
        }
        private static void OnObjectErased(object sender, ObjectErasedEventArgs e)
        {
            try
            {
                DBObject obj = e.DBObject;
                // Erased is false when an object is restored, for example by undo, so only real
                // erasures count.
                if (e.Erased && obj is BlockReference)
                {
                    BlockReference block = (BlockReference)obj;
                    string name = block.Name;
                    // Settings are reloaded on every matching event, so template changes apply
                    // without re-registering.
                    Settings sets = new CurentSettings().Get();
                    if (name.Equals(sets.ArealDescription) ||
                        name.Equals(sets.LinearDescription) ||
                        name.Equals(sets.CountDescription)
                        )
                    {
                        Description d = new Description(obj.ObjectId);
                        int lastNr = d.AutoNr;
                        // Number 0 means the block has no automatic number, so nothing is
                        // renumbered.
                        if (lastNr == 0) return;
                        foreach (ObjectId descriptionId in new ZWMetric_AllDescriptions().Get())
                        {
                            Description descr = new Description(descriptionId);
                            // Every description found receives the erased number through
                            // DecrementAutoNrAfter.
                            descr.DecrementAutoNrAfter(lastNr);
                        }
                        Lisp.Run("(AutoNrDecrese)");
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are printed to the command line rather than propagating out of the
                // event handler.
                ZWPrinter.Print(ex);
            }
        }

        private static void OnOpenDocument(object sender, DocumentCollectionEventArgs e)
        {
            InitThisDrawing();
        }
    }
}
