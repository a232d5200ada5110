using System;

namespace Ixmebex.Generic.DataTypes.Primitives
{
    /// <summary>
    /// The handler signature DecimatedDelegate groups, throttles and fires.
    /// </summary>
    public delegate void BaseDelegate(object sender, EventArgs e);

    /// <summary>
    /// Marker for handler targets that must be called on the firing thread, as ISynchronizeInvoke
    /// targets are, even though they are not controls.
    /// </summary>
    public interface IForceSynchronizeInvoke
    {
    }
}
