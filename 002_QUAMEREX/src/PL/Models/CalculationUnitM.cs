using System;
using System.Diagnostics;

namespace QUAMEREX.PL.Models
{
    /// <summary>
    /// A calculation unit of a Revit unit type, with its mapping string for the running Revit
    /// version.
    /// </summary>
    public class CalculationUnitM : BaseM, ICloneable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string uid = string.Empty;

        public string Uid
        {
            get { return uid; }
            set
            {
                SetProperty(ref uid, value);
                OnPropertyChanged(nameof(Uid));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string rvt_mapping_per_version = string.Empty;

        public string Rvt_mapping_per_version
        {
            get { return rvt_mapping_per_version; }
            set
            {
                SetProperty(ref rvt_mapping_per_version, value);
                OnPropertyChanged(nameof(Rvt_mapping_per_version));
            }
        }

        /// <summary>
        /// A shallow copy is complete because both fields are strings.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
