/*
 * Collects the ids of model-space block references in the active drawing whose name is in
 * _blocknames. It opens everything for read only.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWLibrary
{
    public partial class SelectorByBlocks
    {
        public override ObjectIdCollection GetIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            // A null name list gives an empty collection without opening a transaction.
            if (_blocknames == null)
                return ids;

            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)t.GetObject(db.BlockTableId, OpenMode.ForRead);
                BlockTableRecord modelSpace = (BlockTableRecord)t.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                foreach (ObjectId id in modelSpace)
                {
                    // Entities that are not block references come back null and are skipped.
                    BlockReference block = t.GetObject(id, OpenMode.ForRead) as BlockReference;
                    if (block != null && _blocknames.Contains(block.Name))
                        ids.Add(id);
                }
                t.Commit();
            }
            return ids;
        }
    }
}
