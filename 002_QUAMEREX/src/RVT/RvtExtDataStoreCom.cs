/*
 * Reads a single string field that is stored on Revit elements through extensible storage, and
 * turns the stored catalog ids of selected elements into a tree for display.
 * GetRvtSelectedItemsProps walks the selection and calls GetData twice per element, once for its
 * type and once for the instance. GetData checks the element, finds or creates the schema through
 * BuildSchema, and reads the field through GetCatalog. That read is wrapped in its own transaction
 * unless the caller asks otherwise. The schema settings come from the constructor and are shared
 * by every read this object makes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.ExtensibleStorage;
using QUAMEREX.DL.Models;
using QUAMEREX.DL.Models.CalcSettings;

namespace QUAMEREX.RVT
{
    public class RvtExtDataStoreCom
    {
        public string SchemaName { get; set; }
        public string FieldName { get; set; }
        public string FieldDoc { get; set; }

        public Guid SchemaUid { get; set; }

        private AccessLevel readAccess { get; set; }

        private AccessLevel writeAccess { get; set; }

        public string VendorId { get; set; }

        public string SchemaDescription { get; set; }

        public string APP_UID { get; set; }

        /// <summary>
        /// uid must be a Guid string or new Guid throws; SDd is read dynamically, so a settings
        /// object lacking schemaName, fieldName, fieldDoc, vendorId, schemaDescription or APP_UID
        /// fails only at runtime, here.
        /// </summary>
        public RvtExtDataStoreCom(
            string uid,
            dynamic SDd,
            AccessLevel readAccess = AccessLevel.Public,
            AccessLevel writeAccess = AccessLevel.Public)
        {
            SchemaUid = new Guid(uid);
            SchemaName = SDd.schemaName;
            FieldName = SDd.fieldName;
            FieldDoc = SDd.fieldDoc;
            this.readAccess = readAccess;
            this.writeAccess = writeAccess;
            VendorId = SDd.vendorId;
            SchemaDescription = SDd.schemaDescription;
            APP_UID = SDd.APP_UID;
        }

        /// <summary>
        /// Returns the stored string, or empty when the element has no entity for the schema, the
        /// field cannot be read, or the wrapping transaction does not commit; a null element throws
        /// before any schema work.
        /// </summary>
        public string GetData(Document rvtDoc, Element e, bool outOfTransaction = false)
        {
            string dataString = string.Empty;
            CheckElement(e);
            var schema = BuildSchema();
            if (outOfTransaction)
            {
                dataString = GetCatalog(schema, e);
                return dataString;
            }
            else
            {
                using (Transaction t = new Transaction(rvtDoc))
                {
                    t.Start(": extracting data from " + SchemaName + " " + e.Name);
                    dataString = GetCatalog(schema, e);
                    TransactionStatus sts = t.Commit();

                    // A value already read is discarded when the commit fails, so callers see the
                    // same empty string as for "no data".
                    if (sts != TransactionStatus.Committed)
                    {
                        return string.Empty;
                    }
                }
            }
            return dataString;
        }

        private string GetCatalog(Schema sch, Element elm)
        {
            string rtString = string.Empty;
            // GetEntity yields an invalid entity when the element carries nothing for this schema,
            // which the check below turns into an empty result.
            Entity ent = elm.GetEntity(sch);

            if (ent == null || !ent.IsValid())
            {
                return string.Empty;
            }

            // Any failure from GetField or Get is swallowed and leaves the empty string, for
            // example when a schema found by Lookup has no field named FieldName.
            try
            {
                rtString = ent.Get<string>(sch.GetField(FieldName));
            }
            catch (Exception)
            {
            }
            return rtString;
        }

        private static void CheckElement(Element e)
        {
            if (e == null)
                throw new Exception("The element shouldn't be null for boking an entity!");
        }

        /// <summary>
        /// Lookup returns a schema already registered under SchemaUid as is, so the builder
        /// settings below apply only the first time this Guid is seen in the session.
        /// </summary>
        private Schema BuildSchema()
        {
            Schema sch = Schema.Lookup(SchemaUid);
            if (sch != null) return sch;

            var schemaBuilder = new SchemaBuilder(SchemaUid);

            schemaBuilder.SetVendorId(VendorId);

            schemaBuilder.SetSchemaName(SchemaName);

            schemaBuilder.SetReadAccessLevel(readAccess);

            schemaBuilder.SetWriteAccessLevel(writeAccess);

            schemaBuilder.SetDocumentation(SchemaDescription);

            // APP_UID must also parse as a Guid, or schema creation throws here.
            schemaBuilder.SetApplicationGUID(new Guid(APP_UID));

            // The schema holds exactly one field, a string, which is what GetCatalog reads back.
            FieldBuilder fb = schemaBuilder.AddSimpleField(FieldName, typeof(string));

            fb.SetDocumentation(FieldDoc);

            sch = schemaBuilder.Finish();

            return sch;

        }

        /// <summary>
        /// Builds, for each element, a chain of category node, then family node, then type node,
        /// then instance node, and passes the category node to AddToCatalogSelected; elements
        /// without an ElementType are skipped.
        /// </summary>
        public SelectedCatalogTreeViewItem GetRvtSelectedItemsProps(UIDocument uiDoc, string catalogUid, List<Element> elmtsSelected)
        {
            SelectedCatalogTreeViewItem rst = new SelectedCatalogTreeViewItem();
            List<Element> elements = elmtsSelected;
            Document rvtDoc = uiDoc.Document;
            foreach (Element el in elements)
            {
                var ownTypeId = el.GetTypeId();
                var eleType = rvtDoc.GetElement(ownTypeId) as ElementType;
                if (eleType == null)
                    continue;
                // The category node stores the category id, while the family node keeps no Revit
                // id.
                SelectedTreeViewItem ModelCatTypeClssItem = new SelectedTreeViewItem() { Title = el.Category.Name, RvtObjId = el.Category.Id.Value ,IsRvtObj = true};
                SelectedTreeViewItem typeCatFamilyItem = new SelectedTreeViewItem() { Title = eleType.FamilyName, IsRvtObj = true };
                ModelCatTypeClssItem.Childs.Add(typeCatFamilyItem);

                // The type's stored string is read in its own transaction and parsed into catalog
                // elements; an empty string is passed straight to GetCatElmntColl.
                string strCatIds = GetData(rvtDoc, eleType, false);
                var typeCalogIds = CatalogElement.GetCatElmntColl(strCatIds);
                SelectedTreeViewItem typeCatalogItem = new SelectedTreeViewItem();
                foreach (CatalogElement ctm in typeCalogIds)
                {
                    typeCatalogItem.CatalogIds.Add(new CatalogItem(ctm.CatalogElementId));
                }
                typeCatalogItem.Title = eleType.Name;
                typeCatalogItem.RvtObjId = (eleType as Element).Id.Value;
                typeCatalogItem.Type_Uid = (eleType as Element).UniqueId;
                typeCatalogItem.Inst_UId = el.UniqueId;
                typeCatalogItem.Inst_Category_Name = el.Category.Name;
                typeCatalogItem.Type_FamilyName = eleType.FamilyName;
                typeCatalogItem.Type_Name = (eleType as Element).Name;
                typeCatFamilyItem.Childs.Add(typeCatalogItem);

                var instCatalogItem = new SelectedTreeViewItem();
                instCatalogItem.Title = el.Name;
                instCatalogItem.RvtObjId = el.Id.Value;
                instCatalogItem.Type_Uid = (eleType as Element).UniqueId;
                instCatalogItem.Inst_UId = el.UniqueId;
                instCatalogItem.Inst_Category_Name = el.Category.Name;
                instCatalogItem.Type_FamilyName = eleType.FamilyName;
                instCatalogItem.Type_Name = (eleType as Element).Name;
                // The instance is read separately from its type, so the type node and the instance
                // node each carry only their own catalog ids.
                string strInstCatIds = GetData(rvtDoc, el, false);
                var instCalogIds = CatalogElement.GetCatElmntColl(strInstCatIds);
                foreach (CatalogElement ctm in instCalogIds)
                {
                    instCatalogItem.CatalogIds.Add(new CatalogItem(ctm.CatalogElementId));
                }
                typeCatalogItem.Childs.Add(instCatalogItem);
                rst.AddToCatalogSelected(ModelCatTypeClssItem);
            }
            return rst;
        }
    }
}
