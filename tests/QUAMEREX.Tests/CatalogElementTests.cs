/*
 * Checks the catalog data that the add-in keeps on Revit elements as JSON text, the RvtData list
 * helpers, and the mapping rules that tie catalog entries to wall types. The JSON tests pass each
 * string from one call into the next, as it would sit on an element, and Ids flattens a result to
 * uid/id=value pairs so that order and letter case show in one assertion. The mapping tests build
 * one wall type and one wall, and each has a double parameter with a unit beside one that the
 * filters leave out.
 */
using Autodesk.Revit.DB;
using QUAMEREX.DL.Models;
using QUAMEREX.DL.Models.CalcSettings;
using QUAMEREX.PL.Models;
using QUAMEREX.SL;
using QUAMEREX.Utils;

namespace QUAMEREX.Tests;

public class CatalogElementJsonTests
{
    private static string Ids(string json) =>
        string.Join(",", CatalogElement.GetCatElmntColl(json).Select(e => e.CatalogUid + "/" + e.CatalogElementId + "=" + e.CalculationElementValue.Trim()));

    [Fact]
    public void CatalogElementsKeptAsJsonOnAnElement()
    {
        string json = CatalogElement.UpdateRvtColl(new CatalogElement("c1", "A", "[Area]"), new List<CatalogElement>());
        json = CatalogElement.UpdateRvtColl(new CatalogElement("c2", "B", "2"), CatalogElement.GetCatElmntColl(json));
        Assert.Equal("c1/A=[Area],c2/B=2", Ids(json));
        // Lookups match uid and id without regard to case, so C2/b finds the stored c2/B.
        Assert.Equal("2", CatalogElement.GetCatElmntById(json, "C2", "b").CalculationElementValue.Trim());
        Assert.True(CatalogElement.GetCatElmntById(json, "c1", "B").IsBlank());
        Assert.True(CatalogElement.GetCatElmntById("", "c1", "A").IsBlank());
        // Removal by id ignores case too, so "a" drops c1/A.
        Assert.Equal("c2/B=2", Ids(CatalogElement.RemoveCatElement("a", json)));
    }

    [Fact]
    public void UpdatesReplaceMatchesDropBlanksAndRemoveAcrossCatalogs()
    {
        var current = new List<CatalogElement> { new("c1", "A", "1"), new("c1", "B", "2"), new(), new("c1", "C", "3") };
        // The single-element overload drops the blank entry and the case-insensitive match c1/B,
        // then appends the new element last with its own casing, so C1/b=20 follows c1/C.
        Assert.Equal("c1/A=1,c1/C=3,C1/b=20", Ids(CatalogElement.UpdateRvtColl(new CatalogElement("C1", "b", "20"), current)));

        current = new List<CatalogElement> { new("c1", "A", "1"), new("c1", "B", "2"), new() };
        var forAdd = new List<CatalogElement> { new("c1", "B", "99"), new("c2", "D", "4") };
        // The list overload keeps only the ids in forAdd: c1/A goes, c1/B keeps its stored 2
        // rather than 99, c2/D=4 is added, and the blank entry goes as well.
        Assert.Equal("c1/B=2,c2/D=4", Ids(CatalogElement.UpdateRvtColl(forAdd, current)));

        string json = JsonSrv.App.WriteStr(new List<CatalogElement> { new("c1", "A", "1"), new("c2", "A", "2"), new("c2", "B", "3"), new() });
        // Removal by id reaches across catalogs: both c1/A and c2/A go, and the blank entry goes
        // with them.
        Assert.Equal("c2/B=3", Ids(CatalogElement.RemoveCatElement("A", json)));
        Assert.Empty(CatalogElement.GetCatElmntColl(null));
    }

    [Fact]
    public void RvtDataListsAndAttachedDataText()
    {
        var list = new List<RvtData>();
        list.AddNewItemIfNotContain("b");
        list.AddNewItemIfNotContain("a");
        // Not added, because "a" is already there and the check ignores case.
        list.AddNewItemIfNotContain("A");
        list.Sort();
        Assert.Equal(new[] { "a", "b" }, list.Select(d => d.ItemId));
        list.RemoveItem("B");
        list.RemoveItem("missing");
        Assert.Equal("a", Assert.Single(list).ItemId);
        // A null argument sorts before any item, and an argument that is not an RvtData throws
        // ArgumentException with the message checked below.
        Assert.Equal(1, list[0].CompareTo(null));
        Assert.Equal("ID_5368", Assert.Throws<ArgumentException>(() => list[0].CompareTo("a")).Message);

        var attached = new RvtAttachedData { RvtDatas = list };
        Assert.Equal("a", JsonSrv.App.ReadStr<List<RvtData>>(attached.ToString()).Single().ItemId);
    }
}

public class MappingRuleTests
{
    private static (Element inst, ElementType type) WallWithParameters()
    {
        var doc = new Document();
        var walls = new Category { Id = new ElementId(-2000011L), Name = "Walls" };
        var type = doc.Add(new ElementType { Name = "Generic", FamilyName = "Basic Wall", Category = walls });
        type.Parameters.Add(new Autodesk.Revit.DB.Parameter("Thickness", StorageType.Double, UnitTypeId.Meters));
        type.Parameters.Add(new Autodesk.Revit.DB.Parameter("Mark", StorageType.String));
        var inst = doc.Add(new Element { Name = "Wall 1", Category = walls });
        inst.Parameters.Add(new Autodesk.Revit.DB.Parameter(BuiltInParameter.HOST_AREA_COMPUTED, "Area", StorageType.Double, UnitTypeId.SquareMeters));
        inst.Parameters.Add(new Autodesk.Revit.DB.Parameter("Count", StorageType.Double));
        inst.ChangeTypeId(type.Id);
        return (inst, type);
    }

    [Fact]
    public void RuleBuiltFromOneParameterIsAddedOncePerType()
    {
        var (inst, type) = WallWithParameters();
        // Parameters[0] is the built-in Area parameter, so the formula names it by its
        // BuiltInParameter name, HOST_AREA_COMPUTED, while the type's Thickness is named by its
        // definition name; both are padded with one space on each side.
        var rule = CatalogHelper.BuildRuleElementWithOneParam(inst, type, inst.Parameters[0], "cat", "A-1");
        rule.IsElementType = true;
        rule.RvtTypeUID = type.UniqueId;
        Assert.Equal(("Walls", "Basic Wall", "Generic"), (rule.CategoryName, rule.FamilyName, rule.TypeName));
        var element = rule.GetCatalogElement("cat", "A-1");
        Assert.Equal(" [HOST_AREA_COMPUTED] ", element.CalculationElementValue);
        Assert.True(element.Parameters.Single().IsBuiltInParameter);
        Assert.Equal(" [Thickness] ", CatalogHelper.BuildRuleElementWithOneParam(inst, type, type.Parameters[0], "cat", "A-2")
            .CatalogElements.Single().CalculationElementValue);

        var rules = new MappingRules();
        rules.TryAddRuleElementType(rule);
        rules.TryAddRuleElementType(new RuleElement("Walls", "Basic Wall", "Generic", type.UniqueId.ToUpper()) { IsElementType = true });
        rules.TryAddRuleElementType(new RuleElement("Walls", "Basic Wall", "", "other") { IsElementType = true });
        // The second rule repeats the first's names with its uid upper-cased and is not added; the
        // third, with no type name and another uid, is added.
        Assert.Equal(2, rules.RuleElements.Count);
        // A family rule with the same uid does not block a type rule.
        var family = new MappingRules { RuleElements = { new RuleElement("Walls", "Basic Wall", "", type.UniqueId) } };
        family.TryAddRuleElementType(rule);
        Assert.Equal(2, family.RuleElements.Count);
        Assert.True(rule.GetCatalogElement("cat", "missing").IsBlank());
        // Here the catalog uid is compared with case, unlike CatalogElement.GetCatElmntById, so
        // "CAT" finds nothing.
        Assert.True(rule.GetCatalogElement("CAT", "A-1").IsBlank());
    }

    [Fact]
    public void PossibleParametersAreDoublesWithUnitsInstanceFirst()
    {
        var (inst, type) = WallWithParameters();
        // Only double parameters with a unit are offered, the instance's before the type's: Mark
        // is a string and Count has no unit.
        Assert.Equal(new[] { "Area", "Thickness" }, CatalogHelper.GetPossibleParams(type, inst).Select(p => p.Definition.Name));
        var units = new List<CalculationUnitM> { new CalculationUnitM { Uid = "u1", Rvt_mapping_per_version = "METERS" } };
        // With a unit list, a parameter's unit must also have its type catalog string among the
        // mappings: Thickness is in meters, which gives METERS, and is kept, while Area is in
        // squareMeters, which gives SQUARE_METERS, and is not.
        Assert.Equal(new[] { "Thickness" }, CatalogHelper.GetPossibleParams(units, type, inst).Select(p => p.Definition.Name));
    }
}
