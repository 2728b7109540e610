/*
 * Holds one result row as bindable properties: identifiers, catalog and unit data, prices and
 * quantity, a description and category, an inst id, type names, and room name and number. Each
 * property keeps a private backing field and, when set, passes it through SetProperty from BaseM
 * and then calls OnPropertyChanged with its own name.
 */
namespace QUAMEREX.PL.Models.DebugM
{
    public class Result1M : BaseM
    {
        #region Fields

        /// <summary>
        /// These first string fields start as empty strings, so their getters return an empty
        /// string rather than null before anything is set.
        /// </summary>
        private string uid = string.Empty;
        private string catalogId = string.Empty;
        private string units = string.Empty;
        /// <summary>
        /// Numeric fields start at zero until a value is assigned.
        /// </summary>
        private double unitPrice;
        private double qty;
        private double totalPrice;
        private string description = string.Empty;
        private string itemCategoryName = string.Empty;
        private long instId;
        /// <summary>
        /// From here down the string fields have no initializer, so their properties return null
        /// until set; bindings and callers must allow for that.
        /// </summary>
        private string unitDekelValue;
        private string inst_Category_Name;
        private string type_FamilyName;
        private string type_Name;
        private string room_name;
        private string room_number;

        #endregion Fields

        #region Properties

        public string Uid
        {
            get { return uid; }
            // SetProperty receives the field by reference; the following OnPropertyChanged names
            // the property explicitly, and every setter below repeats this two-step pattern.
            set { SetProperty(ref uid, value); OnPropertyChanged(nameof(Uid)); }
        }

        public string CatalogId
        {
            get { return catalogId; }
            set { SetProperty(ref catalogId, value); OnPropertyChanged(nameof(CatalogId)); }
        }

        public string Units
        {
            get { return units; }
            set { SetProperty(ref units, value); OnPropertyChanged(nameof(Units)); }
        }

        public double UnitPrice
        {
            get { return unitPrice; }
            set { SetProperty(ref unitPrice, value); OnPropertyChanged(nameof(UnitPrice)); }
        }

        public double Qty
        {
            get { return qty; }
            set { SetProperty(ref qty, value); OnPropertyChanged(nameof(Qty)); }
        }

        /// <summary>
        /// TotalPrice is stored on its own and is not derived here from UnitPrice and Qty; setting
        /// either of those leaves it unchanged.
        /// </summary>
        public double TotalPrice
        {
            get { return totalPrice; }
            set { SetProperty(ref totalPrice, value); OnPropertyChanged(nameof(TotalPrice)); }
        }

        public string Description
        {
            get { return description; }
            set { SetProperty(ref description, value); OnPropertyChanged(nameof(Description)); }
        }

        public string ItemCategoryName
        {
            get { return itemCategoryName; }
            set { SetProperty(ref itemCategoryName, value); OnPropertyChanged(nameof(ItemCategoryName)); }
        }

        /// <summary>
        /// InstId is a 64-bit integer, unlike the string identifiers above.
        /// </summary>
        public long InstId
        {
            get { return instId; }
            set { SetProperty(ref instId, value); OnPropertyChanged(nameof(InstId)); }
        }

        public string UnitDekelValue
        {
            get { return unitDekelValue; }
            set { SetProperty(ref unitDekelValue, value); OnPropertyChanged(nameof(UnitDekelValue)); }
        }

        public string Inst_Category_Name
        {
            get { return inst_Category_Name; }
            set { SetProperty(ref inst_Category_Name, value); OnPropertyChanged(nameof(Inst_Category_Name)); }
        }

        public string Type_FamilyName
        {
            get { return type_FamilyName; }
            set { SetProperty(ref type_FamilyName, value); OnPropertyChanged(nameof(Type_FamilyName)); }
        }

        public string Type_Name
        {
            get { return type_Name; }
            set { SetProperty(ref type_Name, value); OnPropertyChanged(nameof(Type_Name)); }
        }

        public string Room_name
        {
            get { return room_name; }
            set { SetProperty(ref room_name, value); OnPropertyChanged(nameof(Room_name)); }
        }

        public string Room_number
        {
            get { return room_number; }
            set { SetProperty(ref room_number, value); OnPropertyChanged(nameof(Room_number)); }
        }

        #endregion Properties
    }
}
