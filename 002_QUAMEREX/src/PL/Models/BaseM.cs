using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace QUAMEREX.PL.Models
{
    /// <summary>
    /// Base model class.
    /// All model classes should inherit from this class.
    /// </summary>
    public class BaseM : ObservableObject, IDisposable
    {
        /// <summary>
        /// Initialize new instance of <see cref="BaseM"/>.
        /// </summary>
        public BaseM()
        {

        }

        /// <summary>
        /// No finalizer is declared here, so SuppressFinalize only matters for a derived class that
        /// adds one.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Derived classes override this and release managed state only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                
            }
        }
    }
}
