/*
 * Tests the formula path: the stored text of a CatalogElement, the editor rows that
 * Mapper.MapToRuleCalcItems builds from it, the expressions RvtMapHelper builds from those rows,
 * and the quantity computed from parameter values. Text is cut into tokens of kind Parameter,
 * Action or Scalar. The tokens become rows bound to the ParameterM objects that supply names and
 * values, and the rows are written back out as display, calculation and stored text.
 * CatalogHelper.SplitFormulaToActions splits stored text into the kinds A, Operator, Operand and
 * Number. A parameter whose condition does not evaluate to true counts as zero in the quantity.
 */
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using QUAMEREX.DL.Models;
using QUAMEREX.DL.Models.CalcSettings;
using QUAMEREX.PL.Models;
using QUAMEREX.Utils;

namespace QUAMEREX.Tests;

public class FormulaTests
{
    /// <summary>
    /// One Area parameter; its converted value is what the calculation text puts in place of its
    /// name.
    /// </summary>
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

        // Each token is a pair of kind and text, and the brackets around a parameter name are
        // stripped.
        List<string[]> tokens = element.GetCalculationElementColl();
        Assert.Equal(new[] { "Parameter|Area", "Action|*", "Scalar|2" }, tokens.Select(t => t[0] + "|" + t[1]));

        List<RuleCalcListItem> rows = Mapper.MapToRuleCalcItems(tokens, paramColl);
        Assert.Equal(3, rows.Count);
        // The parameter row points at the same ParameterM object held in the collection.
        Assert.Same(paramColl[0], rows[0].RvtParameter);
        Assert.Equal("*", rows[1].StaticActionItem.StaticType);
        // Only the first row hides its delete button.
        Assert.Equal(new[] { false, true, true }, rows.Select(r => r.IsVisibleDltBtn));

        // The three builders differ in content and spacing: the display text shows bare names, the
        // calculation text puts in the value 12.5, and the stored text keeps names in brackets so
        // it can be parsed again.
        Assert.Equal(" Area  *  2 ", RvtMapHelper.BuildForShowMathExpression(rows));
        Assert.Equal("12.5  *  2 ", RvtMapHelper.BuildForCalculationMathExpression(rows));
        string output = RvtMapHelper.BuildForOutputMathExpression(rows);
        Assert.Equal(" [Area] *  2 ", output);
        // CalcValue evaluates the calculation text: 12.5 * 2 = 25.
        Assert.Equal(25, RvtMapHelper.CalcValue(rows));
        Assert.Equal(25, RvtMapHelper.CalculateMathExpression("12.5 * 2"));

        var actions = CatalogHelper.SplitFormulaToActions(output, paramColl);
        // Stored text splits into a second set of kind names: A for a parameter, then Operator and
        // Number.
        Assert.Equal(new[] { "A|Area", "Operator|*", "Number|2" }, actions.Select(t => t[0] + "|" + t[1]));
    }
}

public class FormulaRuleTests
{
    /// <summary>
    /// Returns each token of a formula as kind|text for compact comparison.
    /// </summary>
    private static string[] Kinds(string formula) =>
        new CatalogElement("cat", "A-1", formula).GetCalculationElementColl().Select(t => t[0] + "|" + t[1]).ToArray();

    [Fact]
    public void FormulaTokensAreSplitAtSpacesAndOperators()
    {
        // Even without spaces the formula is cut at its operator into three tokens.
        Assert.Equal(new[] { "Scalar|2", "Action|*", "Scalar|3" }, Kinds("2*3"));
        Assert.Equal(new[] { "Parameter|Net Area", "Action|*", "Scalar|2" }, Kinds("[Net Area] * 2"));
        // A bracketed name is one token even when its text holds an operator ("or", "-").
        Assert.Equal(new[] { "Parameter|Floor Area", "Action|*", "Parameter|Wall-Height" }, Kinds(" [Floor Area] * [Wall-Height] "));
        // A two-character operator such as <= stays one token.
        Assert.Equal(new[] { "Parameter|A", "Action|<=", "Parameter|B" }, Kinds("[A]<=[B]"));
        // Word operators such as MOD are tokens too, mixed with symbol operators: 1-2 gives three
        // tokens, then come MOD and 3.
        Assert.Equal(new[] { "Scalar|1", "Action|-", "Scalar|2", "Action|MOD", "Scalar|3" }, Kinds("1-2 MOD 3"));
        // An empty formula gives no tokens.
        Assert.Empty(Kinds(""));
        // The stored text is padded with one space on each side.
        Assert.Equal(" [A] ", new CatalogElement("cat", "A-1", "[A]").CalculationElementValue);
        // A formula without top-level spaces is one token, cut at its operators.
        Assert.Equal(new[] { "2", "*", "3" }, CatalogHelper.SplitAtPositions("2*3"));
        // An operator word in lower case is cut where it stands.
        Assert.Equal(new[] { "Parameter|Area", "Action|mod", "Scalar|2" }, Kinds("[Area]mod 2"));
        // A rest that holds no operator ends the cutting; the plain word is dropped.
        Assert.Equal(new[] { "Scalar|2", "Action|*" }, Kinds("2*X"));
    }

    [Fact]
    public void EmptyFormulaStartsWithOneRowAndUnknownParametersAreDropped()
    {
        var paramColl = new ObservableCollection<ParameterM> { new ParameterM { ParameterName = "Area" } };
        // With no tokens the editor still starts with one row, a Parameter row that shows its
        // parameter list.
        var start = Assert.Single(Mapper.MapToRuleCalcItems(new List<string[]>(), paramColl));
        Assert.Equal("Parameter", start.TypeItem.StaticType);
        Assert.True(start.IsVisibleParamCmbBox);
        // For a quantity formula the first row is a Unit row whose unit list is disabled.
        var unitRow = Assert.Single(Mapper.MapToRuleCalcItems(new List<string[]>(), paramColl, isQuantity: true));
        Assert.Equal("Unit", unitRow.TypeItem.StaticType);
        Assert.False(unitRow.IsEnabledCmbBoxUnits);
        Assert.Empty(CatalogHelper.SplitFormulaToActions("", paramColl));

        // Height is not in the parameter collection, so its row is dropped; only the action row
        // remains, with its text in upper case.
        var rows = Mapper.MapToRuleCalcItems(new List<string[]> { new[] { "Parameter", "Height" }, new[] { "Action", "mod" } }, paramColl);
        Assert.Equal("MOD", Assert.Single(rows).StaticActionItem.StaticType);
    }

    [Fact]
    public void BuiltInParametersAreWrittenByTheirBuiltInName()
    {
        var area = new ParameterM
        {
            ParameterName = "Area",
            IsBuiltInParameter = true,
            ConvertParamValue = 4,
            RvtParameterObj = new Autodesk.Revit.DB.Parameter(BuiltInParameter.HOST_AREA_COMPUTED, "Area", StorageType.Double, UnitTypeId.SquareMeters),
        };
        var paramColl = new ObservableCollection<ParameterM> { area };
        // The token names the parameter by its built-in enum name, and the row still binds to the
        // ParameterM called Area that wraps that built-in parameter.
        var rows = Mapper.MapToRuleCalcItems(new List<string[]> { new[] { "Parameter", "HOST_AREA_COMPUTED" }, new[] { "Action", "^" }, new[] { "Scalar", "2" } }, paramColl);

        // The stored text uses the built-in name, not Area, and the value 4 squared gives 16.
        Assert.Equal(" [HOST_AREA_COMPUTED] ^  2 ", RvtMapHelper.BuildForOutputMathExpression(rows));
        Assert.Equal(16, RvtMapHelper.CalcValue(rows));
        Assert.Equal(new[] { "A|HOST_AREA_COMPUTED", "Operator|^", "Number|2" },
            CatalogHelper.SplitFormulaToActions(" [Area] ^ 2 ", paramColl).Select(t => t[0] + "|" + t[1]));
        // The one-parameter formula that BuildRuleElementWithOneParam writes has no spaces.
        Assert.Equal(new[] { "A|HOST_AREA_COMPUTED" }, CatalogHelper.SplitFormulaToActions("[Area]", paramColl).Select(t => t[0] + "|" + t[1]));
        // = is classed as Operand, not as Operator.
        Assert.Equal(new[] { "A|HOST_AREA_COMPUTED", "Operand|=", "Number|4" },
            CatalogHelper.SplitFormulaToActions(" [Area] = 4 ", paramColl).Select(t => t[0] + "|" + t[1]));
    }

    [Fact]
    public void EvaluationErrorsGiveZeroInCalcValueAndThrowInCalculateMathExpression()
    {
        var rows = Mapper.MapToRuleCalcItems(new List<string[]> { new[] { "Scalar", "2" }, new[] { "Action", "/" } }, new ObservableCollection<ParameterM>());
        // A trailing operator makes the expression invalid: CalcValue turns the failure into 0,
        // while CalculateMathExpression lets the exception escape.
        Assert.Equal(0, RvtMapHelper.CalcValue(rows));
        Assert.ThrowsAny<Exception>(() => RvtMapHelper.CalculateMathExpression("2 /"));
        // (7 MOD 4) / 2 = 3 / 2 = 1.5, so MOD is applied before the division here; 7 MOD (4 / 2)
        // would give 1.
        Assert.Equal(1.5, RvtMapHelper.CalculateMathExpression("7 MOD 4 / 2"));
    }
}

public class QuantityTests
{
    /// <summary>
    /// Builds an element from formula text and adds one Parameter per tuple, holding its value as
    /// text and a condition that decides whether the value counts.
    /// </summary>
    private static CatalogElement Element(string formula, params (string name, string value, string condition)[] parameters)
    {
        var element = new CatalogElement("cat", "A-1", formula);
        foreach (var (name, value, condition) in parameters)
            element.Parameters.Add(new DL.Models.CalcSettings.Parameter(name, false, condition) { _value = value });
        return element;
    }

    [Fact]
    public void QuantityComesFromParameterValuesWhoseConditionHolds()
    {
        // Both conditions hold (3 > 2), so 12.5 * 3 + 1 = 38.5.
        Assert.Equal(38.5, Element("[Area] * [Height] + 1", ("Area", "12.5", "TRUE"), ("Height", "3", "[Height] > 2")).GetCalculationElementValue());
        Assert.Equal(25, Element(" [Floor Area] * 2 ", ("Floor Area", "12.5", "TRUE")).GetCalculationElementValue());
        // Whole numbers do not wrap at 2^31.
        Assert.Equal(9000000000, Element("[Length] * [Width] * [Height]", ("Length", "12000", "TRUE"), ("Width", "3000", "TRUE"), ("Height", "250", "TRUE")).GetCalculationElementValue());
        // 100000 * 100000 = 10^10 is also past the 32-bit limit of 2,147,483,647 and still comes
        // back exact, as does 12000 * 3000 * 250 = 9,000,000,000 above.
        Assert.Equal(1E+10, RvtMapHelper.CalculateMathExpression("100000 * 100000"));
        // Exponent notation is read as a number: 1E-05 * 2^1 = 2E-05.
        Assert.Equal(2E-05, RvtMapHelper.CalculateMathExpression("1E-05 * 2 ^ 1"));
    }

    [Fact]
    public void ParameterWhoseConditionFailsCountsAsZero()
    {
        // Lower-case true is accepted, but 3 > 5 fails, so Height counts as 0 and the result is
        // 12.5 * 0 + 1 = 1.
        Assert.Equal(1, Element("[Area] * [Height] + 1", ("Area", "12.5", "true"), ("Height", "3", "[Height] > 5")).GetCalculationElementValue());
        Assert.Equal(0, Element("[Area]", ("Area", "12.5", "FALSE")).GetCalculationElementValue());
        // A condition that is FALSE, cannot be parsed, is empty or is not a comparison makes the
        // value 0 instead of throwing.
        Assert.Equal(0, Element("[Area]", ("Area", "12.5", "[Area] >")).GetCalculationElementValue());
        Assert.Equal(0, Element("[Area]", ("Area", "12.5", "")).GetCalculationElementValue());
        Assert.Equal(0, Element("[Area]", ("Area", "12.5", "[Area] + 1")).GetCalculationElementValue());
        // A formula with no parameters is evaluated as it stands; an empty formula gives 0.
        Assert.Equal(2.5, Element("2.5").GetCalculationElementValue());
        Assert.Equal(0, Element("").GetCalculationElementValue());
        // A parameter named in the formula but missing from the element's list throws instead of
        // counting as 0.
        Assert.ThrowsAny<Exception>(() => Element("[Missing] * 2").GetCalculationElementValue());
    }
}
