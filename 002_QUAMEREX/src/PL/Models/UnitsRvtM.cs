/*
 * A Revit unit type name with the calculation units that belong to it, both as properties whose
 * setters go through BaseM.SetProperty and then also raise OnPropertyChanged for their own name.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace QUAMEREX.PL.Models
{
    /// <summary>
    /// A Revit unit type with the calculation units available for it.
    /// </summary>
    public class UnitsRvtM : BaseM
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type = string.Empty;

        public string Type
        {
            get { return type; }
            set
            {
                SetProperty(ref type, value);
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>
        /// Starts empty, so a new instance gives a usable collection before any caller sets one.
        /// </summary>
        private ObservableCollection<CalculationUnitM> calculation_units = new ObservableCollection<CalculationUnitM>();

        public ObservableCollection<CalculationUnitM> Calculation_units
        {
            get { return calculation_units; }
            set
            {
                SetProperty(ref calculation_units, value);
                OnPropertyChanged(nameof(Calculation_units));
            }
        }
    }
}
