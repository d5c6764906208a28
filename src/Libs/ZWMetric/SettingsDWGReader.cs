/*
 * Builds a Settings object from extended data stored in the drawing. The constructor first reads
 * an older positional string list and maps each position onto named sections and keys. It then
 * reads INI-formatted lines and, if there are any, replaces the whole object with one parsed from
 * them. Both readers share read, which pulls the xdata of one application name from a dictionary
 * object and turns each value into a string. Update merges outside settings in, and Get returns
 * the result, which stays null when the drawing holds neither record and Update was never called.
 */
using System;
using System.Collections.Generic;
using ZWLibrary;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWMetric
{
    class SettingsDWGReader
    {
        /// <summary>
        /// Stays null until one of the readers finds data or Update supplies an instance.
        /// </summary>
        private Settings _setts;
        internal SettingsDWGReader()
        {
            initFromPrzedmiar();
            // Runs second, so settings in the newer INI form win over the positional list.
            initFromZWMetric2020();
        }
        private void initFromZWMetric2020()
        {
            List<string> settingsAsText = new List<string>();
            read("ZWMetric_Settings", ref settingsAsText);
            // With no lines, the values set by initFromPrzedmiar are kept.
            if (settingsAsText.Count == 0)
                return;
            INI_Factory iniFac = new INI_Factory();
            iniFac.Load(settingsAsText);
            // Replaces rather than merges, so every value taken from the positional list is
            // dropped.
            _setts = new Settings(iniFac.Get());

        }
        /// <summary>
        /// Appends to the caller's list instead of returning one. On any exception it prints the
        /// error and returns with whatever was added so far, so callers treat a short or empty list
        /// as missing data.
        /// </summary>
        private void read(string dictname, ref List<string> settingsAsTextArray)
        {
            try // Is there przedmiar xData
            {
                UI_Dictionary d = new UI_Dictionary("Przedmiar");
                ObjectId dictId = d.ID;
                if (!dictId.IsValid)
                    return;

                // A null buffer means the dictionary carries no xdata under this application name.
                ResultBuffer rb = XData.Get(dictId, dictname);
                if (rb == null)
                    return;

                foreach (TypedValue item in rb)
                    settingsAsTextArray.Add(item.Value.ToString());
            }
            catch (Exception ex)
            {
                ZWPrinter.Print(ex);
            }
            return;
        }
        private void initFromPrzedmiar()
        {
            List<string> settingsAsText = new List<string>();
            read("P_Ustawienia", ref settingsAsText);
            if (settingsAsText.Count == 0)
                return;

            // The constructor calls this method before anything else, so here a new instance is
            // always created.
            if (_setts == null)
                _setts = new Settings();

            // The list is positional, and indexes 0 and 5 are never read. Each index is used only
            // when the list reaches it. For example, a five-item list sets the sizes, hatch
            // pattern, hatch scale and units, and leaves the rest unchanged.
            if (settingsAsText.Count > 1)
            {
                _setts.Set("ArealDescription", "Size", settingsAsText[1]);
                _setts.Set("LinearDescription", "Size", settingsAsText[1]);
                _setts.Set("CountDescription", "Size", settingsAsText[1]);
            }
            if (settingsAsText.Count > 2)
                _setts.Set("Hatch", "Pattern", settingsAsText[2]);
            if (settingsAsText.Count > 3)
                _setts.Set("Hatch", "Scale", settingsAsText[3]);
            if (settingsAsText.Count > 4)
                _setts.Set("Drawing", "Units", settingsAsText[4]);
            if (settingsAsText.Count > 6)
            {
                _setts.Set("ArealDescription", "Template", settingsAsText[6]);
                _setts.Set("LinearDescription", "Template", settingsAsText[6]);
                _setts.Set("CountDescription", "Template", settingsAsText[6]);
            }
            if (settingsAsText.Count > 7)
            {
                _setts.Set("ArealDescription", "AutoNrAttrName", settingsAsText[7]);
                _setts.Set("LinearDescription", "AutoNrAttrName", settingsAsText[7]);
                _setts.Set("CountDescription", "AutoNrAttrName", settingsAsText[7]);
            }
            if (settingsAsText.Count > 8)
            {
                _setts.Set("ArealDescription", "DescAttrName", settingsAsText[8]);
                _setts.Set("LinearDescription", "DescAttrName", settingsAsText[8]);
                _setts.Set("CountDescription", "DescAttrName", settingsAsText[8]);
            }
            // Indexes 9 and 10 go to the areal and linear sections only, and 11 and 12 to areal
            // only. The other indexes go to all three description sections.
            if (settingsAsText.Count > 9)
            {
                _setts.Set("ArealDescription", "LenAttrName", settingsAsText[9]);
                _setts.Set("LinearDescription", "LenAttrName", settingsAsText[9]);
            }
            if (settingsAsText.Count > 10)
            {
                _setts.Set("ArealDescription", "LenAttrUnit", settingsAsText[10]);
                _setts.Set("LinearDescription", "LenAttrUnit", settingsAsText[10]);
            }
            if (settingsAsText.Count > 11)
                _setts.Set("ArealDescription", "AreaAttrName", settingsAsText[11]);
            if (settingsAsText.Count > 12)
                _setts.Set("ArealDescription", "AreaAttrUnit", settingsAsText[12]);
            if (settingsAsText.Count > 13)
            {
                _setts.Set("ArealDescription", "LocalAttr", settingsAsText[13]);
                _setts.Set("LinearDescription", "LocalAttr", settingsAsText[13]);
                _setts.Set("CountDescription", "LocalAttr", settingsAsText[13]);
            }
            if (settingsAsText.Count > 14)
            {
                _setts.Set("ArealDescription", "ExpressionAttr", settingsAsText[14]);
                _setts.Set("LinearDescription", "ExpressionAttr", settingsAsText[14]);
                _setts.Set("CountDescription", "ExpressionAttr", settingsAsText[14]);
            }
            if (settingsAsText.Count > 15)
            {
                _setts.Set("ArealDescription", "IDAttr", settingsAsText[15]);
                _setts.Set("LinearDescription", "IDAttr", settingsAsText[15]);
                _setts.Set("CountDescription", "IDAttr", settingsAsText[15]);
            }
            if (settingsAsText.Count > 16)
                _setts.Set("BackGround", "Type", settingsAsText[16]);
        }
        /// <summary>
        /// When nothing was read from the drawing, the passed object itself becomes the stored one
        /// before Update runs on it.
        /// </summary>
        internal void Update(Settings sets)
        {
            if (_setts == null)
                _setts = sets;
            _setts.Update(sets);
        }
        internal Settings Get()
        {
            return _setts;
        }
    }
}
