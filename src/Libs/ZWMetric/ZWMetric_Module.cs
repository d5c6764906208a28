/*
 * Hooks into the ZwCAD extension load cycle. Initialize runs OnEraseReactor's two init calls, for
 * this drawing and for drawings created or opened, and Terminate ends it.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;

namespace ZWMetric
{
    public class ZWMetric_Module : IExtensionApplication
    {
        public void Initialize()
        {
            OnEraseReactor.InitThisDrawing();
            OnEraseReactor.InitDrawingNewOrOpen();
        }
        public void Terminate()
        {
            OnEraseReactor.Terminate();
        }
    }
}
