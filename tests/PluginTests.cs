/*
 * Tests the plug-in's renumbering of description blocks and where its settings come from. Host's
 * static constructor initializes the module before the first drawing is added. Erasing a numbered
 * description then lowers the higher numbers in the active drawing. Settings come from the INI
 * file unless the drawing's Przedmiar dictionary carries xdata that overrides them.
 */
using System.Linq;
using Xunit;
using ZWLibrary;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using static ZWMetric.Example.Program;

namespace ZWMetric.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// The number attribute's name is read from the ArealDescription section and used for
        /// descriptions of every kind.
        /// </summary>
        private static string Tag(Settings settings)
        {
            return settings.Get("ArealDescription", "AutoNrAttrName");
        }

        [Fact]
        public void LoadHooksLaterDrawingsAndTerminateUnhooksTheActiveOne()
        {
            Host.NewDrawing();
            Settings s = new CurentSettings().Get();
            ObjectId first = Insert(s.ArealDescription, Tag(s), "1");
            ObjectId second = Insert(s.CountDescription, Tag(s), "2");
            Erase(first);
            // Erasing "1" lowered the second description from 2 to 1.
            Assert.Equal("1", Number(second, Tag(s)));

            Host.Module.Terminate();
            ObjectId third = Insert(s.LinearDescription, Tag(s), "2");
            Erase(second);
            // After Terminate, erasing a description no longer renumbers the active drawing, so
            // the third stays at 2.
            Assert.Equal("2", Number(third, Tag(s)));
        }

        [Fact]
        public void ErasingDescriptionLowersHigherNumbersOfAllKinds()
        {
            Host.NewDrawing();
            Settings s = new CurentSettings().Get();
            string tag = Tag(s);
            ObjectId[] descriptions =
            {
                Insert(s.ArealDescription, tag, "1"), Insert(s.LinearDescription, tag, "2"),
                Insert(s.CountDescription, tag, "3"), Insert(s.ArealDescription, tag, "4")
            };
            // None of these erasures changes the numbers: a block that is not a description, a
            // number 0, and an empty number.
            Erase(Insert("Drzwi", tag, "1"));
            Erase(Insert(s.LinearDescription, tag, "0"));
            Erase(Insert(s.CountDescription, tag, ""));
            Assert.Equal(new[] { "1", "2", "3", "4" }, descriptions.Select(id => Number(id, tag)));

            // Erasing number 2 lowers every higher number, whatever the kind: 3 becomes 2 and 4
            // becomes 3. The erased one keeps its 2.
            Erase(descriptions[1]);
            Assert.Equal(new[] { "1", "2", "2", "3" }, descriptions.Select(id => Number(id, tag)));

            using (Transaction t = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                t.GetObject(descriptions[1], OpenMode.ForWrite, true).Erase(false); // the erase undone
            Assert.Equal(new[] { "1", "2", "2", "3" }, descriptions.Select(id => Number(id, tag)));
        }

        [Fact]
        public void DrawingSettingsOverrideTheIniFile()
        {
            Host.NewDrawing();
            Settings defaults = new CurentSettings().Get();
            Assert.Equal(new[] { "OpisPowierzchniowy", "OpisLiniowy", "OpisSztukowy" },
                new[] { defaults.ArealDescription, defaults.LinearDescription, defaults.CountDescription });

            ObjectId przedmiar = Host.AddDictionary("Przedmiar");
            // The asserts show that these values give "Opis" as the description name of all three
            // kinds, "LP" as the number tag and "ANSI31" as the hatch pattern. Keys not covered,
            // such as the background type, keep their INI values.
            XData.Save(przedmiar, new ResultBuffer(new[] { "P_Ustawienia", "3", "ANSI31", "2", "m", "", "Opis.dwg", "LP" }
                .Select((v, i) => new TypedValue(i == 0 ? 1001 : 1000, v)).ToArray()), "P_Ustawienia");
            Settings s = new CurentSettings().Get();
            Assert.Equal(new[] { "Opis", "Opis", "Opis", "LP", "ANSI31" }, new[] { s.ArealDescription, s.LinearDescription,
                s.CountDescription, s.Get("CountDescription", "AutoNrAttrName"), s.Get("Hatch", "Pattern") });
            Assert.Equal(defaults.Get("BackGround", "Type"), s.Get("BackGround", "Type"));
            ObjectId first = Insert("Opis", "LP", "1");
            ObjectId second = Insert("Opis", "LP", "2");
            Erase(first);
            Assert.Equal("1", Number(second, "LP"));

            // Each 1000 string is read as one INI line, so sections and keys can be stored in the
            // drawing.
            XData.Save(przedmiar, new ResultBuffer(new TypedValue(1001, "ZWMetric_Settings"),
                new TypedValue(1000, "[Drawing]"), new TypedValue(1000, "Units=mm"),
                new TypedValue(1000, "[Layers]"), new TypedValue(1000, "Name=Opisy")), "ZWMetric_Settings");
            Settings drawing = new CurentSettings().Get();
            Assert.Equal(new[] { "mm", "Opisy" }, new[] { drawing.Get("Drawing", "Units"), drawing.Get("Layers", "Name") });
        }

        [Fact]
        public void MTestReportsThatLispGaveNoResult()
        {
            Host.NewDrawing();
            string commandLine = Host.CommandLine(Test_cmd.DoItMethod);
            Assert.Contains("DllNotFoundException", commandLine);
            Assert.EndsWith("\n Result buffer is null.", commandLine);
        }
    }
}
