using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QUAMEREX.DL.Models.CalcSettings;

/// <summary>
/// Top-level container of mapping rules; LanguageType is kept as a marker for recognising a stored
/// data package as this class.
/// </summary>
public class MappingRules
{
    /// <summary>
    /// Значение для определения пакета данных как этого класса
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _languageType = string.Empty;
    public string LanguageType { get => _languageType; set => _languageType = value; }

    /// <summary>
    /// Rules
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<RuleElement> _ruleElements = new List<RuleElement>();
    public List<RuleElement> RuleElements { get => _ruleElements; set => _ruleElements = value; }

    /// <summary>
    /// Добавляем RuleType из Настроек
    /// </summary>
    /// <param name="model"></param>
    public void TryAddRuleElementType(RuleElement model) {
        // Only rules flagged IsElementType count as duplicates, compared by RvtTypeUID ignoring
        // case; a family rule with the same UID does not block adding a type rule.
        var element = RuleElements.Find(x => x.IsElementType && x.RvtTypeUID.Equals(model.RvtTypeUID, StringComparison.OrdinalIgnoreCase));
        if (element == null)
            RuleElements.Add(model);
    }
}
