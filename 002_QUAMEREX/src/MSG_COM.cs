/*
 * Holds the user-facing texts as constants: the dialog title, the footer texts, warnings and info
 * messages. Several are composite format strings whose numbered placeholders the caller fills in.
 */
namespace QUAMEREX
{
    public static class MSG_COM
    {
        /// <summary>
        /// Both footer texts are HTML anchor elements rather than plain text, so they show as
        /// intended only where the markup is rendered.
        /// </summary>
        public const string MSG_DLG_FOOTER_INFO = @"<a href=""https://www.vendor.example/"">Please visit LorriTo Home Page for additional information</a>";
        public const string MSG_INFO_LOAD_IMAGE_DATA = @"Data image loaded to clipboard successfully";
        public const string MSG_DLG_FOOTER_WRN = @"<a href=""mailto:support@vendor.example?subject=LorriTo Revit ELVADEX Catalog application support case&body="">Ask for assistance</a>";
        public const string MSG_DLG_TITLE = "Revit LorriTo";
        public const string MSG_WRN_UNIT_CAT_EXIST_IN_RVT_ELMNT = "Can't add to this element";
        /// <summary>
        /// This and the next text are mirror cases for instance and type, and the embedded \n
        /// splits each over two lines.
        /// </summary>
        public const string MSG_WRN_UNIT_CAT_EXIST_IN_RVT_INST = "This catalog item could not be added to the selected element instnce.\nIt already exists in the selected element type";
        public const string MSG_WRN_UNIT_CAT_EXIST_IN_RVT_TYPE = "This catalog item could not be added to the selected element type.\nIt already exists in the selected element instnce";
        /// <summary>
        /// {0} takes the catalog id.
        /// </summary>
        public const string MSG_WRN_UNIT_CAT_NO_RVT_TYPE = "Unit type for catalog id {0} not defined";
        /// <summary>
        /// Three placeholders: string.Format throws a FormatException if fewer than three arguments
        /// are passed.
        /// </summary>
        public const string MSG_INFO_RVT_OBJ_UPDATED_SUCCES = "Revit object {0} | {1} | {2} | updated succesfully.";
        public const string MSG_WRN_NO_SELECTED_RVT_ELMNT = "You need select revit element(s)";
        public const string MSG_WRN_ONE_ELEMENT_SELECTION = "Please select only one elemnt.";
        public const string MSG_WRN_DECRYPT_CAT_TO_JSON = "Can not decrypt Catalog to Json";
        public const string MSG_WRN_ENCRYPT_JSON_TO_CAT = "Can not encrypt Json to Catalog";
        /// <summary>
        /// {0} takes the language that did not fit.
        /// </summary>
        public const string MSG_WRN_IMPORT_CAT = "Language ({0}) does not fit.";
        /// <summary>
        /// Both counts go into {0}.
        /// </summary>
        public const string MSG_INFO_EXPORT = "Exported {0} elements";
        public const string MSG_INFO_IMPORT = "Imported {0} elements";
    }
}
