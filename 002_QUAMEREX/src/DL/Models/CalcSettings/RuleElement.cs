using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QUAMEREX.DL.Models.CalcSettings;

/// <summary>
/// A rule for one building-model family or type, identified by RvtTypeUID, holding the catalog
/// items and formulas applied to it.
/// </summary>
public class RuleElement
{
    #region Properties
    /// <summary>
    /// Категория элемента Revit
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _categoryName = string.Empty;
    public string CategoryName { get => _categoryName; set => _categoryName = value; }

    /// <summary>
    /// Имя семейства Revit
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _familyName = string.Empty;
    public string FamilyName { get => _familyName; set => _familyName = value; }

    /// <summary>
    /// Имя типоразмера Revit
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _typeName = string.Empty;
    public string TypeName { get => _typeName; set => _typeName = value; }

    /// <summary>
    /// Основное свойсво для обработки данных
    /// Уникальный идентификатор семейства или типоразмера стену, пол, потолок, семейства или типоразмера
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _rvtTypeUID = string.Empty;
    public string RvtTypeUID { get => _rvtTypeUID; set => _rvtTypeUID = value; }

    /// <summary>
    /// Семейство или типоразмер?
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isElementType;
    public bool IsElementType { get => _isElementType; set => _isElementType = value; }

    /// <summary>
    /// Элементы Каталогов
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<CatalogElement> _catalogElements = new List<CatalogElement>();
    public List<CatalogElement> CatalogElements { get => _catalogElements; set => _catalogElements = value; }

    #endregion
    /// <summary>
    /// Получение Эелемента Каталога по его Id и UidCatalog
    /// </summary>
    /// <param name="catalogUid"></param>
    /// <param name="catalogElementId"></param>
    /// <returns></returns>
    public CatalogElement GetCatalogElement(string catalogUid, string catalogElementId)
    {
        var catElement = CatalogElements.Find(x => x.CatalogUid.Equals(catalogUid) && x.CatalogElementId.Equals(catalogElementId));
        if (catElement == null)
            return new CatalogElement();
        return catElement;
    }

    /// <summary>
    /// Пустой ли Uid типоразмера
    /// </summary>
    /// <returns></returns>
    public bool IsBlankUID() {
        if (string.IsNullOrEmpty(this.RvtTypeUID))
            return true;
        return false;
    }

    /// <summary>
    /// Пустой ли ElementType
    /// </summary>
    /// <returns></returns>
    public bool IsBlank()
    {
        if (string.IsNullOrEmpty(this.CategoryName) && string.IsNullOrEmpty(this.FamilyName) && string.IsNullOrEmpty(this.TypeName))
            return true;
        return false;
    }

    /// <summary>
    /// Принимает TypeName, CategoryName и FamilyName. Эти свойства служат для идентификации типа элемента
    /// </summary>
    /// <param name="categoryName"></param>
    /// <param name="familyName"></param>
    /// <param name="typeName"></param>
    /// <param name="rvtTypeUID"></param>
    public RuleElement(string categoryName, string familyName, string typeName, string rvtTypeUID)
    {
        CategoryName = categoryName;
        FamilyName = familyName;
        TypeName = typeName;
        RvtTypeUID = rvtTypeUID;
    }
    public RuleElement()
    {
    }
}
