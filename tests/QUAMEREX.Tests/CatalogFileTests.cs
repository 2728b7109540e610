/*
 * Tests catalog data on disk and in memory: spreadsheet rows turned into TreeItem objects and unit
 * ids, catalog version checks, round trips through JsonSrv.App for JSON and encrypted files,
 * backup rotation by CatalogHelper.SaveToBackup, and the folder tree built for a catalog
 * directory. xUnit makes a fresh instance for each test, so the constructor creates a uniquely
 * named temporary folder and Dispose deletes it with everything inside it. Every file these tests
 * write goes under that folder.
 */
using System.Data;
using QUAMEREX.DL.Models;
using QUAMEREX.SL;
using QUAMEREX.Utils;

namespace QUAMEREX.Tests;

public class CatalogFileTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), "quamerex-" + Guid.NewGuid());

    public CatalogFileTests() => Directory.CreateDirectory(dir);
    public void Dispose() => Directory.Delete(dir, true);

    /// <summary>
    /// Builds a one-row DataTable with one unnamed column per cell, so a cell's position is its
    /// column index, which is what the numbers in ExcelConfiguration point at.
    /// </summary>
    private static DataRow Row(params object[] cells)
    {
        var table = new DataTable();
        foreach (var _ in cells)
            table.Columns.Add();
        return table.Rows.Add(cells);
    }

    [Fact]
    public void CatalogIsBuiltFromSpreadsheetRows()
    {
        var info = new CatalogInfo();
        // m2 is defined with Area before any row is read, so the first TryToAddUnits call gives it
        // id 0 and carries that CalcType over.
        info.CatalogConfiguration.CatalogUnitDefinitions.Add(new CatalogUnitDefinition { UnitValue = "m2", CalcType = CatalogHelper.CalcType.Area });
        var conf = new ExcelConfiguration { ItemId = 0, Description = 1, Unit = 2, Quantity = 3, Price = 4, ItemCategoryName = 5 };

        // The padded id cell " A-1 " is trimmed, the text cells for quantity and price are parsed
        // as numbers, and a parsed price sets IsPrice.
        var item = new TreeItem(Row(" A-1 ", "Plaster", "m2", "3", "12.5", "Walls"), conf);
        item.CatUnitId = info.TryToAddUnits(item.Unit);
        Assert.Equal(("A-1", "Plaster", 3, 12.5, true, "Walls"), (item.ItemId, item.Description, item.Quantity, item.Price, item.IsPrice, item.ItemCategoryName));

        // Unit lookup ignores case: M2 finds the existing id 0, while kg is new and gets the next
        // id, 1, with CalcType Empty because no definition names it.
        Assert.Equal(0, info.TryToAddUnits("M2"));
        Assert.Equal(1, info.TryToAddUnits("kg"));
        Assert.Equal(CatalogHelper.CalcType.Area, info.FindeUnitCatalogById(0).CalcType);
        Assert.Equal(CatalogHelper.CalcType.Empty, info.FindeUnitCatalogById(1).CalcType);
        // An id with no unit gives null rather than throwing.
        Assert.Null(info.FindeUnitCatalogById(7));
        info.Units.CatalogUnits.Add(new UnitsCatalog(5, "t"));
        // GetNewId gives one past the largest id, not the count: with ids 0, 1 and 5 present it
        // returns 6.
        Assert.Equal(6, info.Units.GetNewId());
    }

    [Fact]
    public void OptionalColumnsBadPriceAndShortRows()
    {
        // No Quantity, Price or ItemCategoryName column is configured, so those keep their
        // defaults.
        var item = new TreeItem(Row("A-1", "Plaster", "m2", "3", "abc", "Walls"), new ExcelConfiguration { ItemId = 0, Description = 1, Unit = 2 });
        Assert.Equal((0, 0.0, false, ""), (item.Quantity, item.Price, item.IsPrice, item.ItemCategoryName));

        // Unit column 7 and category column 9 lie past the five cells, the quantity cell is empty
        // and the price is the text abc; all of them fall back to empty text, 0 and IsPrice false
        // without an exception.
        item = new TreeItem(Row("A-1", "Plaster", "m2", "", "abc"), new ExcelConfiguration { ItemId = 0, Description = 1, Unit = 7, Quantity = 3, Price = 4, ItemCategoryName = 9 });
        Assert.Equal(("", 0, 0.0, false, ""), (item.Unit, item.Quantity, item.Price, item.IsPrice, item.ItemCategoryName));

        // A quantity that is not a whole number is left at 0, as a bad price is, and the row still builds.
        item = new TreeItem(Row("A-1", "Plaster", "m2", "2.5", "12"), new ExcelConfiguration { ItemId = 0, Description = 1, Unit = 2, Quantity = 3, Price = 4 });
        Assert.Equal((0, 12.0, true), (item.Quantity, item.Price, item.IsPrice));
    }

    [Fact]
    public void NewerCatalogNeedsSameUidAndLaterDate()
    {
        // A newer catalog needs the same Uid, compared without case, and a strictly later
        // CreatedDate; an equal date, another Uid or an earlier date give false.
        var current = new CatalogInfo { Uid = "cat", CreatedDate = "2024-01-01" };
        Assert.True(current.IsNewerCatalog(new CatalogInfo { Uid = "CAT", CreatedDate = "2024-03-01" }));
        Assert.False(current.IsNewerCatalog(new CatalogInfo { Uid = "cat", CreatedDate = "2024-01-01" }));
        Assert.False(current.IsNewerCatalog(new CatalogInfo { Uid = "other", CreatedDate = "2024-03-01" }));
        Assert.False(current.IsNewerCatalog(new CatalogInfo { Uid = "cat", CreatedDate = "2023-12-31" }));
    }

    /// <summary>
    /// Reverses the text, so the file holds no plain JSON.
    /// </summary>
    private class ReversingEncryption : IEncryptionSrv
    {
        /// <summary>
        /// Reversing twice restores the text, so encrypt and decrypt undo each other; the
        /// string-key methods are never reached by this test's encrypted-file calls.
        /// </summary>
        public string EncryptCatalog(string strFileData) => new string(strFileData.Reverse().ToArray());
        public string DecryptCatalog(string strFileData) => new string(strFileData.Reverse().ToArray());
        public string EncryptString(string strEncryptData, string salt, string initialVector, string password) => throw new NotSupportedException();
        public string DecryptString(string strDecryptData, string salt, string initialVector, string password) => throw new NotSupportedException();
    }

    [Fact]
    public void JsonFilesRoundTrip()
    {
        var catalog = new Catalog { CatalogInfo = { Uid = "cat", Name = "Main" }, Data = { new TreeItem { ItemId = "A-1", Unit = "m2", Children = { new TreeItem { ItemId = "A-1.1" } } } } };
        catalog.CatalogInfo.Units.CatalogUnits.Add(new UnitsCatalog(3, "m2", CatalogHelper.CalcType.Area) { DisplayName = "Square metres" });
        string file = Path.Combine(dir, "cat.json");
        Assert.True(JsonSrv.App.Write(catalog, file));
        var read = JsonSrv.App.Read<Catalog>(file);
        // The nested child survives the round trip, while the Unit set on the item reads back
        // empty.
        Assert.Equal(("cat", "A-1.1", ""), (read.CatalogInfo.Uid, read.Data[0].Children[0].ItemId, read.Data[0].Unit));
        var unit = read.CatalogInfo.Units.CatalogUnits.Single();
        Assert.Equal((3, "m2", CatalogHelper.CalcType.Area, "Square metres"), (unit.id, unit.UnitValue, unit.CalcType, unit.DisplayName));

        string settingsFile = Path.Combine(dir, "settings.json");
        JsonSrv.App.Write(new AppSettings { SelectionType = GetRvtElementsRule.all_project_elements, ActiveCatalog = { Uid = "cat" } }, settingsFile);
        // The enum is written as its name in quotes, not as a number.
        Assert.Contains("\"all_project_elements\"", File.ReadAllText(settingsFile));
        var settings = JsonSrv.App.Read<AppSettings>(settingsFile);
        Assert.Equal((GetRvtElementsRule.all_project_elements, "cat"), (settings.SelectionType, settings.ActiveCatalog.Uid));

        var units = JsonSrv.App.ReadStr<UnitsRvtCatalog>("{\"units\":[{\"uid\":\"u\",\"type\":\"Area\",\"calculation_units\":[{\"uid\":\"c\",\"name\":\"m2\",\"rvt_mapping_2023\":\"SQUARE_METERS\"}]}]}");
        Assert.Equal("SQUARE_METERS", units.UnitsRvts.Single().Calculation_units.Single().rvt_mapping_2023);
        // Text that is only whitespace deserializes to null rather than throwing.
        Assert.Null(JsonSrv.App.ReadStr<Catalog>(" "));
        Assert.Equal(5, JsonSrv.App.DeserializeObject<int>("5"));

        var writer = new StringWriter();
        // Serialize and Deserialize work on a writer and a reader, so the text is fed back without
        // touching disk.
        JsonSrv.App.Serialize(writer, catalog.CatalogInfo);
        var info = (CatalogInfo)JsonSrv.App.Deserialize(new StringReader(writer.ToString()), typeof(CatalogInfo));
        Assert.Equal("Main", info.Name);

        string cat = Path.Combine(dir, "cat.cat");
        Assert.True(JsonSrv.App.WriteEncryptedCat(new ReversingEncryption(), catalog, cat));
        // Serialized JSON ends with a closing brace, so the reversed file starts with one; reading
        // it back goes through DecryptCatalog before parsing.
        Assert.StartsWith("}", File.ReadAllText(cat));
        Assert.Equal("A-1", JsonSrv.App.ReadEncryptedCat<Catalog>(new ReversingEncryption(), cat).Data[0].ItemId);
    }

    [Fact]
    public void ReadErrorsAreRethrownWithTheirSource()
    {
        // The rethrown exceptions carry the name of the failing JsonSrv method in their message:
        // Read for a missing file, ReadStr for malformed text.
        Assert.Contains("Read", Assert.ThrowsAny<Exception>(() => JsonSrv.App.Read<Catalog>(Path.Combine(dir, "missing.json"))).Message);
        Assert.Contains("ReadStr", Assert.ThrowsAny<Exception>(() => JsonSrv.App.ReadStr<Catalog>("{not json")).Message);
    }

    [Fact]
    public void BackupKeepsTheNewestCopies()
    {
        // Backups go in a folder named after the catalog, next to it, with one file per copy named
        // from the catalog name, a stamp and .db.json.
        string backups = Path.Combine(dir, "Main");
        Directory.CreateDirectory(backups);
        foreach (string stamp in new[] { "20240103_000000", "20240101_000000", "20240102_000000" })
            File.WriteAllText(Path.Combine(backups, "Main" + stamp + ".db.json"), stamp);
        string catalog = Path.Combine(dir, "Main.json");
        File.WriteAllText(catalog, "now");

        // Saving moves the catalog into the backup folder under a new stamp and drops the oldest
        // copy, so three old copies plus one new leave three: the two newest old stamps and the
        // new one.
        CatalogHelper.SaveToBackup(catalog);

        Assert.False(File.Exists(catalog));
        var kept = Directory.GetFiles(backups).Select(Path.GetFileName).OrderBy(n => n).ToList();
        Assert.Equal(3, kept.Count);
        Assert.Equal(new[] { "Main20240102_000000.db.json", "Main20240103_000000.db.json" }, kept.Take(2));
        // The new copy sorts last by name because its stamp is later, and it holds the catalog's
        // text.
        Assert.Equal("now", File.ReadAllText(Path.Combine(backups, kept[2])));
    }

    [Fact]
    public void CatalogFolderTreeListsFoldersBeforeFiles()
    {
        // The empty folder inner is still expected to appear in the tree.
        Directory.CreateDirectory(Path.Combine(dir, "b", "inner"));
        File.WriteAllText(Path.Combine(dir, "a.json"), "");
        File.WriteAllText(Path.Combine(dir, "b", "c.json"), "");

        var tree = new TreeDirectoryData(new DirectoryInfo(dir));
        // Each level lists folders first, then files, whatever their names: b comes before a.json.
        Assert.Equal(new[] { "b", "a.json" }, tree.Childs.Select(c => c.Name));
        var sub = Assert.IsType<TreeDirectoryData>(tree.Childs[0]);
        Assert.Equal(new[] { "inner", "c.json" }, sub.Childs.Select(c => c.Name));
        // File entries keep their full path.
        Assert.Equal(Path.Combine(dir, "a.json"), tree.Childs[1].FullName);
    }
}
