/*
 * Holds a non-null list of RvtData; its string form is whatever App.WriteStr produces for that
 * list.
 */
using System.Collections.Generic;
using static QUAMEREX.SL.JsonSrv;

namespace QUAMEREX.DL.Models
{
    public class RvtAttachedData
    {
        public List<RvtData> RvtDatas { get; set; } = new List<RvtData>();

        public override string ToString()
        {
            return App.WriteStr(RvtDatas);
        }
    }
}
