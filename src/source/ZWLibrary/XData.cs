/*
 * Attaches and reads extended data on drawing objects of the active document. Save first makes
 * sure the application name is registered in the RegApp table, then replaces the object's extended
 * data in the same outer transaction.
 */
using System;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ZWLibrary
{
    public class XData
    {
        internal static void Save(ObjectId id, ResultBuffer rb, string AppName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                // The name is registered before XData naming it is assigned; this runs its own
                // transaction nested inside tr.
                AddRegAppTableRecord(AppName);
                DBObject dbo = tr.GetObject(id, OpenMode.ForWrite);
                dbo.XData = rb;
                // Save takes ownership of rb and disposes it, so callers must not use the buffer
                // afterwards.
                rb.Dispose();
                tr.Commit();
            }

        }

        private static void AddRegAppTableRecord(string regAppName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            try
            {
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite, false);
                    // The name is added only when absent; any exception here is caught and
                    // ignored, and Save carries on.
                    if (!rat.Has(regAppName))
                    {
                        rat.UpgradeOpen();
                        RegAppTableRecord ratr = new RegAppTableRecord();
                        ratr.Name = regAppName;
                        rat.Add(ratr);
                        tr.AddNewlyCreatedDBObject(ratr, true);
                    }
                    tr.Commit();
                }
            }
            catch (Exception)
            {
            }
        }
        public static ResultBuffer Get(ObjectId id, string Label)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                ResultBuffer result = tr.GetObject(id, OpenMode.ForRead).GetXDataForApplication(Label);
                tr.Commit();
                // Null when the object carries no extended data for this application name.
                if (result != null) return result;
            }
            return null;
        }
    }
}
