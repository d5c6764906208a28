/*
 * Extension methods that append every id from an array or from another collection to an
 * ObjectIdCollection, in order and keeping duplicates.
 */
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWLibrary
{
    public static class ObjectIdCollectionExtender
    {
        public static void Add(this ObjectIdCollection coll, ObjectId[] ids)
        {
            foreach (ObjectId id in ids)
            {
                coll.Add(id);
            }
        }
        public static void Add(this ObjectIdCollection coll, ObjectIdCollection ids)
        {
            foreach (ObjectId id in ids)
            {
                coll.Add(id);
            }
        }
    }
}
