/*
 * Selector over ids collected with Add. Duplicates are stored, but GetIds returns each id once,
 * and Select makes a given collection the implied selection.
 */
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWLibrary
{
    public class SelectorByObjectIds : Selector
    {
		private ObjectIdCollection _items = new ObjectIdCollection();
		public override ObjectIdCollection GetIds()
		{
			ObjectIdCollection coll = new ObjectIdCollection();
			foreach (ObjectId item in _items)
			{
				// Keeps the first occurrence of each id in its original order: adding A, B, A
				// returns A, B.
				if (!coll.Contains(item))
					coll.Add(item);
			}
			return coll;
		}

		public void Add(ObjectIdCollection items)
        {
            foreach (ObjectId id in items)
            {
                _items.Add(id);
            }
        }
        public void Add(ObjectId[] items)
        {
            foreach (ObjectId id in items)
            {
                _items.Add(id);
            }
        }
        internal static void Select(ObjectIdCollection entities)
        {
            SelectorByObjectIds sel = new SelectorByObjectIds();
            sel.Add(entities);
            sel.SetPickFirst();
        }
    }
}
