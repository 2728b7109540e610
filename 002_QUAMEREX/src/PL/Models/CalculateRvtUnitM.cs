/*
 * Describes one selectable calculation unit as an int id, a unit name, a CalcType and a display
 * name; UnitsCatalogM filters lists of these by CalcType.
 */
using System;
using System.Diagnostics;
using QUAMEREX.Utils;
using static QUAMEREX.Utils.CatalogHelper;

namespace QUAMEREX.PL.Models
{
    public class CalculateRvtUnitM : BaseM, ICloneable
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string unitRvtName = string.Empty;

        public string UnitRvtName
        {
            get { return unitRvtName; }
            set 
            { 
                SetProperty(ref unitRvtName, value);
                OnPropertyChanged(nameof(UnitRvtName));
            }
        }


        /// <summary>
        /// Starts as CalcType.Empty, the value that UnitsCatalogM falls back to when no unit
        /// matches a chosen calculation type.
        /// </summary>
        private CalcType calcType = CatalogHelper.CalcType.Empty;

        public CalcType CalcType
        {
            get { return calcType; }
            set
            {
                SetProperty(ref calcType, value);
                OnPropertyChanged(nameof(CalcType));
            }
        }


        private string displayName = string.Empty;

        public string DisplayName
        {
            get { return displayName; }
            set
            {
                SetProperty(ref displayName, value);
                OnPropertyChanged(nameof(DisplayName));
            }
        }



        public CalculateRvtUnitM()
        {

        }

        public CalculateRvtUnitM(CalcType calcType, string unitRvtName, int id): this()
        {
            // Writes the backing fields directly, so building an instance raises no
            // property-change notifications for these values.
            this.unitRvtName = unitRvtName;
            this.calcType = calcType;
            Id = id;
        }




        /// <summary>
        /// Relies on MemberwiseClone alone, so the copy carries the same field values and no member
        /// is cloned separately.
        /// </summary>
        public object Clone()
        {
            CalculateRvtUnitM calculateRvtUnitM = (CalculateRvtUnitM)MemberwiseClone();
            return calculateRvtUnitM;
        }

    }
}
