using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using UserPC;
using Xunit;
using ZWLibrary;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;
using static ZWMetric.Example.Program;

namespace ZWMetric.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void BlockReadsAndWritesAttributesByTag()
        {
            Database db = Host.NewDrawing();
            Block door = new Block(Insert("Drzwi", "NR", "4"));
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                // An existing tag changes from 4 to 5. The assertion below shows that setting an
                // absent tag, or an empty one, adds nothing: reading it back gives an empty
                // string.
                door.SetAttribute("NR", "5", t);
                door.SetAttribute("BRAK", "6", t);
                door.SetAttribute("", "7", t);
                Assert.Equal(new[] { "5", "", "" }, new[] { door.GetAttribute("NR", t), door.GetAttribute("BRAK", t), door.GetAttribute("", t) });
            }
            Assert.Equal("Block: Name: Drzwi\nPosition: (0,0,0)\n", door.ToString());
        }

        [Fact]
        public void SelectorsAndSSGetMakeAndReadThePickFirstSelection()
        {
            Host.NewDrawing();
            ObjectId window = Insert("Okno", "NR", "1");
            ObjectId door = Insert("Drzwi", "NR", "1");
            // The third reference is erased, so the assertion checks that SelectorByBlocks("Okno")
            // leaves it out and picks only the first window.
            Erase(Insert("Okno", "NR", "2"));

            new SelectorByBlocks("Okno").SetPickFirst();
            Assert.Equal(new[] { window }, SSGet.GetActive());
            Assert.Empty(new SelectorByBlocks().GetIds());

            Group group = new Group();
            group.Append(door);
            group.Append(window);
            new SelectorByGroup(group).SetPickFirst();
            // The expected order is the order of Append (door, then window), not the order the
            // references were drawn.
            Assert.Equal(new[] { door, window }, SSGet.GetActive());

            // The repeated window is dropped, and the ids keep the order in which they first
            // appear.
            SelectorByObjectIds.Select(new ObjectIdCollection(new[] { window, door, window }));
            Assert.Equal(new[] { window, door }, SSGet.GetActive());
            new SelectorByObjectIds().SetPickFirst();
            // An empty selector leaves an empty implied selection. The stub's SelectImplied
            // reports Error with no set for that, and GetActive gives null.
            Assert.Null(SSGet.GetActive());

            SSGet.SetSelected(new ObjectIdCollection(new[] { door }));
            Assert.Equal(new[] { door }, SSGet.GetActive());
            SSGet.ClearSelection();
            Assert.Null(SSGet.GetActive());

            // Handle.ToString is hex, as the stub's GetSelection expects. The first Select reads
            // both handles. The second reads the empty line, which picks nothing. The third hits
            // the end of input, which cancels. Both of the last two give null.
            Console.SetIn(new StringReader(door.Handle + " " + window.Handle + "\n\n"));
            ObjectIdCollection picked = null;
            Assert.Equal("Wybierz opisy: ", Host.CommandLine(() => picked = SSGet.Select("Wybierz opisy: ")));
            Assert.Equal(new[] { door, window }, picked);
            Assert.Null(SSGet.Select("Wybierz opisy: "));
            Assert.Null(SSGet.Select("Wybierz opisy: "));
        }

        [Fact]
        public void XDataIsSavedUnderARegisteredApplicationAndDictionariesFound()
        {
            Database db = Host.NewDrawing();
            ObjectId door = Insert("Drzwi", "NR", "1");
            XData.Save(door, new ResultBuffer(new TypedValue(1001, "ZWMetric"), new TypedValue(1000, "opis")), "ZWMetric");
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                Assert.True(((RegAppTable)t.GetObject(db.RegAppTableId, OpenMode.ForRead)).Has("ZWMetric"));
            }
            // The application name comes back as the first item, ahead of the saved value.
            Assert.Equal(new object[] { "ZWMetric", "opis" }, XData.Get(door, "ZWMetric").Select(v => v.Value));
            Assert.Null(XData.Get(door, "Inna"));

            // Before the dictionary exists, its ID is not valid. Once it is added, the same name
            // finds the new id.
            Assert.False(new UI_Dictionary("Przedmiar").ID.IsValid);
            ObjectId przedmiar = Host.AddDictionary("Przedmiar");
            Assert.Equal(przedmiar, new UI_Dictionary("Przedmiar").ID);
        }

        [Fact]
        public void IniFilesAreReadAndMissingOnesReported()
        {
            string path = Path.GetTempFileName();
            // The first line is a comment, and "bez znaku" has no '='. The asserts below show that
            // text after ';' is dropped ("opis.dwg"), a line without '=' reads as an empty value,
            // and only the two bracketed sections count.
            File.WriteAllLines(path, new[] { "; ustawienia", "[Opis]", "Szablon=opis.dwg;uwaga", "bez znaku", "[Kreskowanie]", "Wzor=SOLID" });
            INI_Factory factory = new INI_Factory();
            factory.ReadFromFile(path);
            Settings settings = new Settings(factory.Get());
            Assert.Equal(2, settings.SectionsCount());
            Assert.Equal(new[] { "opis.dwg", "", "SOLID" },
                new[] { settings.Get("Opis", "Szablon"), settings.Get("Opis", "bez znaku"), settings.Get("Kreskowanie", "Wzor") });
            settings.Set("Kreskowanie", "Wzor", "ANSI31");
            // Setting a key in a section that does not exist adds that section, so the count rises
            // from 2 to 3.
            settings.Set("Rysunek", "Jednostki", "cm");
            Assert.Equal(new[] { "ANSI31", "cm" }, new[] { settings.Get("Kreskowanie", "Wzor"), settings.Get("Rysunek", "Jednostki") });
            Assert.Equal(3, settings.SectionsCount());

            List<string> lines;
            File.WriteAllText(path, "zażółć\ngęślą", Encoding.Unicode);
            Assert.True(new UI_File(path).UnicodeReadByLines(out lines));
            Assert.Equal(new[] { "zażółć", "gęślą" }, lines);
            File.WriteAllText(path, "a=1\nb=2", Encoding.Default);
            Assert.True(new UI_File(path).ANSIReadByLines(out lines));
            Assert.Equal(new[] { "a=1", "b=2" }, lines);

            // Once the file is gone, ReadFromFile prints the FileNotFoundException to the command
            // line instead of throwing. Get then gives null, and ANSIReadByLines returns false.
            File.Delete(path);
            INI_Factory missing = new INI_Factory();
            Assert.Contains("FileNotFoundException", Host.CommandLine(() => missing.ReadFromFile(path)));
            Assert.Null(missing.Get());
            Assert.False(new UI_File(path).ANSIReadByLines(out lines));
        }

        [Fact]
        public void PrinterWritesToTheCommandLine()
        {
            Host.NewDrawing();
            string commandLine = Host.CommandLine(() =>
            {
                ZWPrinter.Print("Opis");
                ZWPrinter.Print(12);
                ZWPrinter.NewLine();
                ZWPrinter.Print(new InvalidOperationException("zły blok"));
                ZWPrinter.Print(ErrorStatus.KeyNotFound);
            });
            // Print adds no line break, so "Opis" and 12 run together until NewLine. An exception
            // prints as its ToString, and an enum value prints by its name.
            Assert.StartsWith("Opis12\nSystem.InvalidOperationException: zły blok", commandLine);
            Assert.EndsWith("KeyNotFound", commandLine);
        }

        [Fact]
        public void RegistryValuesAreReadSavedAndAppended()
        {
            const string key = @"SOFTWARE\ZWMetricTests";
            // Writing under HKEY_LOCAL_MACHINE needs rights to that hive. The key is removed in
            // finally even if an assertion fails.
            Registry.LocalMachine.CreateSubKey(key).Close();
            try
            {
                Rejestr.Save(key, "Sciezka", "C:");
                // Append adds to the stored text: "C:" followed by "\ZWMetric".
                Rejestr.Append(key, "Sciezka", @"\ZWMetric");
                Assert.Equal(@"C:\ZWMetric", Rejestr.Read(key, "Sciezka"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(key);
            }
            // With the key deleted, Read throws KeyNotFoundException rather than returning null.
            Assert.Throws<KeyNotFoundException>(() => Rejestr.Read(key, "Sciezka"));
        }
    }
}
