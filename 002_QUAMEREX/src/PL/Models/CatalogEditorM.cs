/*
 * Holds the data a catalog editor binds to: a list of unit definitions and an observable
 * collection of UnitsCatalogM items, both starting empty rather than null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QUAMEREX.DL.Models;
using QUAMEREX.Utils;

namespace QUAMEREX.PL.Models
{
    public class CatalogEditorM : BaseM
    {
        private List<CatalogUnitDefinition> catalogUnitDefinitions = new List<CatalogUnitDefinition>();

        public List<CatalogUnitDefinition> CatalogUnitDefinitions
        {
            get { return catalogUnitDefinitions; }
            set
            {
                // Replacing either collection raises PropertyChanged, but edits inside the plain
                // List raise nothing; only the ObservableCollection reports its own adds and
                // removes.
                SetProperty(ref catalogUnitDefinitions, value);
                OnPropertyChanged(nameof(CatalogUnitDefinitions));
            }
                
        }



        private ObservableCollection<UnitsCatalogM> unitsCatalogs = new ObservableCollection<UnitsCatalogM>();

        public ObservableCollection<UnitsCatalogM> UnitsCatalogs
        {
            get { return unitsCatalogs; }
            set
            {
                SetProperty(ref unitsCatalogs, value);
                OnPropertyChanged(nameof(UnitsCatalogs));
            }
                
        }
    }
}
