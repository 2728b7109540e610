/*
 * Tests room lookup, level sorting, nearest-level choice, room membership, view visibility and
 * report grouping against a small in-memory document. The RoomTests constructor builds two levels
 * and three rooms stacked by height (Basement −1..1, Hall 2..5, Office 9..12), and each room test
 * places an element and checks which room it resolves to. ReportTests checks how CatalogHelper
 * groups report rows by room and category.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using QUAMEREX.DL.Models;
using QUAMEREX.PL.Models;
using QUAMEREX.Utils;

namespace QUAMEREX.Tests;

public class RoomTests
{
    private static BoundingBoxXYZ Box(double x0, double y0, double z0, double x1, double y1, double z1) =>
        new BoundingBoxXYZ { Min = new XYZ(x0, y0, z0), Max = new XYZ(x1, y1, z1) };

    private readonly Document doc = new Document();
    private readonly UIDocument uiDoc;
    private readonly Level ground;
    private readonly Level upper;
    private readonly Room hall;
    private readonly Room office;
    private readonly Room basement;

    public RoomTests()
    {
        uiDoc = new UIDocument(doc);
        // Upper (10) is added before Ground (3), so the later Ground-then-Upper assertion shows
        // that FindAndSortLevels orders by elevation, not by insertion.
        upper = doc.Add(new Level { Name = "Upper", Elevation = 10 });
        ground = doc.Add(new Level { Name = "Ground", Elevation = 3 });
        hall = doc.Add(new Room { Name = "Hall", BoundingBox = Box(0, 0, 2, 10, 10, 5) });
        office = doc.Add(new Room { Name = "Office", BoundingBox = Box(0, 0, 9, 10, 10, 12) });
        basement = doc.Add(new Room { Name = "Basement", BoundingBox = Box(0, 0, -1, 10, 10, 1) });
    }

    [Fact]
    public void RoomOfAnElementIsFoundByItsBoundingBoxCentre()
    {
        // The chair's centre is (2, 2, 3.5), and height 3.5 falls inside Hall's 2..5 span.
        var chair = doc.Add(new FamilyInstance { BoundingBox = Box(1, 1, 3, 3, 3, 4) });
        Assert.Same(hall, uiDoc.TryGetRoomByBoundingBox(chair));
        Assert.Equal(new[] { "Ground", "Upper" }, doc.FindAndSortLevels().Select(l => l.Name));
        var centre = Box(0, 0, 0, 4, 2, 3).GetCenter();
        Assert.Equal((2.0, 1.0, 1.5), (centre.X, centre.Y, centre.Z));
    }

    [Fact]
    public void RoomLookupFallsBackThroughLevelsToZeroHeight()
    {
        // The box centre at 3.5 would give Hall, so Office here shows that a room already set on
        // the element is used first.
        var own = doc.Add(new FamilyInstance { Room = office, BoundingBox = Box(1, 1, 3, 3, 3, 4) });
        Assert.Same(office, uiDoc.TryGetRoomByBoundingBox(own));

        // The box centre is at 21, inside no room, yet Office is expected; Upper's elevation of 10
        // lies in Office's 9..12 span.
        var onLevel = doc.Add(new Element { LevelId = upper.Id, BoundingBox = Box(1, 1, 20, 3, 3, 22) });
        Assert.Same(office, uiDoc.TryGetRoomByBoundingBox(onLevel));

        var wall = doc.Add(new Element { LevelId = ground.Id });
        // A hostless element on Ground would not apply here; the host wall's level Ground (3)
        // gives Hall (2..5).
        var hosted = doc.Add(new FamilyInstance { Host = wall, BoundingBox = Box(1, 1, 20, 3, 3, 22) });
        Assert.Same(hall, uiDoc.TryGetRoomByBoundingBox(hosted));

        // Height 8 lies in no room; Office is expected, and Upper at 10 is the nearer level (2
        // away, versus 5 for Ground).
        var free = doc.Add(new FamilyInstance { Location = new LocationPoint { Point = new XYZ(2, 2, 8) }, BoundingBox = Box(1, 1, 20, 3, 3, 22) });
        Assert.Same(office, uiDoc.TryGetRoomByBoundingBox(free));

        // A hostless instance placed by a curve (a beam) takes the bounding box centre's height.
        var beam = doc.Add(new FamilyInstance { Location = new Location(), BoundingBox = Box(1, 1, 20, 3, 3, 22) });
        Assert.Same(office, uiDoc.TryGetRoomByBoundingBox(beam));

        // With no level, host or location the height is zero, which lies in Basement's −1..1 span.
        var plain = doc.Add(new Element { BoundingBox = Box(1, 1, 20, 3, 3, 22) });
        Assert.Same(basement, uiDoc.TryGetRoomByBoundingBox(plain));

        // An element with no bounding box yields null, as does a box whose centre (20.5, 20.5) is
        // outside every room in plan.
        Assert.Null(uiDoc.TryGetRoomByBoundingBox(doc.Add(new Element())));
        Assert.Null(uiDoc.TryGetRoomByBoundingBox(doc.Add(new Element { BoundingBox = Box(20, 20, 3, 21, 21, 4) })));
    }

    [Fact]
    public void NearestLevelTakesTheHigherOnATie()
    {
        var levels = new[] { new Level { Elevation = 0 }, new Level { Elevation = 6 }, new Level { Elevation = 20 } }.OrderBy(l => l.Elevation);
        // Height 3 is 3 from both 0 and 6, and the tie goes to the higher level; 14 is 8 from 6
        // but 6 from 20, so 20 wins.
        Assert.Equal(6, levels.FindHostLevel(3).Elevation);
        Assert.Equal(0, levels.FindHostLevel(-5).Elevation);
        Assert.Equal(20, levels.FindHostLevel(14).Elevation);
        // With no levels there is nothing to choose, so null comes back.
        Assert.Null(new Level[0].OrderBy(l => l.Elevation).FindHostLevel(3));
    }

    [Fact]
    public void RoomRvtKnowsItsBoundaryAndCatalogElements()
    {
        var room = new RoomRvt("Hall", "101", new List<int> { 5, 7 });
        // Containment checks the boundary ids given to the constructor.
        Assert.True(room.IsRoomContainElmnt(7));
        Assert.False(room.IsRoomContainElmnt(6));
        // Emptiness depends only on CatElmntIdColl: the room has boundary ids yet counts as empty
        // until a catalog id is added.
        Assert.True(room.IsEmptyRoom());
        room.CatElmntIdColl.Add("A-1");
        Assert.False(room.IsEmptyRoom());
    }

    [Fact]
    public void ElementIsVisibleInTheViewsThatShowIt()
    {
        var walls = new Category { Id = new ElementId(-2000011L), Name = "Walls" };
        var plan = doc.Add(new View { Name = "Level 1" });
        var section = doc.Add(new View { Name = "Section 1" });
        var wall = doc.Add(new Element { Category = walls });
        doc.Add(new Element { Category = walls });
        Assert.True(RvtVersionHelper.IsElementVisibleInView(plan, wall));
        plan.HideElements(new List<ElementId> { wall.Id });
        // Hiding applies per view, so the section still shows the wall.
        Assert.False(RvtVersionHelper.IsElementVisibleInView(plan, wall));
        Assert.True(RvtVersionHelper.IsElementVisibleInView(section, wall));
        Assert.Throws<ArgumentNullException>(() => RvtVersionHelper.IsElementVisibleInView(null, wall));
    }
}

public class ReportTests
{
    private static CommonCalcReportM Row(string room, string category) => new CommonCalcReportM { Room_name = room, ItemCategoryName = category };

    [Fact]
    public void ReportRowsGroupByRoomAndCategory()
    {
        var rows = new List<CommonCalcReportM> { Row("Hall", "Walls"), Row(null, "Doors"), Row("Office", "Walls"), Row("Hall", "Floors"), Row("", "Walls") };
        // Rooms come out distinct in first-seen order, and null and empty names are skipped.
        Assert.Equal(new[] { "Hall", "Office" }, CatalogHelper.GetRooms(rows));
        // The null and "" room rows count as out of room, while the first Hall row alone does not.
        Assert.True(CatalogHelper.IsContainOutOfRoom(rows));
        Assert.False(CatalogHelper.IsContainOutOfRoom(rows.Take(1).ToList()));
        Assert.Equal(new[] { "Walls", "Doors", "Floors" }, CatalogHelper.GetCategoryNameColl(rows));
        // Rows keep list order, and the "" room row is still part of the Walls group.
        Assert.Equal(new[] { "Hall", "Office", "" }, CatalogHelper.GetCategoryNameGroupColl(rows, "Walls").Select(r => r.Room_name));
        // A category with no rows throws rather than returning an empty group.
        Assert.Throws<InvalidOperationException>(() => CatalogHelper.GetCategoryNameGroupColl(rows, "Roofs"));
    }
}
