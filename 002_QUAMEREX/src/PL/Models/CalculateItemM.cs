using CommunityToolkit.Mvvm.Messaging.Messages;
using System.Diagnostics;

namespace QUAMEREX.PL.Models
{
    /// <summary>
    /// Calculation catalog item model class.
    /// </summary>
    public class CalculateItemM : BaseM
    {
        /// <summary>
        /// Starts null, unlike Units, which starts empty.
        /// </summary>
        private string id;

        /// <summary>
        /// Get or set catalog item id.
        /// </summary>
        /// <value> Catalog item id. </value>
        public string Id
        {
            get { return id; }
            set
            {
                SetProperty(ref id, value);
                OnPropertyChanged(nameof(Id));
            }
                
        }



        private string units = string.Empty;

        /// <summary>
        /// Get or set catalog item units.
        /// </summary>
        /// <value> Catalog item units. </value>
        public string Units
        {
            get { return units; }
            set
            {
                SetProperty(ref units, value);
                OnPropertyChanged(nameof(Units));
            }
                
        }



        /// <summary>
        /// Changing Price or Quantity does not update Sum or TotalValue; callers must set those
        /// themselves.
        /// </summary>
        private double price;

        /// <summary>
        /// Get or set catalog item price.
        /// </summary>
        /// <value> Catalog item price. </value>
        public double Price
        {
            get { return price; }
            set
            {
                SetProperty(ref price, value);
                OnPropertyChanged(nameof(Price));
            }
                
        }



        /// <summary>
        /// Held as a whole number, so fractional counts cannot be stored here; measured amounts go
        /// in TotalValue.
        /// </summary>
        private int quantity;

        /// <summary>
        /// Get or set catalog item quantity.
        /// </summary>
        /// <value> Catalog item quantity </value>
        public int Quantity
        {
            get { return quantity; }
            set
            {
                SetProperty(ref quantity, value);
                OnPropertyChanged(nameof(Quantity));


            }
                
        }


        /// <summary>
        /// Stored as given, never computed here.
        /// </summary>
        private double sum;

        /// <summary>
        /// Get or set catalog item total price.
        /// </summary>
        /// <value> Catalog item total price. </value>
        public double Sum
        {
            get { return sum; }
            set
            {
                SetProperty(ref sum, value);
                OnPropertyChanged(nameof(Sum));
            }
                
        }


        private double totalValue;

        /// <summary>
        /// Gets or sets the catalog item total value based on calculation type.
        /// </summary>
        /// <value>
        /// The total value.
        /// </value>
        public double TotalValue
        {
            get { return totalValue; }
            set
            {
                SetProperty(ref totalValue, value);
                OnPropertyChanged(nameof(TotalValue));
            }
        }



        /// <summary>
        /// Starts null until assigned.
        /// </summary>
        private string itemCategoryName;

        /// <summary>
        /// Item catalog name.
        /// </summary>
        /// <value> Item catalog name. </value>
        public string ItemCategoryName
        {
            get { return itemCategoryName; }
            set
            {
                SetProperty(ref itemCategoryName, value);
                OnPropertyChanged(nameof(ItemCategoryName));
            }
        }


        private string description;

        /// <summary>
        /// Gets or sets the catalog item description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get { return description; }
            set
            {
                SetProperty(ref description, value);
                OnPropertyChanged(nameof(Description));
            }
        }



        /// <summary>
        /// Plain property without change notification and null until set. Replacing or editing the
        /// list does not refresh bound views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<long> instanceList;

        /// <summary>
        /// Gets or sets the instance list.
        /// </summary>
        /// <value>
        /// The instance list.
        /// </value>
        public List<long> InstanceList
        {
            get { return instanceList; }
            set { instanceList = value; }
        }

    }
}
