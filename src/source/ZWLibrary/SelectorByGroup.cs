/*
 * Selector whose ids are all entities of a given group, read from the group again on each GetIds
 * call.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ZWLibrary
{
    public class SelectorByGroup : Selector
    {
        private Group _group;

        public SelectorByGroup(Group group)
        {
            _group = group;
        }

		public override ObjectIdCollection GetIds()
		{
			return new ObjectIdCollection(_group.GetAllEntityIds());
		}
	}
}
