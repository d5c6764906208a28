/*
 * Collects block names for a Selector subclass; the name list is created on the first Add, so the
 * parameterless constructor leaves it null.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWLibrary
{
    public partial class SelectorByBlocks : Selector
    {
        private List<string> _blocknames;

        public SelectorByBlocks()
        {
        }

        public SelectorByBlocks(string blockName)
        {
            Add(blockName);
        }

		internal void Add(string blockName)
        {
            if (_blocknames == null) _blocknames = new List<string>();
            _blocknames.Add(blockName);
        }
    }
}
