/*
 * Interface for a set of mapping rules that can be loaded, returned, extended and saved. A
 * RuleElement is found either by category, family and type name or by a type UID.
 */
using QUAMEREX.DL.Models.CalcSettings;

namespace QUAMEREX.SL
{
    public interface ICalcMapinRulesSrv
    {
        void LoadMapingFile();
        MappingRules GetMapingFile();      
        void SaveMappingRules();
        void AddNewRule(RuleElement ruleElement);
        RuleElement FindRuleElement(string categoryName, string familyName, string typeName);
        RuleElement FindRuleElementByTypeUID(string rvtTypeUID);
    }
}
