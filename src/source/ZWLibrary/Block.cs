/*
 * Wraps the ObjectId of a drawing entity and reads or writes the attributes of the block reference
 * it points to. ToString opens its own transaction on the active document's database, while
 * GetAttribute and SetAttribute work inside a transaction that the caller starts and commits.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Runtime;

namespace ZWLibrary
{
    public class Block
    {
        protected ObjectId _id;

        public Block(ObjectId id)
        {
            _id = id;
        }

        public override string ToString()
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            string msg = "";
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                Entity ent;
                // Anything that is not an entity, or an entity other than a block reference,
                // leaves the text empty.
                if ((ent = t.GetObject(_id, OpenMode.ForRead) as Entity) != null)
                {
                    if (ent is BlockReference)
                    {
                        using (BlockReference b = (BlockReference)ent)
                        {
                            msg = $"Block: Name: {b.Name}";
                            msg += "\n";
                            msg += $"Position: {b.Position.ToString()}";
                            msg += "\n";
                        }
                    }
                }
            }
            return msg;
        }

        public string GetAttribute(string tag, Transaction tr)
        {
            // An empty or null tag returns "" without opening the object, and a tag with no
            // matching attribute also returns "".
            if (string.IsNullOrEmpty(tag)) return "";

            // The direct cast throws when the id is not a block reference, instead of returning
            // "".
            using (var blkRef = (BlockReference)tr.GetObject(_id, OpenMode.ForRead))
            {
                foreach (ObjectId attId in blkRef.AttributeCollection)
                {
                    var attRef = tr.GetObject(attId, OpenMode.ForRead) as AttributeReference;
                    if (attRef != null)
                    {
                        // Tags compare case-sensitively and the first match wins, so tag "NR" does
                        // not match an attribute tagged "nr".
                        if (attRef.Tag.Equals(tag))
                        {
                            return attRef.TextString;
                        }
                    }
                }
            }
            return "";
        }

        public void SetAttribute(string TagString, string TextString, Transaction tr)
        {
            if (string.IsNullOrEmpty(TagString)) return;

            // The reference is opened for write, so the caller's transaction must be committed for
            // the new text to persist.
            using (var blkRef = (BlockReference)tr.GetObject(_id, OpenMode.ForWrite))
            {
                foreach (ObjectId id in blkRef.AttributeCollection)
                {
                    AttributeReference attRef = tr.GetObject(id, OpenMode.ForWrite) as AttributeReference;
                    if (attRef != null)
                    {
                        // Unlike GetAttribute, the loop keeps going, so every attribute carrying
                        // this tag receives the text.
                        if (attRef.Tag.Equals(TagString))
                        {
                            attRef.TextString = TextString;
                        }
                    }
                }
            }
        }
    }
}
