/*
 * Handles Revit external events: Revit calls Execute on its API thread, which takes the pending
 * action id and dispatches it. For GET_RVT_SELECTED_ITEMS_PROPS the command reads
 * ActiveDataObjectArgs and assigns ReqestResult, whose setter raises PropertyChanged for
 * listeners. Callers therefore set the arguments and call Request.Make before raising the external
 * event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;
namespace QUAMEREX.RVT
{
    public class RvtRequestHandlerCom : IExternalEventHandler, INotifyPropertyChanged
    {
        private RvtRequestActionCom request = new RvtRequestActionCom();
        public RvtRequestActionCom Request { get { return this.request; } }
        private string _name;
        public string Name
        {
            get => this._name;
            set
            {
                this._name = value;
            }
        }

        private List<object> _value = new List<object>();
        /// <summary>
        /// Only the setter notifies: changing the returned list in place raises no PropertyChanged.
        /// </summary>
        public List<object> ReqestResult
        {
            get { return _value; }
            set
            {
                _value = value;
                
                OnPropertyChanged();
            }
        }

        private List<object> _activeDataObjectArgs = new List<object>();
        public List<object> ActiveDataObjectArgs
        {
            get => this._activeDataObjectArgs;
            set
            {
                this._activeDataObjectArgs = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate to a local avoids a race with a handler unsubscribing between
            // the null check and the call.
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed != null)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                changed(this, eventArgs);
            }
        }

        public void Execute(UIApplication app)
        {
            // Every exception is swallowed, so a failed command leaves ReqestResult unchanged and
            // raises no PropertyChanged.
            try
            {
                // Take resets the stored id, so each Make is consumed by one Execute.
                var takenActionId = Request.Take();
                Execute(app, takenActionId);
            }
            catch (Exception)
            {
            }
        }

        private void Execute(UIApplication uIApplication, RvtRequestActionId requestId)
        {
            switch (requestId)
            {
                case (RvtRequestActionId.GET_RVT_SELECTED_ITEMS_PROPS):
                    {
                        RvtReqestCmdsCom.Instance.GetRvtElements(uIApplication, this);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Revit asks for the handler's name through GetName; this returns Name as set, which is
        /// null until assigned.
        /// </summary>
        public string GetName()
        {
            return Name;
        }
    }
}
