/*
 * Runs the Revit-side command for a pending handler request: it unpacks the handler's arguments as
 * elements, builds the selection tree from the application schema, and hands the tree back as the
 * handler's result.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;

namespace QUAMEREX.RVT
{
    public class RvtReqestCmdsCom
    {
        private static volatile RvtReqestCmdsCom _instance = null;

        private static object syncLock = new object();
        private RvtReqestCmdsCom() { }

        /// <summary>
        /// Double-checked locking on a volatile field creates exactly one instance even when the
        /// first calls race.
        /// </summary>
        public static RvtReqestCmdsCom Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncLock)
                    {
                        if (_instance == null)
                            _instance = new RvtReqestCmdsCom();
                    }
                }
                return _instance;
            }
        }

        internal void GetRvtElements(UIApplication uIApplication, RvtRequestHandlerCom request)
        {
            // Arguments are positional: index 0 holds a command type and index 1 a List<object> of
            // elements.
            string cmdType = request.ActiveDataObjectArgs.ElementAt(0).ToString();
            List<object> elmtsAsObj = request.ActiveDataObjectArgs.ElementAt(1) as List<object>;

            List<Element> elmtsRes = new List<Element>();
            elmtsAsObj.ForEach((elmAsObj) =>
            {
                // The as cast adds null for any entry that is not an Element.
                elmtsRes.Add(elmAsObj as Element);
            });

            var extDataStore = new RvtExtDataStoreCom(SD.APP_SCHEMA_UID, SD.APP_SCHEMA_SETTINGS);
            var tree = extDataStore.GetRvtSelectedItemsProps(uIApplication.ActiveUIDocument, string.Empty, elmtsRes);
            // Assigning a new list, rather than filling the old one, is what raises
            // PropertyChanged on the handler.
            request.ReqestResult = new List<object>() { tree };
        }

    }
}
