// Stand-in for the Revit API's Autodesk.Revit.DB.ExtensibleStorage: schemas kept for the session
// and entities holding field values on elements, with only the members the built code calls.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel
    {
        Public,
        Vendor,
        Application
    }

    public class Field
    {
        internal Field(string fieldName, Type valueType)
        {
            FieldName = fieldName;
            ValueType = valueType;
        }

        public string FieldName { get; }
        public Type ValueType { get; }
        public string Documentation { get; internal set; } = string.Empty;
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> schemas = new Dictionary<Guid, Schema>();
        internal readonly List<Field> Fields = new List<Field>();

        internal Schema(Guid guid)
        {
            GUID = guid;
        }

        public Guid GUID { get; }
        public string SchemaName { get; internal set; }
        public string VendorId { get; internal set; }
        public string Documentation { get; internal set; }
        public AccessLevel ReadAccessLevel { get; internal set; }
        public AccessLevel WriteAccessLevel { get; internal set; }
        public Guid ApplicationGUID { get; internal set; }

        /// <summary>
        /// Null when no schema with this Guid was built in the session.
        /// </summary>
        public static Schema Lookup(Guid guid)
        {
            lock (schemas)
            {
                return schemas.TryGetValue(guid, out var schema) ? schema : null;
            }
        }

        internal static Schema Register(Schema schema)
        {
            lock (schemas)
            {
                if (schemas.ContainsKey(schema.GUID))
                    throw new InvalidOperationException("A schema with this Guid already exists.");
                schemas[schema.GUID] = schema;
                return schema;
            }
        }

        public Field GetField(string fieldName) => Fields.Find(f => f.FieldName == fieldName);
    }

    public class FieldBuilder
    {
        private readonly Field field;

        internal FieldBuilder(Field field)
        {
            this.field = field;
        }

        public FieldBuilder SetDocumentation(string documentation)
        {
            field.Documentation = documentation;
            return this;
        }
    }

    public class SchemaBuilder
    {
        private readonly Schema schema;

        public SchemaBuilder(Guid guid)
        {
            schema = new Schema(guid);
        }

        public SchemaBuilder SetVendorId(string vendorId) { schema.VendorId = vendorId; return this; }
        public SchemaBuilder SetSchemaName(string schemaName) { schema.SchemaName = schemaName; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel level) { schema.ReadAccessLevel = level; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) { schema.WriteAccessLevel = level; return this; }
        public SchemaBuilder SetDocumentation(string documentation) { schema.Documentation = documentation; return this; }
        public SchemaBuilder SetApplicationGUID(Guid applicationGUID) { schema.ApplicationGUID = applicationGUID; return this; }

        /// <summary>
        /// This stub accepts any Type; Revit throws for a field type it does not support, and its
        /// Finish rejects a double field built without a spec, a check this stub leaves out.
        /// </summary>
        public FieldBuilder AddSimpleField(string fieldName, Type fieldType)
        {
            var field = new Field(fieldName, fieldType);
            schema.Fields.Add(field);
            return new FieldBuilder(field);
        }

        public Schema Finish() => Schema.Register(schema);
    }

    public class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// An entity that is not valid, as an element without stored data gives.
        /// </summary>
        public Entity()
        {
        }

        public Entity(Schema schema)
        {
            Schema = schema;
        }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public FieldType Get<FieldType>(Field field)
        {
            CheckField<FieldType>(field);
            return values.TryGetValue(field.FieldName, out var value) ? (FieldType)value : default;
        }

        public void Set<FieldType>(Field field, FieldType value)
        {
            CheckField<FieldType>(field);
            values[field.FieldName] = value;
        }

        private void CheckField<FieldType>(Field field)
        {
            if (field == null)
                throw new ArgumentNullException(nameof(field));
            if (!IsValid() || Schema.GetField(field.FieldName) != field)
                throw new ArgumentException("The field does not belong to the entity's schema.");
            if (field.ValueType != typeof(FieldType))
                throw new InvalidOperationException("The field holds " + field.ValueType.Name + ".");
        }
    }
}
