// Does Revit's part for the add-in's catalog-tree job on the stand-in Revit API: a document with
// two categories, their families, types and instances, catalog elements stored on one type and on
// one instance through the add-in's schema, a request set on the handler as the add-in's view sets
// it, then Execute as Revit calls it when the external event fires.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using EVREDOR.COM.PL.Services;
using QUAMEREX;
using QUAMEREX.DL.Models;
using QUAMEREX.DL.Models.CalcSettings;
using QUAMEREX.RVT;

var doc = new Document();
var walls = new Category { Id = new ElementId(-2000011L), Name = "Walls" };
var doors = new Category { Id = new ElementId(-2000023L), Name = "Doors" };
var wallType = doc.Add(new ElementType { Name = "Generic - 200mm", FamilyName = "Basic Wall", Category = walls });
var doorType = doc.Add(new ElementType { Name = "0915 x 2134mm", FamilyName = "Single-Flush", Category = doors });
var wall = doc.Add(new Element { Name = "Wall 1", Category = walls });
wall.ChangeTypeId(wallType.Id);
var door = doc.Add(new FamilyInstance { Name = "Door 1", Category = doors });
door.ChangeTypeId(doorType.Id);

// The add-in builds its schema on first use; the stored data was written by an earlier session.
var store = new RvtExtDataStoreCom(SD.APP_SCHEMA_UID, SD.APP_SCHEMA_SETTINGS);
store.GetData(doc, wallType);
Schema schema = Schema.Lookup(store.SchemaUid);
void Keep(Element element, params CatalogElement[] catalogElements)
{
    var entity = new Entity(schema);
    entity.Set(schema.GetField(store.FieldName), CatalogElement.UpdateRvtColl(catalogElements.ToList(), new List<CatalogElement>()));
    element.SetEntity(entity);
}
Keep(wallType, new CatalogElement("catalog-1", "W-100", "[Area]"), new CatalogElement("catalog-1", "W-200", "[Area] * 2"));
Keep(door, new CatalogElement("catalog-1", "D-10", "1"));

var handler = new RvtRequestHandlerCom();
handler.PropertyChanged += (s, e) => Console.WriteLine($"{e.PropertyName} changed");
handler.ActiveDataObjectArgs = new List<object> { "selected_project_elements", new List<object> { wall, door } };
handler.Request.Make(RvtRequestActionId.GET_RVT_SELECTED_ITEMS_PROPS);
handler.Execute(new UIApplication(new UIDocument(doc)));

var tree = (SelectedCatalogTreeViewItem)handler.ReqestResult.Single();
void Print(SelectedTreeViewItem item, int depth)
{
    string ids = item.CatalogIds.Count > 0 ? " [" + string.Join(", ", item.CatalogIds.Select(c => c.Id)) + "]" : "";
    Console.WriteLine(new string(' ', depth * 2) + item.Title + ids);
    item.Childs.ForEach(child => Print(child, depth + 1));
}
tree.SelectedTreeViewItems.ForEach(category => Print(category, 0));

// 003 is a library: its services in a line or two.
Console.WriteLine("Revit version from Teken.ini: '" + INIIOSrv.Instance.GetRvtAppVer() + "'");
LogSrv.Instance.Log.Info("Example ran");
Console.WriteLine("Logged through LogSrv to Logs/AppLog.txt beside the assemblies");
