/*
 * Represents one catalog entry, made of a catalog id, an element id, a calculation string and a
 * list of Parameter objects. The entry can turn its calculation string into tagged tokens, or into
 * a number once it has put parameter values in place of the placeholders. The static helpers read
 * a list of entries from its stored string form with App.ReadStr and write it back with
 * App.WriteStr. They find, merge, replace and remove entries by the catalog id and element id
 * pair, comparing both without case.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics;
using MathEval;
using static QUAMEREX.SL.JsonSrv;
using QUAMEREX.Utils;
using static QUAMEREX.Utils.CatalogHelper;

namespace QUAMEREX.DL.Models.CalcSettings;

public class CatalogElement
{
    /// <summary>
    /// ID каталога
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _catalogUid = string.Empty;
    public string CatalogUid { get => _catalogUid; set => _catalogUid = value; }

    /// <summary>
    /// ID элемента каталога
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _catalogElementId = string.Empty;
    public string CatalogElementId { get => _catalogElementId; set => _catalogElementId = value; }

    /// <summary>
    /// Строчка расчета. Обрабатывается следующим образом
    /// '[123]' - параметр, значение которого подставляется при расчете
    /// '123' - значение
    /// </summary>
    private string _calculationElementValue = string.Empty;
    public string CalculationElementValue
    {
        get
        {
            // The getter pads the stored text on each read, so the field keeps the raw value while
            // every caller in this class (the tokenizer, the evaluator, IsBlank) sees the padded
            // form.
            return MoveOperatorFromElement(_calculationElementValue);
        }
        set
        {
            _calculationElementValue = value;
        }
    }

    private string MoveOperatorFromElement(string calcElementValue)
    {
        // Empty text is returned as is, so IsBlank still treats it as empty, and the index lookups
        // below never run on a zero-length string.
        if (calcElementValue.Length == 0)
            return calcElementValue;
        // A space is added at each end only if one is missing, for example "[a]+1" becomes " [a]+1
        // ".
        if (calcElementValue[0] != ' ')
            calcElementValue = calcElementValue.Insert(0, " ");

        if (calcElementValue[calcElementValue.Length - 1] != ' ')
            calcElementValue = calcElementValue.Insert(calcElementValue.Length, " ");

        return calcElementValue.Replace("-NaN", "NA");
    }

    /// <summary>
    /// Параметры - Значения из параметров раскрываются далее
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Parameter> _parameters = new List<Parameter>();
    public List<Parameter> Parameters { get => _parameters; set => _parameters = value; }

    /// <summary>
    /// Получаем строки в виде Коллекции
    /// </summary>
    /// <returns></returns>
    public List<string[]> GetCalculationElementColl()
    {
        var result = new List<string[]>();
        // Each piece is turned into a two-item array: the kind name first, then the text. Pieces
        // that match no branch are dropped.
        var elements = CatalogHelper.SplitAtPositions(this.CalculationElementValue);

        foreach (var element in elements)
        {
            if (element.Length == 0)
                continue;
            // For a bracketed piece the brackets are stripped, so "[Length]" gives the pair
            // (parameter kind, "Length").
            if (element.StartsWith("[") && element.EndsWith("]")) {
                var array = new string[2];
                array[0] = CatalogHelper.Parameter.CashName;
                array[1] = element.Substring(1, element.Length - 2);
                result.Add(array);
            } else if (element.Equals("-NaN")) {
                var array = new string[2];
                array[0] = Operator.CashName;
                array[1] = element.Substring(1, element.Length - 2);
                result.Add(array);
            }
            else {
                
                // A piece that does not parse as a decimal but holds an allowed operator is tagged
                // as an operator. One that parses as a decimal, using the current culture, is
                // tagged as a value.
                if (!decimal.TryParse(element, out var value) && element.IsElementContainAvailableOperator())
                {
                    var array = new string[2];
                    array[0] = Operator.CashName;
                    array[1] = element;
                    result.Add(array);
                }
                else if (decimal.TryParse(element, out value))
                {
                    var array = new string[2];
                    array[0] = Value.CashName;
                    array[1] = element;
                    result.Add(array);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Поиск параметра по имени
    /// </summary>
    /// <param name="parameterName"></param>
    /// <returns></returns>
    public Parameter? GetParameterByName(string parameterName) {
        // Matches the name without case and returns the first match, or null if none matches.
        return this.Parameters.Find(x => x.ParameterName.Equals(parameterName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Незаполненый ли объект
    /// </summary>
    /// <returns></returns>
    public bool IsBlank() {
        // Parameters are not looked at. An entry is blank only when all three strings are empty,
        // and the calculation string is checked through its padded getter.
        if(string.IsNullOrEmpty(this.CatalogUid)&&string.IsNullOrEmpty(this.CatalogElementId)&&string.IsNullOrEmpty(this.CalculationElementValue))
            return true;
        return false;
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="catalogUid"></param>
    /// <param name="catalogElementId"></param>
    /// <param name="calculationElementValue"></param>
    public CatalogElement(string catalogUid, string catalogElementId, string calculationElementValue)
    {
        CatalogUid = catalogUid;
        CatalogElementId = catalogElementId;
        CalculationElementValue = calculationElementValue;
    }

    /// <summary>
    /// Конструктор
    /// </summary>
    public CatalogElement()
    {
    }

    /// <summary>
    /// Получение значения
    /// </summary>
    /// <returns></returns>
    public double GetCalculationElementValue()
    {
        string calcValue = this.CalculationElementValue;
        // Each "[Name]" placeholder gets the parameter's value when its using condition holds, and
        // "0" when it does not. This Replace is case-sensitive, unlike GetParameterByName, and any
        // placeholder with no matching parameter stays in the text.
        foreach (var item in this.Parameters) {
            if(item.IsValidUsingCondition())
                calcValue = calcValue.Replace("[" + item.ParameterName + "]", item._value);
            else
                calcValue = calcValue.Replace("[" + item.ParameterName + "]", "0");
        }
        double result = 0;
        if (string.IsNullOrEmpty(calcValue))
            return 0;
        // Plain numbers return straight away, and double.TryParse accepts the padding spaces by
        // default. Anything else goes to Expression: with a = "3" and a true condition, " [a]*2 "
        // becomes " 3*2 " and evaluates to 6.
        if (double.TryParse(calcValue, out result))
            return result;
        else {
            var expr = new Expression(calcValue);
            expr.SetScale(20);
            return expr.Eval<double>();
        }
    }

    /// <summary>
    /// Получаем Элемент каталога из Всех Элементов каталога по ID
    /// </summary>
    /// <param name="strCatalogElementDataColl"></param>
    /// <param name="catUID"></param>
    /// <param name="catElmntId"></param>
    /// <returns></returns>
    public static CatalogElement GetCatElmntById(string strCatalogElementDataColl, string catUID, string catElmntId)
    {
        // If the input is empty or no entry matches both ids, a new blank entry is returned
        // instead of null, so callers can test the result with IsBlank.
        if (string.IsNullOrEmpty(strCatalogElementDataColl))
            return new CatalogElement();

        var result = App.ReadStr<List<CatalogElement>>(strCatalogElementDataColl);
        var element = result.Find(x => x.CatalogElementId.Equals(catElmntId, StringComparison.OrdinalIgnoreCase) && x.CatalogUid.Equals(catUID, StringComparison.OrdinalIgnoreCase));
        if (element == null)
            return new CatalogElement();
        return element;
    }

    /// <summary>
    /// Получаем Все Элементы каталога из строки
    /// </summary>
    /// <param name="strCatalogElementDataColl"></param>
    /// <returns></returns>
    public static List<CatalogElement> GetCatElmntColl(string strCatalogElementDataColl)
    {
        // A null read gives an empty list, and blank entries are removed before the list is
        // returned.
        var result = App.ReadStr<List<CatalogElement>>(strCatalogElementDataColl);
        if (result == null)
            return new List<CatalogElement>();
        result.RemoveAll(e=>e.IsBlank());
        return result;
    }

    private static string CreateStrCatResElmntColl(List<CatalogElement> _catalogElementDataColl)
    {
        // A null list is written as an empty string rather than passed to App.WriteStr.
        if (_catalogElementDataColl == null)
            return "";
        var result = App.WriteStr(_catalogElementDataColl);
        return result;
    }

    /// <summary>
    /// Обновляем 1 каталог
    /// </summary>
    /// <param name="catalogElement"></param>
    /// <returns></returns>
    public static string UpdateRvtColl(CatalogElement catalogElement, List<CatalogElement> catalogElementColl)
    {
        //update
        catalogElementColl.RemoveAll(e => e.IsBlank());
        // Blank entries are first removed from the caller's own list, which changes it. A match on
        // the same id pair is then removed, and the new entry is appended at the end, so a
        // replaced entry moves to the last position.
        var currentElement = catalogElementColl.Find(x => x.CatalogUid.Equals(catalogElement.CatalogUid, StringComparison.OrdinalIgnoreCase) && (x.CatalogElementId.Equals(catalogElement.CatalogElementId, StringComparison.OrdinalIgnoreCase)));
        if (currentElement == null)
            catalogElementColl.Add(catalogElement);
        else
        {
            catalogElementColl.Remove(currentElement);
            catalogElementColl.Add(catalogElement);
        }
        return CreateStrCatResElmntColl(catalogElementColl);
    }

    /// <summary>
    /// Only entries from forAddColl end up in the result, and an existing match on the same id pair
    /// is kept in place of the incoming one. For example, current {A, B} and incoming {B', C} give
    /// {B, C}, and A is dropped.
    /// </summary>
    public static string UpdateRvtColl(List<CatalogElement> forAddColl, List<CatalogElement> currentElementColl)
    {
        //update
        currentElementColl.RemoveAll(e => e.IsBlank());
        var currentElementCollTemp = new List<CatalogElement>();
        foreach (var catElforAdd in forAddColl)
        {
            var result = currentElementColl.Find(x => x.CatalogUid.Equals(catElforAdd.CatalogUid, StringComparison.OrdinalIgnoreCase) && (x.CatalogElementId.Equals(catElforAdd.CatalogElementId, StringComparison.OrdinalIgnoreCase)));
            if (result == null)
                currentElementCollTemp.Add(catElforAdd);
            else
            {
                currentElementCollTemp.Add(result);
            }
        }
        var robj = CreateStrCatResElmntColl(currentElementCollTemp);
        return robj;
    }

    public static string RemoveCatElement(string catElId, string strCatalogElementColl)
    {
        var catalogElementColl = GetCatElmntColl(strCatalogElementColl);
        // Removal goes by element id alone, without case, so matching entries are removed from
        // every catalog.
        catalogElementColl.RemoveAll(x => x.CatalogElementId.Equals(catElId, StringComparison.OrdinalIgnoreCase));
        return CreateStrCatResElmntColl(catalogElementColl);
    }
}
