/*
 * Holds the view-model objects for unit catalogs, calculation report rows, Excel column settings,
 * rule and catalog elements, selected Revit elements, and rows of a rule calculation list. Most
 * properties pass the new value to SetProperty and then raise OnPropertyChanged with their own
 * name, so bound views see each change; the auto-properties raise nothing. In RuleCalcListItem,
 * assigning TypeItem switches which of three inputs is visible: a parameter picker, an operator
 * picker or a scalar text box. The operator list is filled from CatalogHelper when the item is
 * built. ParameterM wraps a Revit parameter and resolves a name for it from either the
 * BuiltInParameter enum or the parameter definition. UnitsM.Clone deep-copies its catalog
 * collection, while ExcelConfigurationM.Clone relies on a memberwise copy of its int settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QUAMEREX.PL.Models
{
    /// <summary>
    /// Dll Unit object
    /// </summary>
    public class UnitsM : BaseM, ICloneable
    {
        /// <summary>
        /// Auto-property, so unlike UnitsCatalogs, changing it raises no change notification; it
        /// defaults to null.
        /// </summary>
        public string Units_system { get; set; }
        /// <summary>
        /// Starts as an empty collection, so Clone can enumerate it on a fresh object; Clone's
        /// foreach throws NullReferenceException only if the setter was given null.
        /// </summary>
        private ObservableCollection<UnitsCatalogM> unitsCatalogs = new ObservableCollection<UnitsCatalogM>();
        public ObservableCollection<UnitsCatalogM> UnitsCatalogs
        {
            get { return unitsCatalogs; }
            set
            {
                SetProperty(ref unitsCatalogs, value);
                OnPropertyChanged(nameof(UnitsCatalogs));
            }
        }
        /// <summary>
        /// Deep copy: the clone gets its own collection of cloned catalogs, so adding, removing or
        /// editing catalogs on the clone leaves the original untouched.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies Units_system and the reference to the original collection;
            // that shared reference is replaced a few lines below.
            UnitsM unitsM = (UnitsM)this.MemberwiseClone();
            var clonedCatalogs = new ObservableCollection<UnitsCatalogM>();
            foreach (var catalog in UnitsCatalogs)
            {
                // The cast assumes each catalog's Clone returns a UnitsCatalogM, or it throws
                // InvalidCastException; a null entry in the collection throws
                // NullReferenceException here.
                clonedCatalogs.Add((UnitsCatalogM)catalog.Clone());
            }
            // Assigned through the property setter, so the clone raises a change notification for
            // UnitsCatalogs while the original is not touched.
            unitsM.UnitsCatalogs = clonedCatalogs;
            return unitsM;
        }


    }
    /// <summary>
    /// Common data object
    /// </summary>
    public class CommonCalcReportM : BaseM
    {
        /// <summary>
        /// String fields here start as empty strings and the double fields start at 0, so a new row
        /// reads as blank with zero price and quantity.
        /// </summary>
        private string uid = string.Empty;
        /// <summary>
        /// Row uid 
        /// </summary>
        public string Uid
        {
            get { return uid; }
            set
            {
                SetProperty(ref uid, value);
                OnPropertyChanged(nameof(Uid));
            }
        }
        private string catalogId = string.Empty;
        /// <summary>
        /// Catalogs UId
        /// </summary>
        public string CatalogId
        {
            get { return catalogId; }
            set
            {
                SetProperty(ref catalogId, value);
                OnPropertyChanged(nameof(CatalogId));
            }
        }
        private string units = string.Empty;
        /// <summary>
        /// Unit name
        /// </summary>
        public string Units
        {
            get { return units; }
            set
            {
                SetProperty(ref units, value);
                OnPropertyChanged(nameof(Units));
            }
        }

        private double unitPrice;
        /// <summary>
        /// Price per unit item
        /// </summary>
        public double UnitPrice
        {
            get { return unitPrice; }
            set
            {
                SetProperty(ref unitPrice, value);
                OnPropertyChanged(nameof(UnitPrice));
            }
        }

        private double qty;
        /// <summary>
        /// Quantity of items
        /// </summary>
        public double Qty
        {
            get { return qty; }
            set
            {
                SetProperty(ref qty, value);
                OnPropertyChanged(nameof(Qty));
            }
        }

        /// <summary>
        /// Stored exactly as assigned; nothing in this class derives it from UnitPrice and Qty, so
        /// callers must keep the three consistent themselves.
        /// </summary>
        private double totalPrice;
        /// <summary>
        /// Total sum 
        /// </summary>
        public double TotalPrice
        {
            get { return totalPrice; }
            set
            {
                SetProperty(ref totalPrice, value);
                OnPropertyChanged(nameof(TotalPrice));
            }
        }

        private string description = string.Empty;
        /// <summary>
        /// Material name or type
        /// </summary>
        public string Description
        {
            get { return description; }
            set
            {
                SetProperty(ref description, value);
                OnPropertyChanged(nameof(Description));
            }
        }

        private string itemCategoryName = string.Empty;
        /// <summary>
        /// Material category name
        /// </summary>
        public string ItemCategoryName
        {
            get { return itemCategoryName; }
            set
            {
                SetProperty(ref itemCategoryName, value);
                OnPropertyChanged(nameof(ItemCategoryName));
            }
        }
        /// <summary>
        /// Defaults to 0 until a caller assigns an instance id.
        /// </summary>
        private long instId;
        public long InstId
        {
            get { return instId; }
            set
            {
                SetProperty(ref instId, value);
                OnPropertyChanged(nameof(InstId));
            }
        }
        /// <summary>
        /// Unlike the string fields above, this and the following string fields have no
        /// initializer, so they read as null until set.
        /// </summary>
        private string unitDekelValue;
        /// <summary>
        /// Value of Dekel measurement of height on unit (the piece of stairs in Dekel like minimum and maximum length per piece).
        /// The Units should be used are for three first items
        /// Standard for the piece of staircase 145-170, 595, 28-30 → The first name is for description of the  height of the piece should not be less then 145mm and no more then 170mm. The second name is for description of the width of the stair should not be less then 595mm. And the last number 28-30 is for slopes of the parts of stairs. The lowest should not be less then 28cm (along 28cm has length of stair) and no more than 30cm (along 30cm has length of stair).
        /// </summary>
        public string UnitDekelValue
        {
            get { return unitDekelValue; }
            set
            {
                SetProperty(ref unitDekelValue, value);
                OnPropertyChanged(nameof(UnitDekelValue));
            }
        }
        /// <summary>
        /// Null until assigned, like the remaining Revit-related fields of this row.
        /// </summary>
        private string inst_Category_Name;
        /// <summary>
        /// Inst_Category_Name
        /// </summary>
        public string Inst_Category_Name
        {
            get { return inst_Category_Name; }
            set
            {
                SetProperty(ref inst_Category_Name, value);
                OnPropertyChanged(nameof(Inst_Category_Name));
            }
        }
        private string type_FamilyName;
        /// <summary>
        /// Type_FamilyName
        /// </summary>
        public string Type_FamilyName
        {
            get { return type_FamilyName; }
            set
            {
                SetProperty(ref type_FamilyName, value);
                OnPropertyChanged(nameof(Type_FamilyName));
            }
        }
        private string type_Name;
        /// <summary>
        /// Type_Name
        /// </summary>
        public string Type_Name
        {
            get { return type_Name; }
            set
            {
                SetProperty(ref type_Name, value);
                OnPropertyChanged(nameof(Type_Name));
            }
        }
        /// <summary>
        /// Room_name and Room_number are strings, so a room number is kept as text and is never
        /// parsed here.
        /// </summary>
        private string room_name;
        /// <summary>
        /// Room_name
        /// </summary>
        public string Room_name
        {
            get { return room_name; }
            set
            {
                SetProperty(ref room_name, value);
                OnPropertyChanged(nameof(Room_name));
            }
        }
        private string room_number;
        /// <summary>
        /// Room_number
        /// </summary>
        public string Room_number
        {
            get { return room_number; }
            set
            {
                SetProperty(ref room_number, value);
                OnPropertyChanged(nameof(Room_number));
            }
        }
    }
    /// <summary>
    /// Export/Import excel object confog
    /// </summary>
    public class ExcelConfigurationM : BaseM, ICloneable
    {
        /// <summary>
        /// For export
        /// </summary>
        public int IndexShit { get; set; }
        /// <summary>
        /// For import
        /// </summary>
        public int StartRow { get; set; }
        /// <summary>
        /// For export/import
        /// </summary>
        public int MaxAmountColumns { get; set; }

        /// <summary>
        /// For export/import
        /// </summary>
        public int ItemId { get; set; }
        /// <summary>
        /// For export/import
        /// </summary>
        public int Description { get; set; }
        /// <summary>
        /// For export/import
        /// </summary>
        public int Unit { get; set; }
        /// <summary>
        /// For export/import
        /// </summary>
        public int Quantity { get; set; } = -1;
        /// <summary>
        /// For export/import
        /// </summary>
        public int Price { get; set; } = -1;

        /// <summary>
        /// The only member of this class with change notification; the other settings are plain
        /// auto-properties, where Quantity and Price default to -1 and the rest default to 0.
        /// </summary>
        private int itemCategoryName;
        /// <summary>
        /// For export/import
        /// </summary>
        public int ItemCategoryName
        {
            get { return itemCategoryName; }
            set
            {
                SetProperty(ref itemCategoryName, value);
                OnPropertyChanged(nameof(ItemCategoryName));
            }
        }

        /// <summary>
        /// A shallow copy is enough for the members declared here because they are all ints, so the
        /// clone's settings change independently of the original's.
        /// </summary>
        public object Clone()
        {
            ExcelConfigurationM excelConfigurationM = (ExcelConfigurationM)this.MemberwiseClone();
            return excelConfigurationM;
        }
    }
    /// <summary>
    /// Mapping rule object
    /// </summary>
    public class MappingRulesM : BaseM
    {

    }
    /// <summary>
    /// Related element object
    /// </summary>
    public class RuleElementM : BaseM
    {
        /// <summary>
        /// The three names start empty and together give a category, family and type triple for a
        /// catalog element.
        /// </summary>
        private string categoryName = string.Empty;
        /// <summary>
        /// Catalog Element related Category Name
        /// </summary>
        public string CategoryName
        {
            get { return categoryName; }
            set
            {
                SetProperty(ref categoryName, value);
                OnPropertyChanged(nameof(CategoryName));
            }
        }
        private string familyName = string.Empty;
        /// <summary>
        /// Catalog Element related Family Name
        /// </summary>

        public string FamilyName
        {
            get { return familyName; }
            set
            {
                SetProperty(ref familyName, value);
                OnPropertyChanged(nameof(FamilyName));
            }
        }
        private string typeName = string.Empty;
        /// <summary>
        /// Catalog Element related Type Name
        /// </summary>
        public string TypeName
        {
            get { return typeName; }
            set
            {
                SetProperty(ref typeName, value);
                OnPropertyChanged(nameof(TypeName));
            }
        }

    }
    /// <summary>
    /// Catalog related element object
    /// </summary>
    public class CatalogElementM : BaseM
    {
        /// <summary>
        /// Links a catalog by its uid to one of its elements; all three values are strings that
        /// start empty.
        /// </summary>
        private string catalogUid = string.Empty;
        /// <summary>
        /// Catalog UId
        /// </summary>
        public string CatalogUid
        {
            get { return catalogUid; }
            set
            {
                SetProperty(ref catalogUid, value);
                OnPropertyChanged(nameof(CatalogUid));
            }
        }
        private string catalogElementId = string.Empty;
        /// <summary>
        /// Element UId
        /// </summary>
        public string CatalogElementId
        {
            get { return catalogElementId; }
            set
            {
                SetProperty(ref catalogElementId, value);
                OnPropertyChanged(nameof(CatalogElementId));
            }
        }

        /// <summary>
        /// The calculation value is held as text, so any numeric use must parse it elsewhere.
        /// </summary>
        private string calculationElementValue = string.Empty;
        /// <summary>
        /// Value for calculation
        /// </summary>
        public string CalculationElementValue
        {
            get { return calculationElementValue; }
            set
            {
                SetProperty(ref calculationElementValue, value);
                OnPropertyChanged(nameof(CalculationElementValue));
            }
        }
    }
    /// <summary>
    /// Selected Element from Revit architecture data object
    /// </summary>
    public class RvtSelectedElmntM : BaseM
    {
        /// <summary>
        /// Inst_UId and RvtCmdType are auto-properties that raise no notification; Inst_UId starts
        /// null and RvtCmdType starts at the enum's default value.
        /// </summary>
        public string Inst_UId { get; set; }
        public Utils.RvtCmdType RvtCmdType { get; set; }
        private string categoryName = string.Empty;
        /// <summary>
        /// Category-Name
        /// </summary>
        public string CategoryName
        {
            get { return categoryName; }
            set
            {
                SetProperty(ref categoryName, value);
                OnPropertyChanged(nameof(CategoryName));
            }
        }
        private string familyName = string.Empty;
        /// <summary>
        /// Family-Name
        /// </summary>
        public string FamilyName
        {
            get { return familyName; }
            set
            {
                SetProperty(ref familyName, value);
                OnPropertyChanged(nameof(FamilyName));
            }
        }
        private string typeName = string.Empty;
        /// <summary>
        /// Type-Name
        /// </summary>
        public string TypeName
        {
            get { return typeName; }
            set
            {
                SetProperty(ref typeName, value);
                OnPropertyChanged(nameof(TypeName));
            }
        }
    }
    /// <summary>
    /// One row of a rule calculation list, where TypeItem decides whether the row takes a
    /// parameter, an operator or a scalar value.
    /// </summary>
    public class RuleCalcListItem : BaseM
    {
        /// <summary>
        /// The four selected-index properties are plain auto-properties that default to 0 and raise
        /// no change notification.
        /// </summary>
        public int TheSelectedIndex { get; set; }
        public int TheSelectedTypeIndex { get; set; }
        public int TheSelectedParamIndex { get; set; }
        public int TheSelectedActionIndex { get; set; }


        /// <summary>
        /// The constructor replaces this initial collection with the caller's instance, so rows
        /// built from the same collection share it and see each other's changes to it.
        /// </summary>
        private ObservableCollection<ParameterM> paramColl = new ObservableCollection<ParameterM>();
        /// <summary>
        /// Starts as a fresh ParameterM rather than null, so bindings to its members have an object
        /// to read before a parameter is chosen.
        /// </summary>
        private ParameterM rvtParameter = new ParameterM();
        /// <summary>
        /// The three choices match the first three strings tested in SetEnableControlsByTypeItem;
        /// the "None" branch there is reached only if a caller supplies an item with that text.
        /// </summary>
        private ObservableCollection<StaticTypeItem> staticTypeColl = new ObservableCollection<StaticTypeItem>()
        {
                new StaticTypeItem(){StaticType = "Parameter" },
                new StaticTypeItem(){StaticType = "Action" },
                new StaticTypeItem(){StaticType = "Scalar" },
        };
        /// <summary>
        /// Starts true, and nothing in this class changes it; only callers do.
        /// </summary>
        private bool isEnabledCmbBoxUnits = true;
        private string txtScalarBox = string.Empty;
        /// <summary>
        /// Starts null, so all three visibility flags stay false until TypeItem is first assigned.
        /// </summary>
        private StaticTypeItem typeItem;
        /// <summary>
        /// A null argument is stored as-is. Each row gets its own new operator collection, so
        /// selecting an operator in one row does not change another row's list.
        /// </summary>
        public RuleCalcListItem(ObservableCollection<ParameterM> paramColl) 
        {
            this.paramColl = paramColl;
            this.staticActionColl = new ObservableCollection<StaticTypeItem>(GetAvailableOperators());
        }
        /// <summary>
        /// Parameters collection of each Catalog Calculation element
        /// </summary>
        public ObservableCollection<ParameterM> ParametersColl
        {
            get { return paramColl; }
            set
            {
                SetProperty(ref paramColl, value);
                OnPropertyChanged(nameof(ParametersColl));
            }
        }
        /// <summary>
        /// Revit parameter object
        /// </summary>
        public ParameterM RvtParameter
        {
            get { return rvtParameter; }
            set
            {
                SetProperty(ref rvtParameter, value);
                OnPropertyChanged(nameof(RvtParameter));
            }
        }
        public ObservableCollection<StaticTypeItem> StaticTypeColl
        {
            get { return staticTypeColl; }
            set
            {
                SetProperty(ref staticTypeColl, value);
                OnPropertyChanged(nameof(StaticTypeColl));
            }
        }
        public bool IsEnabledCmbBoxUnits 
        {
            get { return isEnabledCmbBoxUnits; }
            set 
            {
                SetProperty(ref isEnabledCmbBoxUnits, value);
                OnPropertyChanged(nameof(IsEnabledCmbBoxUnits));
            }
        }
        /// <summary>
        /// All three flags default to false; inside this class only SetEnableControlsByTypeItem
        /// changes them, though the public setters let callers change them too.
        /// </summary>
        private bool isVisibleActionCmbBox;
        private bool isVisibleParamCmbBox;
        private bool isVisibleScalarBox;

        public bool IsVisibleActionCmbBox
        {
            get { return isVisibleActionCmbBox; }
            set 
            {
                SetProperty(ref isVisibleActionCmbBox, value);
                OnPropertyChanged(nameof(IsVisibleActionCmbBox));
            }
        }
        public bool IsVisibleParamCmbBox
        {
            get { return isVisibleParamCmbBox; }
            set
            {
                SetProperty(ref isVisibleParamCmbBox, value);
                OnPropertyChanged(nameof(IsVisibleParamCmbBox));
            }
        }
        public bool IsVisibleScalarBox
        {
            get { return isVisibleScalarBox; }
            set
            {
                SetProperty(ref isVisibleScalarBox, value);
                OnPropertyChanged(nameof(IsVisibleScalarBox));
            }
        }

        /// <summary>
        /// Besides storing the value, assigning TypeItem updates the three visibility flags to
        /// match the chosen type.
        /// </summary>
        public StaticTypeItem TypeItem
        {

            get { return typeItem; }
            set 
            {
                SetProperty(ref typeItem, value);
                OnPropertyChanged(nameof(TypeItem));
                // Called after the notification and on every assignment, whatever SetProperty did
                // with the value, so reassigning the same item re-applies its flags.
                SetEnableControlsByTypeItem(value);

            }
        }

        /// <summary>
        /// Has no initializer; it is filled in the constructor, which is the only constructor.
        /// </summary>
        private ObservableCollection<StaticTypeItem> staticActionColl;
        public ObservableCollection<StaticTypeItem> StaticActionColl 
        {
            get { return staticActionColl; }
            set 
            {
                SetProperty(ref staticActionColl, value);
                OnPropertyChanged(nameof(StaticActionColl));
            }

        }
        /// <summary>
        /// Wraps each operator string from CatalogHelper in a StaticTypeItem, keeping the order of
        /// that list.
        /// </summary>
        private List<StaticTypeItem> GetAvailableOperators()
        {
            return Utils.CatalogHelper.GetAvailableOperators().ConvertAll(x => new StaticTypeItem { StaticType = x });
        }
        /// <summary>
        /// The Scalar value
        /// </summary>
        public string TxtScalarBox
        {
            get { return txtScalarBox; }
            set
            {
                SetProperty(ref txtScalarBox, value);
                OnPropertyChanged(nameof(TxtScalarBox));
            }
        }
        /// <summary>
        /// Starts as an item with an empty StaticType, so no operator is selected on a new row.
        /// </summary>
        private StaticTypeItem staticActionItem = new StaticTypeItem();
        public StaticTypeItem StaticActionItem
        {
            get { return staticActionItem; }
            set { SetProperty(ref staticActionItem, value); OnPropertyChanged(nameof(StaticActionItem)); }
        }
        /// <summary>
        /// Defaults to false, and nothing in this class sets it.
        /// </summary>
        private bool isVisibleDltBtn;
        public bool IsVisibleDltBtn
        {
            get { return isVisibleDltBtn; }
            set { SetProperty(ref isVisibleDltBtn, value); OnPropertyChanged(nameof(IsVisibleDltBtn)); }
        }

        /// <summary>
        /// Shows exactly one input for the three known types; for example, "Action" gives param
        /// false, action true and scalar false. The comparisons are case-sensitive, so a value such
        /// as "action" or any other unknown text leaves all flags as they were. A null StaticType
        /// throws on the first Equals call.
        /// </summary>
        private void SetEnableControlsByTypeItem(StaticTypeItem typeItem)
        {
            // A null selection returns early and keeps the previous visibility.
            if (typeItem == null) return;
            if (typeItem.StaticType.Equals("Parameter")) 
            {
                IsVisibleParamCmbBox = true;
                IsVisibleActionCmbBox = false;
                IsVisibleScalarBox = false;
            }
            else if (typeItem.StaticType.Equals("Action"))
            {
                IsVisibleParamCmbBox = false;
                IsVisibleActionCmbBox = true;
                IsVisibleScalarBox = false;
            }
            else if (typeItem.StaticType.Equals("Scalar"))
            {
                IsVisibleParamCmbBox = false;
                IsVisibleActionCmbBox = false;
                IsVisibleScalarBox = true;
            }
            else if (typeItem.StaticType.Equals("None"))
            {
                // "None" hides all three inputs instead of leaving the previous ones showing.
                IsVisibleParamCmbBox = false;
                IsVisibleActionCmbBox = false;
                IsVisibleScalarBox = false;
            }
        }
    }
    /// <summary>
    /// Wraps one string label with change notification; it serves as both the type choices and the
    /// operator choices in RuleCalcListItem.
    /// </summary>
    public class StaticTypeItem : BaseM
    {
        private string staticType = string.Empty;
        public string StaticType
        {
            get { return staticType; }
            set
            {
                SetProperty(ref staticType, value);
                OnPropertyChanged(nameof(StaticType));
            }
        }
    }
    /// <summary>
    /// Revit parameter object
    /// </summary>
    public class ParameterM : BaseM 
    {
        /// <summary>
        /// Revit parameter object from Autodesk.Revit.DB
        /// </summary>
        public Autodesk.Revit.DB.Parameter RvtParameterObj { get; set; }
        /// <summary>
        /// Starts empty and is not set from RvtParameterObj here; callers fill it.
        /// </summary>
        private string paramName = string.Empty;
        /// <summary>
        /// Revit parameter name (or BuiltInParameter as string)
        /// </summary>
        public string ParameterName
        {
            get { return paramName; }
            set
            {
                SetProperty(ref paramName, value);
                OnPropertyChanged(nameof(ParameterName));
            }
        }
        private string strValue = string.Empty;
        /// <summary>
        /// Revit parameter StringValue is <see cref="Autodesk.Revit.DB.Parameter.AsValueString"/>
        /// </summary>
        public string StringValue
        {
            get { return strValue; }
            set
            {
                SetProperty(ref strValue, value);
                OnPropertyChanged(nameof(StringValue));
            }
        }
        /// <summary>
        /// Defaults to false, so a new ParameterM takes the Definition.Name path in
        /// GetBuiltInParameterName.
        /// </summary>
        private bool isBuiltInParameter;
        /// <summary>
        /// ture - BuiltInParameter else instance parameter
        /// </summary>
        public bool IsBuiltInParameter
        {
            get { return isBuiltInParameter; }
            set
            {
                SetProperty(ref isBuiltInParameter, value);
                OnPropertyChanged(nameof(IsBuiltInParameter));
            }
        }
        private string usingCondition = string.Empty;
        /// <summary>
        /// Yes - only Yes will be "ture"
        /// </summary>
        public string UsingCondition
        {
            get { return usingCondition; }
            set
            {
                SetProperty(ref usingCondition, value);
                OnPropertyChanged(nameof(UsingCondition));
            }
        }
        /// <summary>
        /// Backs Rvt_Mapping; GetBuiltInParameterName compares this value to "None" and "Scalar"
        /// ignoring case, and the empty default matches neither.
        /// </summary>
        private string strMapping = string.Empty;
        /// <summary>
        /// NoMapping||Yes - only Yes will be "ture"
        /// </summary>
        public string Rvt_Mapping
        {
            get { return strMapping; }
            set
            {
                SetProperty(ref strMapping, value);
                OnPropertyChanged(nameof(Rvt_Mapping));
            }
        }
        /// <summary>
        /// Defaults to 0; this class only stores the converted value and does no conversion itself.
        /// </summary>
        private double convParamValue;
        /// <summary>
        /// Converted vaule as double
        /// </summary>
        public double ConvertParamValue
        {
            get { return convParamValue; }
            set
            {
                SetProperty(ref convParamValue, value);
                OnPropertyChanged(nameof(ConvertParamValue));
            }
        }
        /// <summary>
        /// For built-in parameters it returns the placeholder "None" or "Scalar" when Rvt_Mapping
        /// names one (in any case) and no Revit parameter is attached. Otherwise it looks up the
        /// enum member name for the parameter's element id. For example, mapping "scalar" with
        /// RvtParameterObj null gives "Scalar". Enum.GetName returns null when the id matches no
        /// member. A null RvtParameterObj outside the placeholder cases throws
        /// NullReferenceException, and so does a null Rvt_Mapping.
        /// </summary>
        public string GetBuiltInParameterName() 
        {
            if (IsBuiltInParameter) 
            {
                // The placeholders are returned only when no Revit parameter is attached; once
                // RvtParameterObj is set, the enum lookup wins even if the mapping says "None" or
                // "Scalar".
                if (Rvt_Mapping.Equals("None", StringComparison.OrdinalIgnoreCase) && RvtParameterObj == null)
                {
                    return "None";
                }
                else if (Rvt_Mapping.Equals("Scalar", StringComparison.OrdinalIgnoreCase) && RvtParameterObj == null)
                {
                    return "Scalar";
                }
                else
                    return Enum.GetName(typeof(Autodesk.Revit.DB.BuiltInParameter), this.RvtParameterObj.Id.Value);
            }
            else 
            {
                // Instance parameters ignore Rvt_Mapping and always need RvtParameterObj, since
                // the name comes from its definition.
                return this.RvtParameterObj.Definition.Name;
            }
        }

    }
}
