/*
 * Gathers drawing object ids for the areal, linear and count descriptions of the current settings
 * by passing all three to one SelectorByBlocks and returning its ids.
 */
using ZWLibrary;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWMetric
{
    public class ZWMetric_AllDescriptions
    {
        internal ObjectIdCollection Get()
        {
            //Wyszuka opisy wszystkich typów
            Settings setts = new CurentSettings().Get();
            SelectorByBlocks sel = new SelectorByBlocks();

            sel.Add(setts.ArealDescription);
            sel.Add(setts.LinearDescription);
            sel.Add(setts.CountDescription);

            return sel.GetIds();
        }
    }
}
