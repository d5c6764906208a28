/*
 * Wraps a block reference whose auto-number is kept in an attribute. The attribute tag names come
 * from the current settings for the areal, linear and count description kinds. Each get or set of
 * AutoNr builds fresh settings and runs its own transaction on the active document.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.GraphicsInterface;
using ZwSoft.ZwCAD.Runtime;
using ZWLibrary;

namespace ZWMetric
{
    class Description : ZWLibrary.Block
    {
        public Description(ObjectId id) : base(id)
        {
        }

        internal void DecrementAutoNrAfter(int lastNr)
        {
            // Only numbers above lastNr move down: with lastNr 3, an AutoNr of 5 becomes 4, while
            // 3 and 2 stay as they are. This reads the attribute and then writes it.
            if (AutoNr > lastNr)
                AutoNr -= 1;
        }

        public int AutoNr
        {
            get
            {
                try
                {
                    int result = 0;
                    string value = string.Empty;
                    Settings sets = new CurentSettings().Get();
                    using (Transaction t = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                    {
                        // Tries the areal tag first, then linear, then count, and uses the first
                        // non-empty value; if all three are empty the result is 0.
                        value = GetAttribute(sets.Get("ArealDescription", "AutoNrAttrName"), t);
                        if (value == string.Empty)
                        {
                            value = GetAttribute(sets.Get("LinearDescription", "AutoNrAttrName"), t);
                            if (value == string.Empty)
                            {
                                value = GetAttribute(sets.Get("CountDescription", "AutoNrAttrName"), t);
                                if (value == string.Empty)
                                {
                                    t.Commit();
                                    return 0;
                                }
                            }
                        }

                        t.Commit();
                    }
                    // A value that is not an integer, such as "12a", leaves result at 0, as does
                    // any exception.
                    int.TryParse(value, out result);
                    return result;
                }
                catch (System.Exception e)
                {
                    ZWPrinter.Print(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    Settings sets = new CurentSettings().Get();
                    using (Transaction t = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                    {
                        // The same number is written under all three tag names in one transaction,
                        // which commits only if no call throws.
                        string val = value.ToString();
                        SetAttribute(sets.Get("ArealDescription", "AutoNrAttrName"), val, t);
                        SetAttribute(sets.Get("LinearDescription", "AutoNrAttrName"), val, t);
                        SetAttribute(sets.Get("CountDescription", "AutoNrAttrName"), val, t);
                        t.Commit();
                    }
                }
                catch (System.Exception e)
                {
                    ZWPrinter.Print(e);
                }
            }
        }
    }
}
