/*
 * Holds the application settings as observable properties that bound views can watch. These cover
 * the active catalog, two right-to-left flags, the element selection rule, display toggles, a
 * browser font size and the catalogs folder. The catalogs folder falls back to a folder beside the
 * assembly while none is stored. Clone returns a copy that owns a separate active catalog object.
 */
using System;
using System.IO;
using QUAMEREX.Utils;
using static QUAMEREX.Utils.CatalogHelper;

namespace QUAMEREX.PL.Models
{
    /// <summary>
    /// App Settings class.
    /// </summary>
    public class AppSettingsM : BaseM, ICloneable
    {

        /// <summary>
        /// Starts as a new object with an empty Uid, so ActiveCatalog is non-null on a fresh
        /// instance and Clone has something to copy.
        /// </summary>
        private ActiveCatalogM activeCatalog = new ActiveCatalogM();
  
        /// <summary>
        /// Get or set active catalog.
        /// </summary>
        /// <value> Active catalog. </value>
        public ActiveCatalogM ActiveCatalog
        {
            get { return activeCatalog; }
            set
            {
                // SetProperty raises PropertyChanged only when the value differs; the explicit
                // OnPropertyChanged after it fires on every assignment, so listeners hear even
                // unchanged writes.
                SetProperty(ref activeCatalog, value);
                OnPropertyChanged(nameof(ActiveCatalog));
            }
        }



        private bool isRTL;

        /// <summary>
        /// Is the application right to left.
        /// </summary>
        public bool IsRTL
        {
            get { return isRTL; }
            set
            {
                SetProperty(ref isRTL, value);
                OnPropertyChanged(nameof(IsRTL));
            }
        }


        private bool isCalcViewRTL;

        /// <summary>
        /// Is calculation view right to left.
        /// </summary>
        public bool IsCalcViewRTL
        {
            get { return isCalcViewRTL; }
            set
            {
                SetProperty(ref isCalcViewRTL, value);
                OnPropertyChanged(nameof(IsCalcViewRTL));
            }
        }


        private GetRvtElementsRule selectionType;

        /// <summary>
        /// Get or set selection type rule.
        /// </summary>
        /// <value> Selection type rule. </value>
        public GetRvtElementsRule SelectionType
        {
            get { return selectionType; }
            set
            {
                SetProperty(ref selectionType, value);
                OnPropertyChanged(nameof(SelectionType));
            }
        }


        private bool isShowId;

        /// <summary>
        /// Show item id in calculated revit elements.
        /// </summary>
        public bool IsShowId
        {
            get { return isShowId; }
            set
            {
                SetProperty(ref isShowId, value);
                OnPropertyChanged(nameof(IsShowId));
            }
        }


        private bool isShowItemCategoryName;

        /// <summary>
        /// Show item category name in calculated revit elements.
        /// </summary>
        public bool IsShowItemCategoryName
        {
            get { return isShowItemCategoryName; }
            set
            {
                SetProperty(ref isShowItemCategoryName, value);
                OnPropertyChanged(nameof(IsShowItemCategoryName));
            }
        }


        private bool isOnSelectShowOrSelectElements;

        public bool IsOnSelectShowOrSelectElements
        {
            get { return isOnSelectShowOrSelectElements; }
            set
            {
                SetProperty(ref isOnSelectShowOrSelectElements, value);
                OnPropertyChanged(nameof(IsOnSelectShowOrSelectElements));
            }
        }


        /// <summary>
        /// Used until something assigns a value; the setter applies no range check.
        /// </summary>
        private double browserFontSize = 12;

        public double BrowserFontSize
        {
            get { return browserFontSize; }
            set
            {
                SetProperty(ref browserFontSize, value);
                OnPropertyChanged(nameof(BrowserFontSize));

            }
        }


        /// <summary>
        /// Empty means the default location, so this field and the CatalogsRootPath getter can
        /// return different values.
        /// </summary>
        private string catalogsRootPath = string.Empty;

        public string CatalogsRootPath
        {
            get 
            {
                // Null and empty both select the default, giving Path.Combine(assembly folder,
                // "Catalogs"), that is the assembly folder followed by a Catalogs subfolder.
                if(string.IsNullOrEmpty(catalogsRootPath))
                {
                    return Path.Combine(CatalogHelper.AssemblyDirectory,"Catalogs");
                }
                else return catalogsRootPath; 
            }
            set
            {
                // Assigning an empty string brings the default back, because the getter computes
                // the default and never writes it into the field.
                SetProperty(ref catalogsRootPath, value);
                OnPropertyChanged(nameof(CatalogsRootPath));
            }
                
        }


        /// <summary>
        /// Initialize new instance of <see cref="AppSettingsM"/> class.
        /// </summary>
        public AppSettingsM()
        {
            
        }

       

        /// <summary>
        /// Cloning settings.
        /// </summary>
        /// <returns> Cloned object. </returns>
        public object Clone()
        {
            // MemberwiseClone copies every field, so until the next line the clone shares this
            // instance's ActiveCatalogM.
            AppSettingsM appSettingsM = (AppSettingsM)MemberwiseClone();
            // Goes through the setter, so the clone raises change notifications; a shallow copy of
            // ActiveCatalogM is enough because it holds only a string.
            appSettingsM.ActiveCatalog = (ActiveCatalogM)ActiveCatalog.Clone();

            return appSettingsM;

        }
    }
}
