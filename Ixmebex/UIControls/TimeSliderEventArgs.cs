using System;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// What TimeSlider.SliderMoved tells its host: either the slider's normalised position (0-1,
    /// or -1 when a drag has ended), or for a mouse wheel turn only WheelDelta.
    /// </summary>
    public class TimeSliderEventArgs : EventArgs
    {
        public double SliderPosition { get; set; }

        public int WheelDelta { get; set; }
    }
}
