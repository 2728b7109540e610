/*
 * Holds one pending request id as an int; Take atomically reads it and resets it to zero, and Make
 * atomically overwrites it.
 */
using System.Threading;

namespace QUAMEREX.RVT
{
    public class RvtRequestActionCom
    {
        private int requestId = 0;
        public RvtRequestActionId Take()
        {
            return (RvtRequestActionId)Interlocked.Exchange(ref requestId, 0);
        }

        public void Make(RvtRequestActionId request)
        {
            Interlocked.Exchange(ref requestId, (int)request);
        }
    }
    
}
