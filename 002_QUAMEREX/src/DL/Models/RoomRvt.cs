using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace QUAMEREX.DL.Models
{
    /// <summary>
    /// A room with its name, number, the ids of boundary elements and the ids of catalog elements
    /// inside it.
    /// </summary>
    public class RoomRvt
    {
        public string Name { get; set; }
        public string Number { get; set; }

        public List<string> CatElmntIdColl { get; set; } = new List<string>();
        public List<int> BoundaryElementIdColl { get; set; } = new List<int>();

        public List<XYZ> BoundaryElementCenterColl { get; set; }

        /// <summary>
        /// The given list is stored as is, not copied, so later changes by the caller show here; a
        /// null list makes IsRoomContainElmnt throw.
        /// </summary>
        public RoomRvt(string name,string number, List<int> boundaryElementIdColl)
        {
            Name = name;
            Number = number;
            BoundaryElementIdColl = boundaryElementIdColl;
        }

        /// <summary>
        /// Входит ли элемент в ограничивающие элементы комнаты
        /// </summary>
        /// <param name="elmntId"></param>
        /// <returns></returns>
        public bool IsRoomContainElmnt(int elmntId)
        {
            return BoundaryElementIdColl.Exists(x => x == elmntId);
        }

        /// <summary>
        /// Если в комнату не входит ни один элеммент
        /// </summary>
        /// <returns></returns>
        public bool IsEmptyRoom()
        {
            // Looks only at CatElmntIdColl; a room with boundary elements but no catalog elements
            // counts as empty.
            return CatElmntIdColl.Count == 0 ? true : false;
        }
    }
}
