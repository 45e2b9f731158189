/*
 * Parses a CRM target that lists product catalogs. After the shared CrmTarget fields are read,
 * each element of the "catalogs" array is read into a Catalog, and the list is exposed read-only.
 * CrmProductTarget reuses this parsing and only retags Type.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmCatalogTarget : CrmTarget, ICrmCatalogTarget
    {
        private const string CatalogsKey = "catalogs";

        public CrmCatalogTarget()
        {
        }

        #region ICrmCatalogTarget Members

        public ICollection<ICatalog> Catalogs { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.CatalogCrmTarget;

            // The list is built even when the key is absent, so after Read, Catalogs is an empty
            // collection rather than null.
            var catalogs = new List<ICatalog>();

            if (input.Contains(CatalogsKey))
            {
                foreach (IJSonObject json in input[CatalogsKey].ArrayItems)
                {
                    var catalog = new Catalog();
                    catalog.Read(json);

                    catalogs.Add(catalog);
                }
            }

            Catalogs = catalogs.AsReadOnly();
        }

        #endregion
    }
}
