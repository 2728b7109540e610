/*
 * Stores one catalog identifier as a string, empty by default, and copies itself with a plain
 * memberwise copy.
 */
using System.Diagnostics;
using QUAMEREX.Utils;

namespace QUAMEREX.PL.Models
{
    public class ActiveCatalogM : BaseM, ICloneable
    {


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string uid = string.Empty;

        public string Uid
        {
            get { return uid; }
            set { uid = value; }

        }


        public object Clone()
        {
            return MemberwiseClone();
        }

    }
}
