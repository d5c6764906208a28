/*
 * Base for classes that supply a set of object ids. SetPickFirst makes those ids the active
 * document's implied selection, or clears it when the set is empty.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWLibrary
{
    public abstract class Selector
    {
		public abstract ObjectIdCollection GetIds();

        public virtual void SetPickFirst()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            ObjectIdCollection ids = GetIds();
            if (ids.Count == 0)
            {
                SSGet.ClearSelection();
                return;
            }
            // The editor takes an array, so the ids are copied out first.
            ObjectId[] idArr = new ObjectId[ids.Count];

            ids.CopyTo(idArr, 0);
            doc.Editor.SetImpliedSelection(idArr);

            return;
        }
    }
}
