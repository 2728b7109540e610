/*
 * Says whether an icon comes from a Path or from MahAppMaterial.
 */
namespace QUAMEREX.DL.Models
{
    public enum IconSourceType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        Path = 1,
        MahAppMaterial = 2
    }
}
