/*
 * Logging interface with one method per level; ERR sends a client message only on request.
 */
namespace QUAMEREX.SL
{
    public interface ILogSrv
    {
        void INF(string msg);
        void WRN(string msg);
        void ERR(string msg, bool sendClientMsg = false);
        void FAT(string msg);
        void DBG(string msg);
    }
}
