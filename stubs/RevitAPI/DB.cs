// Stand-in for the Revit API's Autodesk.Revit.DB (Revit, the host CAD system, is not rebuilt).
// Plain classes with only the members that the built code calls: elements in a document, types,
// categories, parameters with values and unit ids, levels, element collectors and filters,
// transactions and views. Members marked "stand-in" do what Revit itself does in the real host:
// create elements and set the values Revit computes.
namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>
    {
        public static ElementId InvalidElementId { get; } = new ElementId(-1L);

        public long Value { get; }

        public ElementId(long id)
        {
            Value = id;
        }

        public ElementId(BuiltInParameter parameterId) : this((long)parameterId)
        {
        }

        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ID_PARAM = -1000001,
        HOST_AREA_COMPUTED = -1000002,
        HOST_VOLUME_COMPUTED = -1000003,
        CURVE_ELEM_LENGTH = -1000004,
    }

    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId
    }

    /// <summary>
    /// An identifier such as "autodesk.unit.unit:squareMeters-1.0.1".
    /// </summary>
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public string TypeId { get; }

        public ForgeTypeId(string typeId)
        {
            TypeId = typeId ?? string.Empty;
        }

        public bool Equals(ForgeTypeId other) => other is not null && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId SquareMeters { get; } = new ForgeTypeId("autodesk.unit.unit:squareMeters-1.0.1");
        public static ForgeTypeId Meters { get; } = new ForgeTypeId("autodesk.unit.unit:meters-1.0.1");
        public static ForgeTypeId CubicMeters { get; } = new ForgeTypeId("autodesk.unit.unit:cubicMeters-1.0.1");
    }

    public static class UnitUtils
    {
        private const string UnitPrefix = "autodesk.unit.unit:";

        public static bool IsUnit(ForgeTypeId typeId)
        {
            return typeId != null && typeId.TypeId.StartsWith(UnitPrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// The unit's name as type catalogs write it: "squareMeters" gives "SQUARE_METERS".
        /// </summary>
        public static string GetTypeCatalogStringForUnit(ForgeTypeId unitTypeId)
        {
            if (!IsUnit(unitTypeId))
                throw new ArgumentException("Not a unit: " + unitTypeId?.TypeId);
            string name = unitTypeId.TypeId.Substring(UnitPrefix.Length).Split('-')[0];
            var sb = new System.Text.StringBuilder();
            foreach (char c in name)
            {
                if (char.IsUpper(c) && sb.Length > 0)
                    sb.Append('_');
                sb.Append(char.ToUpperInvariant(c));
            }
            return sb.ToString();
        }
    }

    public static class ParameterUtils
    {
        internal const string BuiltInPrefix = "autodesk.revit.parameter:";

        public static bool IsBuiltInParameter(ForgeTypeId parameterTypeId)
        {
            return parameterTypeId != null && parameterTypeId.TypeId.StartsWith(BuiltInPrefix, StringComparison.Ordinal);
        }
    }

    public class Definition
    {
        public string Name { get; }

        public Definition(string name)
        {
            Name = name;
        }
    }

    public class Parameter
    {
        private static long nextUserParameterId = 1_000_000;
        private readonly ForgeTypeId typeId;
        private readonly ForgeTypeId unitTypeId;
        private object value;

        /// <summary>
        /// Stand-in: a built-in parameter, shown under the given name.
        /// </summary>
        public Parameter(BuiltInParameter builtInParameter, string name, StorageType storageType, ForgeTypeId unitTypeId = null)
        {
            Id = new ElementId(builtInParameter);
            Definition = new Definition(name);
            StorageType = storageType;
            typeId = new ForgeTypeId(ParameterUtils.BuiltInPrefix + builtInParameter);
            this.unitTypeId = unitTypeId ?? new ForgeTypeId(string.Empty);
        }

        /// <summary>
        /// Stand-in: a project or shared parameter with its own positive id.
        /// </summary>
        public Parameter(string name, StorageType storageType, ForgeTypeId unitTypeId = null)
        {
            Id = new ElementId(Interlocked.Increment(ref nextUserParameterId));
            Definition = new Definition(name);
            StorageType = storageType;
            typeId = new ForgeTypeId("revit.local.parameter:" + name);
            this.unitTypeId = unitTypeId ?? new ForgeTypeId(string.Empty);
        }

        public ElementId Id { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }

        public ForgeTypeId GetTypeId() => typeId;

        /// <summary>
        /// An empty id when the parameter has no unit.
        /// </summary>
        public ForgeTypeId GetUnitTypeId() => unitTypeId;

        public bool Set(ElementId value)
        {
            if (StorageType != StorageType.ElementId)
                return false;
            this.value = value;
            return true;
        }

        public ElementId AsElementId() => value as ElementId ?? ElementId.InvalidElementId;
    }

    public class Category
    {
        /// <summary>
        /// Stand-in setters: Revit defines the categories.
        /// </summary>
        public ElementId Id { get; set; } = ElementId.InvalidElementId;
        public string Name { get; set; } = string.Empty;
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = new XYZ(0, 0, 0);
        public XYZ Max { get; set; } = new XYZ(0, 0, 0);
    }

    public class Location
    {
    }

    public class LocationPoint : Location
    {
        public XYZ Point { get; set; }
    }

    public class Element
    {
        private readonly Dictionary<Guid, ExtensibleStorage.Entity> entities = new Dictionary<Guid, ExtensibleStorage.Entity>();
        private ElementId typeId = ElementId.InvalidElementId;

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; } = string.Empty;
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Stand-in setters: Revit sets these from the element's family, level and position.
        /// </summary>
        public Category Category { get; set; }
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public Location Location { get; set; }
        public BoundingBoxXYZ BoundingBox { get; set; }

        /// <summary>
        /// Unlike Revit, where Element.Parameters is a ParameterSet that Revit fills from the
        /// element's definitions, this stub gives a plain list that starts empty and that callers
        /// fill with Add.
        /// </summary>
        public IList<Parameter> Parameters { get; } = new List<Parameter>();

        /// <summary>
        /// The model's bounding box whatever the view; null when the element has no geometry.
        /// </summary>
        public BoundingBoxXYZ get_BoundingBox(View view) => BoundingBox;

        public ElementId GetTypeId() => typeId;

        /// <summary>
        /// This stub stores any id and gives back the element's own id; Revit refuses the change
        /// outside an open transaction and throws ArgumentException for an id that is not a type
        /// the element can take.
        /// </summary>
        public ElementId ChangeTypeId(ElementId typeId)
        {
            this.typeId = typeId;
            return Id;
        }

        public bool IsHidden(View view) => view.HiddenElementIds.Contains(Id);

        /// <summary>
        /// An entity that is not valid when nothing was stored for the schema.
        /// </summary>
        public ExtensibleStorage.Entity GetEntity(ExtensibleStorage.Schema schema)
        {
            return entities.TryGetValue(schema.GUID, out var entity) ? entity : new ExtensibleStorage.Entity();
        }

        public void SetEntity(ExtensibleStorage.Entity entity)
        {
            entities[entity.Schema.GUID] = entity;
        }
    }

    public class ElementType : Element
    {
        public string FamilyName { get; set; } = string.Empty;
    }

    public class FamilyInstance : Element
    {
        public Architecture.Room Room { get; set; }
        public Element Host { get; set; }
    }

    public class Level : Element
    {
        public double Elevation { get; set; }
    }

    public class View : Element
    {
        internal HashSet<ElementId> HiddenElementIds { get; } = new HashSet<ElementId>();

        /// <summary>
        /// This stub adds any ids; Revit needs an open transaction for this and throws
        /// ArgumentException when an id is not an element that can be hidden in the view.
        /// </summary>
        public void HideElements(ICollection<ElementId> elementIdSet)
        {
            HiddenElementIds.UnionWith(elementIdSet);
        }
    }

    public class Document
    {
        private readonly List<Element> elements = new List<Element>();
        private long nextId = 1;

        internal IEnumerable<Element> Elements => elements;

        /// <summary>
        /// Stand-in: puts the element into the document with a new id and unique id, as Revit
        /// does when an element is created.
        /// </summary>
        public T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(nextId++);
            element.UniqueId = Guid.NewGuid().ToString();
            element.Document = this;
            elements.Add(element);
            return element;
        }

        public Element GetElement(ElementId id) => elements.Find(e => e.Id.Equals(id));

        public Architecture.Room GetRoomAtPoint(XYZ point)
        {
            return elements.OfType<Architecture.Room>().FirstOrDefault(r => r.IsPointInRoom(point));
        }
    }

    public enum TransactionStatus
    {
        Uninitialized,
        Started,
        RolledBack,
        Committed
    }

    public class Transaction : IDisposable
    {
        private TransactionStatus status = TransactionStatus.Uninitialized;

        public Transaction(Document document)
        {
        }

        /// <summary>
        /// This stub sets Started even when the transaction is already started, where Revit throws
        /// InvalidOperationException; the name and the document play no part here.
        /// </summary>
        public TransactionStatus Start(string name)
        {
            status = TransactionStatus.Started;
            return status;
        }

        public TransactionStatus Commit()
        {
            if (status != TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has not been started.");
            status = TransactionStatus.Committed;
            return status;
        }

        public void Dispose()
        {
            if (status == TransactionStatus.Started)
                status = TransactionStatus.RolledBack;
        }
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementClassFilter : ElementFilter
    {
        private readonly Type type;
        private readonly bool inverted;

        public ElementClassFilter(Type type, bool inverted)
        {
            this.type = type;
            this.inverted = inverted;
        }

        public override bool PassesFilter(Element element) => type.IsInstanceOfType(element) != inverted;
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId categoryId;

        public ElementCategoryFilter(ElementId categoryId)
        {
            this.categoryId = categoryId;
        }

        public override bool PassesFilter(Element element) => element.Category != null && element.Category.Id.Equals(categoryId);
    }

    public abstract class FilterRule
    {
        public abstract bool ElementPasses(Element element);
    }

    public class FilterElementIdRule : FilterRule
    {
        private readonly ElementId parameterId;
        private readonly ElementId value;

        internal FilterElementIdRule(ElementId parameterId, ElementId value)
        {
            this.parameterId = parameterId;
            this.value = value;
        }

        /// <summary>
        /// An element without the parameter never passes. ID_PARAM is every element's own Id.
        /// </summary>
        public override bool ElementPasses(Element element)
        {
            if (parameterId.Equals(new ElementId(BuiltInParameter.ID_PARAM)))
                return element.Id.Equals(value);
            Parameter parameter = element.Parameters.FirstOrDefault(p => p.Id.Equals(parameterId));
            return parameter != null && parameter.AsElementId().Equals(value);
        }
    }

    public static class ParameterFilterRuleFactory
    {
        public static FilterRule CreateEqualsRule(ElementId parameter, ElementId value)
        {
            return new FilterElementIdRule(parameter, value);
        }
    }

    public class ElementParameterFilter : ElementFilter
    {
        private readonly FilterRule rule;

        public ElementParameterFilter(FilterRule rule)
        {
            this.rule = rule;
        }

        public override bool PassesFilter(Element element) => rule.ElementPasses(element);
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        public FilteredElementCollector(Document document)
        {
            elements = document.Elements;
        }

        /// <summary>
        /// Only the elements that the view shows: those not hidden in it.
        /// </summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            View view = (View)document.GetElement(viewId);
            // This stub drops only views and the elements hidden one by one through HideElements;
            // Revit's view collector also leaves out elements the view does not show for other
            // reasons, such as a hidden category or the crop region.
            elements = document.Elements.Where(e => !(e is View) && !e.IsHidden(view));
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            elements = elements.Where(e => !(e is ElementType));
            return this;
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            elements = elements.Where(filter.PassesFilter);
            return this;
        }

        /// <summary>
        /// This stub enumerates even when no filter was applied, where Revit throws
        /// InvalidOperationException for a collector without a filter.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() => elements.ToList().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : Element
    {
        public string Number { get; set; } = string.Empty;

        /// <summary>
        /// The room's space is its bounding box.
        /// </summary>
        public bool IsPointInRoom(XYZ point)
        {
            BoundingBoxXYZ box = BoundingBox;
            return box != null
                && point.X >= box.Min.X && point.X <= box.Max.X
                && point.Y >= box.Min.Y && point.Y <= box.Max.Y
                && point.Z >= box.Min.Z && point.Z <= box.Max.Z;
        }
    }
}
