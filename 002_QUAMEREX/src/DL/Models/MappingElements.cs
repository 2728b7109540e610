/*
 * Integer Id with instance-level and type-level RvtData lists; both lists start null.
 */
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    public class MappingElements
    {
        public int Id { get; set; }
        public List<RvtData> RvtAttachedInst { get; set; }
        public List<RvtData> RvtAttachedType { get; set; }
    }
}
