/*
 * Holds a named parameter, a flag and a using condition, together with a runtime value that JSON
 * serialization skips. IsValidUsingCondition puts the value into the condition and evaluates it.
 * CatalogElement uses that result to choose between the parameter's value and "0".
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using MathEval;

namespace QUAMEREX.DL.Models.CalcSettings;

public class Parameter
{
    public Parameter(string parameterName, bool isBuiltInParameter, string usingCondition)
    {
        ParameterName = parameterName;
        IsBuiltInParameter = isBuiltInParameter;
        UsingCondition = usingCondition;
    }

    public Parameter()
    {
    }

    /// <summary>
    /// Parameter name
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _parameterName = string.Empty;
    public string ParameterName { get => _parameterName; set => _parameterName = value; }

    /// <summary>
    /// Параметр семейства или типоразмера?
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isBuiltInParameter;
    public bool IsBuiltInParameter { get => _isBuiltInParameter; set => _isBuiltInParameter = value; }

    /// <summary>
    /// Условие применения
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _usingCondition = string.Empty;
    public string UsingCondition { get => _usingCondition; set => _usingCondition = value; }


    public bool IsValidUsingCondition() {
        // With ParameterName "W", value "150" and condition "[W] > 100", the text evaluated is
        // "150 > 100". A literal TRUE or FALSE, in any case, is answered without evaluation, and
        // any exception from the expression gives false.
        string expr = this.UsingCondition.Replace("[" + this.ParameterName + "]", this._value);
        if (expr.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
            return true;
        if (expr.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
            return false;

        try {
            var exprToEval = new Expression(expr);
            return exprToEval.Eval<bool>();
        }
        catch {
            return false;
        }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _parameterValue = string.Empty;

    /// <summary>
    /// Newtonsoft skips this property when writing and reading, so a deserialized parameter starts
    /// with an empty value until the caller sets one.
    /// </summary>
    [JsonIgnore]
    public string _value { get => _parameterValue; set => _parameterValue = value; }

}
