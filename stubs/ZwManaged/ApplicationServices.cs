// Plain stand-in for ZWCAD's .NET API (ZwManaged), written from this project's calls: it is not ZWCAD.
// Drawings live in memory only; ZWCAD starts with one drawing open.
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZwSoft.ZwCAD.ApplicationServices
{
    /// <summary>
    /// templateFileName is ignored in this stub; ZWCAD makes the new drawing from that template.
    /// </summary>
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    public class DocumentCollection
    {
        internal DocumentCollection()
        {
            MdiActiveDocument = new Document();
        }

        public event DocumentCollectionEventHandler DocumentCreated;

        public Document MdiActiveDocument { get; private set; }

        // A new drawing, which becomes the active one.
        public Document Add(string templateFileName)
        {
            MdiActiveDocument = new Document();
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs());
            return MdiActiveDocument;
        }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentCollectionEventArgs : EventArgs
    {
    }

    public class Document
    {
        internal Document()
        {
            Database = new Database();
            Editor = new Editor(Database);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public TransactionManager TransactionManager { get { return Database.TransactionManager; } }
    }
}

namespace ZwSoft.ZwCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get { return ApplicationServices.Application.DocumentManager; } }
    }
}
