// Stand-in for the Revit API's Autodesk.Revit.UI: the application and document that Revit hands
// to an external event handler, with only the members the built code calls.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }

    public class UIApplication
    {
        /// <summary>
        /// Stand-in: Revit builds the application around its active document.
        /// </summary>
        public UIApplication(UIDocument activeUIDocument)
        {
            ActiveUIDocument = activeUIDocument;
        }

        public UIDocument ActiveUIDocument { get; }
    }
}
