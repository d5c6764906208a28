// Does ZWCAD's part for ZWMetric on the stand-in: a drawing, loading the plug-in, erasing, a command.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ZWLibrary;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

namespace ZWMetric.Example
{
    public static class Program
    {
        /// <summary>
        /// Builds a test drawing with four block references, each carrying one attribute under the
        /// same tag. It then starts the plug-in, erases the first reference, prints the attribute
        /// values of the other three, runs the MTest command and terminates the plug-in.
        /// </summary>
        public static void Main()
        {
            Settings settings = new CurentSettings().Get();
            string tag = settings.Get("ArealDescription", "AutoNrAttrName");
            ObjectId areal = Insert(settings.ArealDescription, tag, "1");
            ObjectId linear = Insert(settings.LinearDescription, tag, "2");
            ObjectId count = Insert(settings.CountDescription, tag, "3");
            // Drzwi gets the same value as the linear reference. The output labels it as not a
            // description, so its printed value can be set beside the linear one.
            ObjectId door = Insert("Drzwi", tag, "2");

            // NETLOAD: the plug-in's IExtensionApplication is started.
            Assembly plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZWMetric.dll"));
            // First throws if no loaded type implements IExtensionApplication. GetTypes throws if
            // any type in the assembly fails to load.
            Type appType = plugin.GetTypes().First(t => typeof(IExtensionApplication).IsAssignableFrom(t));
            IExtensionApplication app = (IExtensionApplication)Activator.CreateInstance(appType);
            // Initialize runs before the erase and the reads below, so whatever it sets up is
            // already active when they happen.
            app.Initialize();

            Console.WriteLine($"Erasing {settings.ArealDescription} {tag}=1");
            Erase(areal);
            Console.WriteLine();
            // These values are read only after the erase, so they show the state the drawing is in
            // after it.
            Console.WriteLine($"{settings.LinearDescription} {tag}={Number(linear, tag)}");
            Console.WriteLine($"{settings.CountDescription} {tag}={Number(count, tag)}");
            Console.WriteLine($"Drzwi (not a description) {tag}={Number(door, tag)}");

            Console.WriteLine("Command: MTEST");
            // GetMethods returns public methods only, so the command method must be public. First
            // throws if no method has GlobalName MTest.
            MethodInfo command = plugin.GetTypes().SelectMany(t => t.GetMethods())
                .First(m => m.GetCustomAttribute<CommandMethodAttribute>()?.GlobalName == "MTest");
            // The call passes no target, which works only for a static method.
            command.Invoke(null, null);
            Console.WriteLine();
            app.Terminate();
        }

        // A reference to the block definition of that name, in the active drawing's model space, with one attribute.
        public static ObjectId Insert(string blockName, string tag, string value)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)t.GetObject(db.BlockTableId, OpenMode.ForWrite);
                // A missing definition is created empty, and an existing one is reused, so
                // repeated names share one definition.
                if (!bt.Has(blockName))
                {
                    BlockTableRecord definition = new BlockTableRecord { Name = blockName };
                    bt.Add(definition);
                    t.AddNewlyCreatedDBObject(definition, true);
                }
                BlockTableRecord modelSpace = (BlockTableRecord)t.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                BlockReference block = new BlockReference(new Point3d(0, 0, 0), bt[blockName]);
                ObjectId id = modelSpace.AppendEntity(block);
                t.AddNewlyCreatedDBObject(block, true);
                // The attribute is attached straight to the reference, not taken from an attribute
                // definition in the block.
                AttributeReference attribute = new AttributeReference { Tag = tag, TextString = value };
                block.AttributeCollection.AppendAttribute(attribute);
                t.AddNewlyCreatedDBObject(attribute, true);
                // Without Commit, disposing the transaction would undo the new definition, the
                // reference and its attribute.
                t.Commit();
                return id;
            }
        }

        public static void Erase(ObjectId id)
        {
            using (Transaction t = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                t.GetObject(id, OpenMode.ForWrite).Erase();
                t.Commit();
            }
        }

        public static string Number(ObjectId id, string tag)
        {
            using (Transaction t = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                // The transaction is only used for reading and is disposed without Commit.
                return new Block(id).GetAttribute(tag, t);
            }
        }
    }
}
