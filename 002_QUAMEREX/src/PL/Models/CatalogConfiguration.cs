/*
 * Combines an ExcelConfiguration with a list of CatalogUnitDefinition entries, and Clone gives the
 * copy its own configuration object and its own list.
 */
using System.Diagnostics;
using QUAMEREX.DL.Models;
using QUAMEREX.PL.Models;

namespace QUAMEREX.PL.Models;

public class CatalogConfiguration : BaseM, ICloneable
{

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ExcelConfiguration excelConfiguration = new ExcelConfiguration();

    public ExcelConfiguration ExcelConfiguration
    {
        get { return excelConfiguration; }
        set { excelConfiguration = value;  }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<CatalogUnitDefinition> catalogUnitDefinitions = new List<CatalogUnitDefinition>();

    public List<CatalogUnitDefinition> CatalogUnitDefinitions
    {
        get { return catalogUnitDefinitions; }
        set { catalogUnitDefinitions = value; }
    }


    public object Clone()
    {
        CatalogConfiguration catalogConfiguration = (CatalogConfiguration)MemberwiseClone();
        catalogConfiguration.ExcelConfiguration = (ExcelConfiguration)ExcelConfiguration.Clone();
        // Builds a new list with a clone of each definition, in order, so adding or removing
        // entries on the copy leaves the source list as it was; an empty source gives an empty
        // list.
        List<CatalogUnitDefinition> cud = new List<CatalogUnitDefinition>();
        foreach (CatalogUnitDefinition item in CatalogUnitDefinitions)
        {
            cud.Add((CatalogUnitDefinition)item.Clone());
        }

        catalogConfiguration.CatalogUnitDefinitions = cud;

        return catalogConfiguration;

    }
}
