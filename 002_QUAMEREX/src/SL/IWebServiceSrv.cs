/*
 * Interface that supplies a Catalog and its CatalogInfo metadata.
 */
using QUAMEREX.DL.Models;

namespace QUAMEREX.SL
{
    public interface IWebServiceSrv
    {
        Catalog GetCatalogData();
        CatalogInfo GetCatalogMetadata();
    }
}
