// Plain stand-in for ZWCAD's .NET API (ZwManaged), written from this project's calls: it is not ZWCAD.
// The command line is standard output; the user picks objects by typing their handles (hex) on standard input.
using System;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZwSoft.ZwCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        Cancel,
        Error
    }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
    }

    public class SelectionSet
    {
        private readonly ObjectId[] _ids;

        internal SelectionSet(ObjectId[] ids)
        {
            _ids = ids;
        }

        public ObjectId[] GetObjectIds()
        {
            return (ObjectId[])_ids.Clone();
        }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(ObjectId[] ids)
        {
            Status = ids.Length > 0 ? PromptStatus.OK : PromptStatus.Error;
            Value = ids.Length > 0 ? new SelectionSet(ids) : null;
        }

        internal PromptSelectionResult(PromptStatus status)
        {
            Status = status;
        }

        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class Editor
    {
        private readonly Database _db;
        private ObjectId[] _implied = new ObjectId[0];

        internal Editor(Database db)
        {
            _db = db;
        }

        public void WriteMessage(string message)
        {
            Console.Write(message);
        }

        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            _implied = (ObjectId[])selectedObjects.Clone();
        }

        public PromptSelectionResult SelectImplied()
        {
            return new PromptSelectionResult(_implied);
        }

        // An empty answer picks nothing; the end of the input cancels.
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            WriteMessage(options.MessageForAdding);
            string answer = Console.In.ReadLine();
            if (answer == null)
                return new PromptSelectionResult(PromptStatus.Cancel);
            return new PromptSelectionResult(answer.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(handle => _db.Find(Convert.ToInt64(handle, 16)))
                .Where(id => id.IsValid).Distinct().ToArray());
        }
    }
}
