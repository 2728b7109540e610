/*
 * Names a Revit request action; NONE is the default value 0.
 */
namespace QUAMEREX.RVT
{
    public enum RvtRequestActionId
    {
        NONE,
        GET_RVT_SELECTED_ITEMS_PROPS
    }
}
