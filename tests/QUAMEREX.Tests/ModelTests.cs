/*
 * Tests the editing models and helpers around catalogs. It covers unit catalogs that follow a
 * calculation type and a chosen Revit unit, Clone methods that copy nested models, text helpers
 * for buttons and name matching, and the active-view and report-time models. It also covers
 * instance lookup over dynamic objects and loading add-in DLLs with logging. The models are used
 * directly, and the instances for the lookup are ExpandoObjects holding only Symbol, Category and
 * Asset members.
 */
using System.Dynamic;
using QUAMEREX.DL.Models;
using QUAMEREX.Extensions;
using QUAMEREX.PL.Models;
using QUAMEREX.SL;
using QUAMEREX.Utils;
using static QUAMEREX.Utils.CatalogHelper;

namespace QUAMEREX.Tests;

public class UnitsCatalogTests
{
    /// <summary>
    /// Area units with two calculation units: m2 at index 0 and cm2 at index 1.
    /// </summary>
    private static UnitsRvtM AreaUnits() => new UnitsRvtM
    {
        Type = "Area",
        Calculation_units = { new CalculationUnitM { Uid = "m2" }, new CalculationUnitM { Uid = "cm2" } }
    };

    [Fact]
    public void UnitCatalogFollowsCalculationTypeAndChosenRevitUnit()
    {
        var units = new UnitsCatalogM { UnitsRvts = { AreaUnits(), new UnitsRvtM { Type = "Count" } } };
        // Weight gives two Revit units, with ids 2 and 3; Volume gives a single entry with
        // CalcType Empty.
        units.CalcType = CalcType.Weight;
        Assert.Equal(new[] { RateCalculateLoc.WightAp, RateCalculateLoc.WightBt }, units.CalculateRvtUnits.Select(u => u.UnitRvtName));
        Assert.Equal(new[] { 2, 3 }, units.CalculateRvtUnits.Select(u => u.Id));
        units.CalcType = CalcType.Volume;
        Assert.Equal(CalcType.Empty, Assert.Single(units.CalculateRvtUnits).CalcType);

        units.UnitsRvt = units.UnitsRvts[0];
        // Choosing a Revit unit type exposes that type's own calculation-unit list, the same
        // instance, and enables the choice of measurement.
        Assert.Same(units.UnitsRvts[0].Calculation_units, units.Calculation_units);
        Assert.True(units.IsUnits_measurements_Enable);
        // CalculationUnit is matched by Uid, so a new object with Uid cm2 selects index 1; an
        // unknown Uid leaves the previous index in place.
        units.CalculationUnit = new CalculationUnitM { Uid = "cm2" };
        Assert.Equal(1, units.CatalogInfoSelectedIndex);
        units.CalculationUnit = new CalculationUnitM { Uid = "none" };
        Assert.Equal(1, units.CatalogInfoSelectedIndex);
        // The Count type has no calculation units, so the choice of measurement is turned off.
        units.UnitsRvt = units.UnitsRvts[1];
        Assert.False(units.IsUnits_measurements_Enable);

        Assert.Equal(new[] { "m2", "cm2" }, units.GetRvtCalcUnitsByCatType("Area").Select(u => u.Uid));
        // The type name must match exactly; lower-case area finds nothing and throws.
        Assert.ThrowsAny<Exception>(() => units.GetRvtCalcUnitsByCatType("area"));
    }

    [Fact]
    public void ClonesCopyTheirCollectionsAndNestedModels()
    {
        var units = new UnitsCatalogM { UnitsRvts = { AreaUnits() } };
        units.UnitsRvt = units.UnitsRvts[0];
        units.CalculationUnit = units.Calculation_units[1];
        // Clone makes a new Calculation_units list with new elements and keeps the selected unit
        // and index, but the UnitsRvts list is shared with the original.
        var copy = (UnitsCatalogM)units.Clone();
        Assert.NotSame(units.Calculation_units, copy.Calculation_units);
        Assert.NotSame(units.Calculation_units[0], copy.Calculation_units[0]);
        Assert.Equal(("cm2", 1), (copy.CalculationUnit.Uid, copy.CatalogInfoSelectedIndex));
        Assert.Same(units.UnitsRvts, copy.UnitsRvts);

        var info = new CatalogInfoM { Name = "Main", CatalogFullPath = Path.Combine("cat", "main.json"), Units = new UnitsM { UnitsCatalogs = { units } } };
        info.CatalogConfiguration.CatalogUnitDefinitions.Add(new CatalogUnitDefinition { UnitValue = "m2" });
        var infoCopy = (CatalogInfoM)info.Clone();
        // CatalogFileName is the file name taken from CatalogFullPath.
        Assert.Equal(("Main", "main.json"), (infoCopy.Name, infoCopy.CatalogFileName));
        Assert.NotSame(info.Units.UnitsCatalogs[0], infoCopy.Units.UnitsCatalogs[0]);
        Assert.NotSame(info.CatalogConfiguration.ExcelConfiguration, infoCopy.CatalogConfiguration.ExcelConfiguration);
        // Unit definitions are copied deeply: changing the copy leaves the original at m2.
        infoCopy.CatalogConfiguration.CatalogUnitDefinitions[0].UnitValue = "kg";
        Assert.Equal("m2", info.CatalogConfiguration.CatalogUnitDefinitions[0].UnitValue);

        var definitions = new List<CatalogUnitDefinition> { new CatalogUnitDefinition { UnitValue = "m" } };
        // The list Clone extension copies each element, and CalcTypeUid keeps its default
        // Empty.EmptyUidStr when it is not set.
        var definitionsCopy = definitions.Clone();
        Assert.NotSame(definitions[0], definitionsCopy[0]);
        Assert.Equal((Empty.EmptyUidStr, "m"), (definitionsCopy[0].CalcTypeUid, definitionsCopy[0].UnitValue));

        var settings = new AppSettingsM { ActiveCatalog = { Uid = "cat" }, IsRTL = true };
        var settingsCopy = (AppSettingsM)settings.Clone();
        Assert.NotSame(settings.ActiveCatalog, settingsCopy.ActiveCatalog);
        Assert.Equal(("cat", true), (settingsCopy.ActiveCatalog.Uid, settingsCopy.IsRTL));
        // CatalogsRootPath is the Catalogs folder under CatalogHelper.AssemblyDirectory.
        Assert.Equal(Path.Combine(CatalogHelper.AssemblyDirectory, "Catalogs"), settings.CatalogsRootPath);
    }
}

public class HelperTests
{
    [Fact]
    public void ButtonTextIsCutOrCentredPerLine()
    {
        // Text longer than the button keeps its first 18 characters and gets ..., 21 characters in
        // all: "Calculate quantities now" becomes "Calculate quantiti...".
        Assert.Equal("Calculate quantiti...", "Calculate quantities now".NormalizeButtonCmdText());
        Assert.Equal("123456789012345678...", "123456789012345678901".NormalizeButtonCmdText());
        // Text split at \r\n drops blank lines and centres each line in 21 characters: Catalog (7
        // characters) gets 7 spaces on each side and A gets 10. A bare \n does not split, so "Line
        // one\nLine two" (17 characters) is padded as one line with 2 spaces on each side.
        Assert.Equal("       Catalog       \r\n          A          ", "Catalog\r\n\r\nA".NormalizeButtonCmdText());
        Assert.Equal("  Line one\nLine two  ", "Line one\nLine two".NormalizeButtonCmdText());
    }

    [Fact]
    public void SmallHelpers()
    {
        // CompareStr is true when the argument contains the receiver, ignoring case, so swapping
        // the two strings changes the result.
        Assert.True("wall".CompareStr("Basic WALL"));
        Assert.False("Basic WALL".CompareStr("wall"));

        var view = new ActiveViewDocument(Path.Combine("proj", "b.rvt"), "Level 1");
        // The document name is the file name of the path. IsEqual compares paths with case and
        // ignores the view name, and null gives false.
        Assert.Equal(("b.rvt", "b"), (view.GetDocName(), view.GetDocNameWithoutExtension()));
        Assert.True(view.IsEqual(new ActiveViewDocument(Path.Combine("proj", "b.rvt"), "Level 2")));
        Assert.False(view.IsEqual(new ActiveViewDocument(Path.Combine("proj", "B.rvt"), "Level 1")));
        Assert.False(view.IsEqual(null));

        var times = new CalcReportStartEndTimeM();
        // Before UpdateStartTime the start time is DateTime's minimum value.
        Assert.Equal("0001-01-01-00:00:00", times.GetStartTime(SD.APP_CALCULATED_REPORT_TIME_FORMAT));
        times.UpdateStartTime();
        times.UpdateEndTime();
        // The start is stamped before the end, so it is never later, and the end time holds the
        // current time rather than the minimum.
        Assert.True(DateTime.Parse(times.GetStartTime("o")) <= DateTime.Parse(times.GetEndTime("o")));
        Assert.NotEqual("0001", times.GetEndTime("yyyy"));

        // CreateDefault ignores the values on its receiver and returns fixed defaults.
        var defaults = new AppSettings { IsRTL = true, BrowserFontSize = 20 }.CreateDefault();
        Assert.Equal((false, 12.0, GetRvtElementsRule.visible_elements, true), (defaults.IsRTL, defaults.BrowserFontSize, defaults.SelectionType, defaults.IsOnSelectShowOrSelectElements));
    }

    /// <summary>
    /// Imitates an instance object: a Symbol with UniqueId, FamilyName, Name and Category.Name, and
    /// an Asset whose UniqueId is the value the lookup returns.
    /// </summary>
    private static dynamic Instance(string typeUid, string category, string family, string type, string assetUid)
    {
        dynamic symbol = new ExpandoObject();
        symbol.UniqueId = typeUid;
        symbol.FamilyName = family;
        symbol.Name = type;
        symbol.Category = new ExpandoObject();
        symbol.Category.Name = category;
        dynamic instance = new ExpandoObject();
        instance.Symbol = symbol;
        instance.Asset = new ExpandoObject();
        instance.Asset.UniqueId = assetUid;
        return instance;
    }

    [Fact]
    public void InstanceIsFoundByTypeUidThenByNames()
    {
        var all = new List<object> { Instance("t-1", "Walls", "Basic", "Generic", "i-1"), Instance("t-2", "Doors", "Single", "0915", "i-2") };
        // The type Uid is matched first, ignoring case, so T-2 finds t-2 and the names are not
        // needed.
        Assert.Equal("i-2", CatalogHelper.FindElementInstIdByTypeId(all, "T-2", "", "", ""));
        // When no Uid matches, category, family and type names are compared without case; if any
        // of them differs, the result is an empty string.
        Assert.Equal("i-1", CatalogHelper.FindElementInstIdByTypeId(all, "gone", "walls", "BASIC", "generic"));
        Assert.Equal("", CatalogHelper.FindElementInstIdByTypeId(all, "gone", "Walls", "Basic", "Other"));
    }
}

public class DllHelperTests
{
    /// <summary>
    /// Records each message with its level so the test can check what DllHelper logged.
    /// </summary>
    private class Log : ILogSrv
    {
        public readonly List<string> Lines = new List<string>();
        public void INF(string msg) => Lines.Add("INF " + msg);
        public void WRN(string msg) => Lines.Add("WRN " + msg);
        public void ERR(string msg, bool sendClientMsg = false) => Lines.Add("ERR " + msg);
        public void FAT(string msg) => Lines.Add("FAT " + msg);
        public void DBG(string msg) => Lines.Add("DBG " + msg);
    }

    /// <summary>
    /// Checks whether an assembly whose manifest module has this file name is loaded in the current
    /// domain.
    /// </summary>
    private static bool Loaded(string file) => AppDomain.CurrentDomain.GetAssemblies().Any(a => a.ManifestModule.Name == file);

    [Fact]
    public void AddInDllsLoadFromTheAddInFolder()
    {
        var log = new Log();
        Assert.False(Loaded("App.StringDecoding.dll"));
        // A DLL from the add-in folder loads without any log line.
        DllHelper.Load("App.StringDecoding.dll", log);
        Assert.True(Loaded("App.StringDecoding.dll"));
        Assert.Empty(log.Lines);

        // Loading QUAMEREX.dll logs one warning that starts with the file name, and a missing file
        // logs an error.
        DllHelper.Load("QUAMEREX.dll", log);
        Assert.StartsWith("WRN QUAMEREX.dll", Assert.Single(log.Lines));
        DllHelper.Load("Missing.dll", log);
        Assert.StartsWith("ERR ", log.Lines[1]);

        // LoadFullPpath takes no log and does not throw here, so a missing file adds nothing to
        // the lines.
        DllHelper.LoadFullPpath(Path.Combine(CatalogHelper.AssemblyDirectory, "Missing.dll"));
        Assert.Equal(2, log.Lines.Count);
        DllHelper.PrintAllLoadedAssemblies(log);
        // Each loaded assembly is logged at debug level by its module name.
        Assert.Contains(log.Lines, l => l.StartsWith("DBG Assembly: QUAMEREX.dll"));
    }
}
