/*
 * Kind of Revit command target: Instance, Type or Rule.
 */
namespace QUAMEREX.Utils
{
    public enum RvtCmdType
    {
        Instance,
        Type,
        Rule
    }
}
