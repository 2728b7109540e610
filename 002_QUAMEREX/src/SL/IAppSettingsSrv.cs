/*
 * Interface for reading and writing AppSettings in a given assembly directory.
 */
using QUAMEREX.DL.Models;

namespace QUAMEREX.SL
{
    public interface IAppSettingsSrv
    {
        AppSettings Read(string assemblyDirectory);
        bool Write(AppSettings model, string assemblyDirectory);
    }
}
