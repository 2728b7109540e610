/*
 * Catalog entry keyed by an Id given at construction, with a description defaulting to empty and a
 * price.
 */
namespace QUAMEREX.DL.Models
{
    public class CatalogItem
    {
        public CatalogItem(string Id)
        {
            this.Id = Id;
        }

        public string Id { get; set; } = string.Empty;
        public string CatDescription { get; set; } = string.Empty;
        public double Price { get; set; }
    }
}
