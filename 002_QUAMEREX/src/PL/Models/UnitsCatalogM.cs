/*
 * Models one catalog unit entry whose selections drive dependent lists from inside the property
 * setters. Picking UnitsRvt adopts its calculation units and enables measurements only when that
 * list has items. Picking CalculationUnit moves CatalogInfoSelectedIndex to that unit's position.
 * Picking CalcType refills CalculateRvtUnits from a per-instance working list. Assigning these
 * properties from code therefore has the same effect as a selection made in a view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using QUAMEREX.Utils;
using static QUAMEREX.DL.Models.Catalog;
using static QUAMEREX.Utils.CatalogHelper;
using CatalogModel = QUAMEREX.DL.Models.Catalog;

namespace QUAMEREX.PL.Models;

public class UnitsCatalogM : BaseM, ICloneable
{
    private int idValue;
    public int id
    {
        get
        {
            return idValue;
        }
        set
        {
            SetProperty(ref idValue, value);
            OnPropertyChanged(nameof(id));
        }
    }

    private string unitValue = string.Empty;
    public string UnitValue
    {
        get { return unitValue; }
        set
        {
            SetProperty(ref unitValue, value);
            OnPropertyChanged(nameof(UnitValue));
        }
    }
    private ObservableCollection<UnitsRvtM> unitsRvts = new ObservableCollection<UnitsRvtM>();
    public ObservableCollection<UnitsRvtM> UnitsRvts
    {
        get { return unitsRvts; }
        set
        {
            SetProperty(ref unitsRvts, value);
            OnPropertyChanged(nameof(UnitsRvts));
        }
    }
    private UnitsRvtM unitsRvt = new UnitsRvtM();
    public UnitsRvtM UnitsRvt
    {
        get { return unitsRvt; }
        set
        {
            SetProperty(ref unitsRvt, value);
            OnPropertyChanged(nameof(UnitsRvt));
            // Calculation_units becomes the very collection object held by the chosen UnitsRvt,
            // not a copy, so an edit made through either one is visible in both.
            UpdateCalculationUnits(value);
            // Runs after the list is adopted: three calculation units enable measurements, while
            // zero disables them.
            UpdateUnitsMeasurementsEnable(value);
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int selectedIndex;

    public int TheSelectedIndex
    {
        get { return selectedIndex;  }
        set { selectedIndex = value; }
    }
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
    private void UpdateCalculationUnits(UnitsRvtM returnedTowAction)
    {
        Calculation_units = returnedTowAction.Calculation_units;
    }
    private bool isUnits_measurements_Enable;
    public bool IsUnits_measurements_Enable
    {
        get { return isUnits_measurements_Enable; }
        set
        {
            SetProperty(ref isUnits_measurements_Enable, value);
            OnPropertyChanged(nameof(IsUnits_measurements_Enable));
        }
    }
    private void UpdateUnitsMeasurementsEnable(UnitsRvtM returnedTowAction)
    {
        if (returnedTowAction.Calculation_units.Count == 0)
        {
            IsUnits_measurements_Enable = false;
        }
        else
        {
            IsUnits_measurements_Enable = true;
        }
    }



    private int catalogInfoSelectedIndex;

    public int CatalogInfoSelectedIndex
    {
        get { return catalogInfoSelectedIndex; }
        set
        {
            SetProperty(ref catalogInfoSelectedIndex, value);
            OnPropertyChanged(nameof(CatalogInfoSelectedIndex));
        }
    }



    private CalculationUnitM calculationUnit = new CalculationUnitM();

    public CalculationUnitM CalculationUnit
    {
        get { return calculationUnit; }
        set
        {
            SetProperty(ref calculationUnit, value);
            OnPropertyChanged(nameof(CalculationUnit));
            // Must run after the field is stored, because the search compares each unit with
            // CalculationUnit.Uid.
            UpdateCatalogInfoSelectedIndex();


        }
    }

    private void UpdateCatalogInfoSelectedIndex()
    {
        int index = 0;
        // Uses case-sensitive string Equals. With no match the index keeps its old value, and if
        // several units share a Uid the last one wins. For example, Uids A, B, C with B selected
        // give index 1.
        foreach (CalculationUnitM calcUnit in Calculation_units.ToList())
        {
            if (calcUnit.Uid.Equals(CalculationUnit.Uid))
            {
                CatalogInfoSelectedIndex = index;
            }
            index++;
        }
    }


    private CalcType calcType = CatalogHelper.CalcType.Empty;

    public CalcType CalcType
    {
        get { return calcType; }
        set
        {
            SetProperty(ref calcType, value);
            OnPropertyChanged(nameof(CalcType));
            // Runs even when the value is unchanged, because the call does not depend on
            // SetProperty's result.
            FilterCalculateRvtUnits(value);
        }
    }



    private CalculateRvtUnitM calculateRvtUnit = new CalculateRvtUnitM();

    public CalculateRvtUnitM CalculateRvtUnit
    {
        get { return calculateRvtUnit; }
        set
        {
            SetProperty(ref calculateRvtUnit, value);
            OnPropertyChanged(nameof(CalculateRvtUnit));

        }
    }


    private void FilterCalculateRvtUnits(CalcType calcType)
    {


        // Every call filters the full working list from the constructor, so one filter never
        // narrows the next.
        List<CalculateRvtUnitM> calcUnits = workingCalculateRvtUnitM.FindAll(x => x.CalcType == calcType);
        // In the match branch the cleared collection is then replaced by a new one; in the
        // no-match branch the same collection is cleared and refilled.
        CalculateRvtUnits.Clear();
        if (calcUnits.Count == 0)
        {
            // Falls back to the first working entry whose CalcType is Empty, so the list is not
            // left empty while such an entry exists.
            CalculateRvtUnits.Add(workingCalculateRvtUnitM.Find(x => x.CalcType == CalcType.Empty));
        }
        else
        {
            CalculateRvtUnits = new ObservableCollection<CalculateRvtUnitM>(calcUnits);
        }

    }

    private ObservableCollection<CalculateRvtUnitM> calculateRvtUnits = new ObservableCollection<CalculateRvtUnitM>();

    public ObservableCollection<CalculateRvtUnitM> CalculateRvtUnits
    {
        get { return calculateRvtUnits; }
        set
        {
            SetProperty(ref calculateRvtUnits, value);
            OnPropertyChanged(nameof(CalculateRvtUnits));
        }

    }



    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    List<CalculateRvtUnitM> workingCalculateRvtUnitM;

    public List<CalculateRvtUnitM> WorkingCalculateRvtUnitM
    {
        get { return workingCalculateRvtUnitM; }
        set { workingCalculateRvtUnitM = value; }
    }



    private string displayName = string.Empty;

    /// <summary>
    /// Gets or sets the name of the display.
    /// </summary>
    /// <value>
    /// The name of the display.
    /// </value>
    public string DisplayName
    {
        get { return displayName; }
        set
        {
            SetProperty(ref displayName, value);
            OnPropertyChanged(nameof(DisplayName));
        }
    }



    /// <summary>
    /// Initialize new instance of <see cref="UnitsCatalogM"/>.
    /// </summary>
    public UnitsCatalogM()
    {
        // ToList gives each instance its own working list; FilterCalculateRvtUnits reads it
        // without a null check.
        WorkingCalculateRvtUnitM = CatalogHelper.GetCalculateRvtUnitM().ToList();
        
    }


    public object Clone()
    {
        // MemberwiseClone skips the constructor, so UnitsRvts, UnitsRvt, CalculateRvtUnits,
        // CalculateRvtUnit and the working list stay shared with this instance.
        UnitsCatalogM uc = (UnitsCatalogM)MemberwiseClone();
        ObservableCollection<CalculationUnitM> calcUnits = new ObservableCollection<CalculationUnitM>();
        foreach (CalculationUnitM calculationUnitM in Calculation_units)
        {
            calcUnits.Add((CalculationUnitM)calculationUnitM.Clone());
        }
        uc.Calculation_units = calcUnits;
        // Must follow the Calculation_units assignment, because this setter recomputes
        // CatalogInfoSelectedIndex by searching the clone's own copied list.
        uc.CalculationUnit = (CalculationUnitM)CalculationUnit.Clone();
        return uc;
    }


    

    public List<CalculationUnitM> GetRvtCalcUnitsByCatType(string catItemType)
    {
        // Returns a new list of the calculation units from the first UnitsRvts entry whose Type
        // equals catItemType exactly. A match must exist: with none, Find returns null and reading
        // Calculation_units throws NullReferenceException.
        return UnitsRvts.ToList().Find(x => x.Type.Equals(catItemType)).Calculation_units.ToList();
    }
}
