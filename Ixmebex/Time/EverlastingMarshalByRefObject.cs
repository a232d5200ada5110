using System;

namespace Ixmebex.Time
{
    /// <summary>
    /// A remoted object that never expires: a null lifetime lease keeps it alive as long as its
    /// process runs.
    /// </summary>
    public class EverlastingMarshalByRefObject : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
