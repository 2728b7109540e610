using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using QUAMEREX.DL.Models;
using QUAMEREX.DL.Models.CalcSettings;
using QUAMEREX.PL.Models;
using QUAMEREX.Utils;

namespace QUAMEREX.Tests;

public class FormulaTests
{
    private static ObservableCollection<ParameterM> AreaParam(double value) => new()
    {
        new ParameterM
        {
            ParameterName = "Area",
            ConvertParamValue = value,
            RvtParameterObj = new Autodesk.Revit.DB.Parameter("Area", StorageType.Double, UnitTypeId.SquareMeters),
        }
    };

    [Fact]
    public void StoredFormulaBecomesEditorRowsAndBack()
    {
        var paramColl = AreaParam(12.5);
        var element = new CatalogElement("cat", "A-1", "[Area] * 2");

        List<string[]> tokens = element.GetCalculationElementColl();
        Assert.Equal(new[] { "Parameter|Area", "Action|*", "Scalar|2" }, tokens.Select(t => t[0] + "|" + t[1]));

        List<RuleCalcListItem> rows = Mapper.MapToRuleCalcItems(tokens, paramColl);
        Assert.Equal(3, rows.Count);
        Assert.Same(paramColl[0], rows[0].RvtParameter);
        Assert.Equal("*", rows[1].StaticActionItem.StaticType);
        Assert.Equal(new[] { false, true, true }, rows.Select(r => r.IsVisibleDltBtn));

        Assert.Equal(" Area  *  2 ", RvtMapHelper.BuildForShowMathExpression(rows));
        Assert.Equal("12.5  *  2 ", RvtMapHelper.BuildForCalculationMathExpression(rows));
        string output = RvtMapHelper.BuildForOutputMathExpression(rows);
        Assert.Equal(" [Area] *  2 ", output);
        Assert.Equal(25, RvtMapHelper.CalcValue(rows));
        Assert.Equal(25, RvtMapHelper.CalculateMathExpression("12.5 * 2"));

        var actions = CatalogHelper.SplitFormulaToActions(output, paramColl);
        Assert.Equal(new[] { "A|Area", "Operator|*", "Number|2" }, actions.Select(t => t[0] + "|" + t[1]));
    }
}
