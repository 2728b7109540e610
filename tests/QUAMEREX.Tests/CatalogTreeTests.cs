/*
 * Tests how a selected-elements request turns Revit elements and the catalog ids stored on them
 * into a tree of category, family, type and instance, and how AddToCatalogSelected merges new
 * branches into such a tree. Ids are put on elements through the extensible-storage schema of
 * RvtExtDataStoreCom. A request is then prepared with Make and run by Execute against a document,
 * and its result is announced through PropertyChanged.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using QUAMEREX.DL.Models;
using QUAMEREX.DL.Models.CalcSettings;
using QUAMEREX.RVT;

namespace QUAMEREX.Tests;

public class CatalogTreeTests
{
    /// <summary>
    /// Writes catalog ids onto an element. The store is read for the element first, its schema is
    /// then looked up by SchemaUid, and a new entity holding the ids merged into an empty list is
    /// set on the element, replacing any entity of that schema.
    /// </summary>
    private static void Keep(Document doc, Element element, params string[] catalogIds)
    {
        var store = new RvtExtDataStoreCom(SD.APP_SCHEMA_UID, SD.APP_SCHEMA_SETTINGS);
        store.GetData(doc, element);
        Schema schema = Schema.Lookup(store.SchemaUid);
        var entity = new Entity(schema);
        var items = catalogIds.Select(id => new CatalogElement("cat", id, "1")).ToList();
        entity.Set(schema.GetField(store.FieldName), CatalogElement.UpdateRvtColl(items, new List<CatalogElement>()));
        element.SetEntity(entity);
    }

    [Fact]
    public void ExecuteBuildsTreeOfSelectedElementsFromStoredData()
    {
        var doc = new Document();
        var walls = new Category { Id = new ElementId(-2000011L), Name = "Walls" };
        var wallType = doc.Add(new ElementType { Name = "Generic", FamilyName = "Basic Wall", Category = walls });
        var plainType = doc.Add(new ElementType { Name = "Thick", FamilyName = "Basic Wall", Category = walls });
        var wall = doc.Add(new Element { Name = "Wall 1", Category = walls });
        wall.ChangeTypeId(wallType.Id);
        var plainWall = doc.Add(new Element { Name = "Wall 2", Category = walls });
        plainWall.ChangeTypeId(plainType.Id);
        var untyped = doc.Add(new Element { Name = "No type", Category = walls });
        // Ids go on wallType and on the wall instance only; plainType and its wall carry none, and
        // untyped never gets a type.
        Keep(doc, wallType, "W-1", "W-2");
        Keep(doc, wall, "I-1");

        var handler = new RvtRequestHandlerCom();
        var changed = new List<string>();
        handler.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
        // The first argument names the selection rule and the second holds the elements to read.
        handler.ActiveDataObjectArgs = new List<object> { "selected_project_elements", new List<object> { wall, untyped, plainWall } };
        handler.Request.Make(RvtRequestActionId.GET_RVT_SELECTED_ITEMS_PROPS);
        handler.Execute(new UIApplication(new UIDocument(doc)));

        // Exactly one property change is raised, and it is for the result.
        Assert.Equal(new[] { nameof(RvtRequestHandlerCom.ReqestResult) }, changed);
        var tree = Assert.IsType<SelectedCatalogTreeViewItem>(Assert.Single(handler.ReqestResult));
        var category = Assert.Single(tree.SelectedTreeViewItems);
        Assert.Equal(("Walls", -2000011L), (category.Title, category.RvtObjId));
        var family = Assert.Single(category.Childs);
        Assert.Equal("Basic Wall", family.Title);
        // The element with no type is left out: only the two typed walls give type nodes, in the
        // order they were selected.
        Assert.Equal(new[] { "Generic", "Thick" }, family.Childs.Select(t => t.Title));
        var type = family.Childs[0];
        Assert.Equal(new[] { "W-1", "W-2" }, type.CatalogIds.Select(c => c.Id));
        // A type node keeps both its own UniqueId and the UniqueId of the instance under it.
        Assert.Equal((wallType.UniqueId, wall.UniqueId), (type.Type_Uid, type.Inst_UId));
        var instance = Assert.Single(type.Childs);
        Assert.Equal(("Wall 1", wall.Id.Value), (instance.Title, instance.RvtObjId));
        Assert.Equal(new[] { "I-1" }, instance.CatalogIds.Select(c => c.Id));
        // Elements without stored data still appear, with empty id lists.
        Assert.Empty(family.Childs[1].CatalogIds);
        Assert.Empty(Assert.Single(family.Childs[1].Childs).CatalogIds);

        // The action is taken once: a second Execute leaves the result alone.
        handler.Execute(new UIApplication(new UIDocument(doc)));
        Assert.Single(changed);
    }

    /// <summary>
    /// Builds one chain of category, family, type and instance nodes; the titles of the type and
    /// category nodes are made from their ids.
    /// </summary>
    private static SelectedTreeViewItem Branch(long categoryId, string family, long typeId, long instanceId, string instanceTitle)
    {
        var instance = new SelectedTreeViewItem { Title = instanceTitle, RvtObjId = instanceId };
        var type = new SelectedTreeViewItem { Title = "T" + typeId, RvtObjId = typeId, Childs = { instance } };
        var fam = new SelectedTreeViewItem { Title = family, Childs = { type } };
        return new SelectedTreeViewItem { Title = "C" + categoryId, RvtObjId = categoryId, Childs = { fam } };
    }

    [Fact]
    public void AddToCatalogSelectedMergesByCategoryFamilyTypeAndDropsDuplicates()
    {
        var tree = new SelectedCatalogTreeViewItem();
        // Categories and types merge by RvtObjId and families by title without case. An instance
        // with the same id is dropped only when its title also matches exactly, so "wall 1" stays
        // beside "Wall 1".
        tree.AddToCatalogSelected(Branch(1, "Basic Wall", 10, 100, "Wall 1"));
        tree.AddToCatalogSelected(Branch(1, "basic wall", 10, 101, "Wall 2"));  // same type, new instance
        tree.AddToCatalogSelected(Branch(1, "Basic Wall", 10, 100, "Wall 1"));  // duplicate, dropped
        tree.AddToCatalogSelected(Branch(1, "Basic Wall", 10, 100, "wall 1"));  // title differs in case
        tree.AddToCatalogSelected(Branch(1, "Basic Wall", 11, 102, "Wall 3"));  // new type
        tree.AddToCatalogSelected(Branch(1, "Curtain", 12, 103, "Wall 4"));     // new family
        tree.AddToCatalogSelected(Branch(2, "Basic Wall", 10, 104, "Door 1"));  // new category

        // Category 2 stays separate even though its family has the same name as one under category
        // 1.
        Assert.Equal(new[] { 1L, 2L }, tree.SelectedTreeViewItems.Select(c => c.RvtObjId));
        var families = tree.SelectedTreeViewItems[0].Childs;
        Assert.Equal(new[] { "Basic Wall", "Curtain" }, families.Select(f => f.Title));
        Assert.Equal(new[] { 10L, 11L }, families[0].Childs.Select(t => t.RvtObjId));
        Assert.Equal(new[] { "Wall 1", "Wall 2", "wall 1" }, families[0].Childs[0].Childs.Select(i => i.Title));
    }
}
