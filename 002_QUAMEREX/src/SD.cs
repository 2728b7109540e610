/*
 * Collects the shared constants: the relative data directories and catalog paths, a report time
 * format, and the extensible-storage schema id with its settings. A second namespace adds enums
 * whose Description attributes carry a display text for each member.
 */
namespace QUAMEREX
{
    public static class SD
    {
        /// <summary>
        /// Relative paths, so they are resolved against some base directory; the catalogs directory
        /// lies inside APP_DATA.
        /// </summary>
        public const string APP_CATALOG_DIR_NAME = @"APP_DATA\catalogs";
        public const string APP_DATA_DIR_NAME = "APP_DATA";

        /// <summary>
        /// The first path sits in the dev_data subfolder of catalogs, while the _R variant sits
        /// directly in APP_DATA.
        /// </summary>
        public const string APP_UNITS_RVT_CATALOG_PATH = @"APP_DATA\catalogs\dev_data\units_data_test.json";
        public const string APP_UNITS_RVT_CATALOG_PATH_R = @"APP_DATA\umapper.json";

        /// <summary>
        /// HH gives 24-hour hours, and the colons in the result cannot appear in a Windows file
        /// name.
        /// </summary>
        public const string APP_CALCULATED_REPORT_TIME_FORMAT = "yyyy-MM-dd-HH:mm:ss";    

        /// <summary>
        /// The extensible-storage schema that keeps catalog elements on Revit elements.
        /// RvtExtDataStoreCom reads the settings by member name.
        /// </summary>
        public const string APP_SCHEMA_UID = "e707b6ed-c36a-4a29-b217-2a0bf52d0a66";
        /// <summary>
        /// Typed as object and built as an anonymous type, so the compiler checks no member names
        /// here; renaming a member breaks its readers only at run time.
        /// </summary>
        public static readonly object APP_SCHEMA_SETTINGS = new
        {
            schemaName = "QuamerexCatalogElements",
            fieldName = "CatalogElements",
            fieldDoc = "Catalog elements of the element as JSON",
            vendorId = "QUAMEREX",
            schemaDescription = "Catalog elements attached to types and instances",
            APP_UID = "3300d660-b434-4f42-add2-89336189ba49"
        };
    }
}

namespace QUAMEREX.Utils
{
    /// <summary>
    /// Every Description repeats its member name except the one on get_all_project_elements, which
    /// has its own wording.
    /// </summary>
    public enum GetRvtElementsRule
    {
        [System.ComponentModel.Description("selected_project_elements")]
        selected_project_elements = 0,
        [System.ComponentModel.Description("selected_project_elements_as_element")]
        selected_project_elements_as_element = 1,
        [System.ComponentModel.Description("visible_elements")]
        visible_elements = 2,
        [System.ComponentModel.Description("all_project_elements")]
        all_project_elements = 3,
        [System.ComponentModel.Description("get_all_project_elements converted to elements info")]
        get_all_project_elements = 4,
        [System.ComponentModel.Description("all_project_elements_with_data")]
        all_project_elements_with_data = 5,
        [System.ComponentModel.Description("all_project_elements_without_data")]
        all_project_elements_without_data = 6,
        [System.ComponentModel.Description("selected_project_elements_without_filter")]
        selected_project_elements_without_filter = 7
    }

    /// <summary>
    /// The descriptions give readable column labels, and Not_Declared (5) marks a column as
    /// ignored.
    /// </summary>
    public enum ColumnTypeColl
    {
        [System.ComponentModel.Description("Item Id")]
        ItemId = 0,
        [System.ComponentModel.Description("Description")]
        Description = 1,
        [System.ComponentModel.Description("Unit")]
        Unit = 2,
        [System.ComponentModel.Description("Price")]
        Price = 3,
        [System.ComponentModel.Description("Item Category Name")]
        ItemCategoryName = 4,
        [System.ComponentModel.Description("Not Declared (ignored)")]
        Not_Declared = 5,
    }
}
