/*
 * Looks up an entry by name in the active drawing's named objects dictionary and keeps its
 * ObjectId. The transaction only reads and is never committed.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ZWLibrary
{
    public class UI_Dictionary
    {
        ObjectId _id;

        public UI_Dictionary(string name)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction t = doc.TransactionManager.StartTransaction())
            {
                try
                {
                    DBDictionary nod = t.GetObject(doc.Database.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;
                    // When the name is absent or the lookup throws, ID stays ObjectId.Null.
                    if (!nod.Contains(name)) return;
                    _id = nod.GetAt(name);
                }
                catch (Exception e)
                {
                    ZWPrinter.Print(e);
                }
                finally
                {
                    t.Dispose();
                }
            }
        }

		public ObjectId ID { get { return _id; } }
	}
}
