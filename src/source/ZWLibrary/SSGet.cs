/*
 * Reads and writes the active document's selection. GetActive returns the implied (pickfirst)
 * selection, and Select prompts the user with a message; both turn the result's ids into a new
 * ObjectIdCollection or return null. Each of these calls builds a private instance whose _selset
 * holds the editor's last result. SetSelected and ClearSelection replace the implied selection.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWLibrary
{
    public class SSGet
    {
        string _prompt;
        private PromptSelectionResult _selset;

        private SSGet()
        {
            _prompt = "";
        }

        private SSGet(string prompt)
        {
            _prompt = prompt;
        }

        public static ObjectIdCollection GetActive()
        {
            SSGet sel = new SSGet();
            return sel.getActive();
        }

        private ObjectIdCollection getActive()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            _selset = doc.Editor.SelectImplied();

            // A result without a Value, as when nothing is pre-selected, yields null rather than
            // an empty collection.
            if (_selset == null)
                return null;

            if (_selset.Value == null)
                return null;

            return new ObjectIdCollection(_selset.Value.GetObjectIds());
        }
        public static ObjectIdCollection Select(string prompt)
        {
            SSGet sel = new SSGet(prompt);
            sel.select();
            // Any status other than OK, such as the user cancelling, gives null.
            if (sel._selset.Status == PromptStatus.OK)
                return new ObjectIdCollection(sel._selset.Value.GetObjectIds());
            return null;
        }

        private void select()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            PromptSelectionOptions options = new PromptSelectionOptions();
            options.MessageForAdding = _prompt;
            _selset = doc.Editor.GetSelection(options);
        }

        internal static void SetSelected(ObjectIdCollection selItems)
        {
            // An empty collection leaves the current selection unchanged; ClearSelection is the
            // way to empty it.
            if (selItems.Count == 0) return;
            Document doc = Application.DocumentManager.MdiActiveDocument;
            ObjectId[] arr = new ObjectId[selItems.Count];
            selItems.CopyTo(arr, 0);
            doc.Editor.SetImpliedSelection(arr);
        }
        internal static void ClearSelection()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            ObjectId[] arr = new ObjectId[0];
            doc.Editor.SetImpliedSelection(arr);
        }
    }
}
