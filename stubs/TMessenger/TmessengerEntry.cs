// Stand-in for the messenger (an outside program) and its entry assembly, which MsgHelper loads
// from the messenger's Common folder and calls by reflection. It delivers the client message where
// the user sees it: on standard output.
namespace TMessenger
{
    public static class TmessengerEntry
    {
        public static void SendClientMsg(string msg)
        {
            Console.WriteLine(msg);
        }
    }
}
