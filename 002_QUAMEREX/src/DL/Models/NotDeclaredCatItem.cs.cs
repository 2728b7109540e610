using QUAMEREX.DL.Models.CalcSettings;
using QUAMEREX.Utils;

namespace QUAMEREX.DL.Models
{
    /// <summary>
    /// One element that has no declared catalog data, with its instance and type identifiers and
    /// the catalog element linked to it.
    /// </summary>
    public class NotDeclaredCatItem
    {
        /// <summary>
        /// Категория
        /// </summary>
        public string Inst_Category_Name { get; set; }

        public string Type_FamilyName { get; set; }

        /// <summary>
        /// Имя типа
        /// </summary>
        public string Type_Name { get; set; }

        public long Inst_Id { get; set; }

        public string Inst_UId { get; set; }

        public string Type_Uid { get; set; }

        /// <summary>
        /// Комманда трансфера данных,
        /// передача в Ревит(transfer data from external data bases and reload in revi)
        /// или чтение(read) данных из ревит
        /// </summary>
        public RvtCmdType RvtCmdType { get; set; }

        /// <summary>
        /// Элемент каталога
        /// </summary>
        public CatalogElement CatalogElement { set; get; }

        /// <summary>
        /// Every field is taken as given; no argument is checked for null.
        /// </summary>
        public NotDeclaredCatItem(
            string inst_Category_Name,
            string type_FamilyName,
            string type_Name,
            long inst_Id,
            string inst_UId,
            string type_Uid,
            RvtCmdType rvtCmdType,
            CatalogElement catalogElement)
        {
            Inst_Category_Name = inst_Category_Name;
            Type_FamilyName = type_FamilyName;
            Type_Name = type_Name;
            Inst_Id = inst_Id;
            CatalogElement = catalogElement;
            RvtCmdType = rvtCmdType;
            Inst_UId = inst_UId;
            Type_Uid = type_Uid;
        }
    }
}
