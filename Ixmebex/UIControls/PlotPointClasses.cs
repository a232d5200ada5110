using System;
using Ixmebex.Helpers;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Class to hold a button name and button pushed state
    /// </summary>
    [Serializable]
    public class ButtonState
    {
        /// <summary>
        /// Name of the button
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// State of the button, true=pressed, false=released
        /// </summary>
        public bool Pushed { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ButtonState()
        {
            // Default state is an empty name and a released button.
            Name = String.Empty;
            Pushed = false;
        }

        /// <summary>
        /// Constructor with value
        /// </summary>
        /// <param name="name">Name of button</param>
        /// <param name="bPushed">State of button, true=pressed, false=released</param>
        public ButtonState(string name, bool bPushed)
        {
            // The name is stored as given; a null is not replaced, so only the parameterless
            // constructor guarantees a non-null Name.
            Name = name;
            Pushed = bPushed;
        }
    }
    /// <summary>
    /// Base plot point class.  Holds a PTPDateTime only
    /// </summary>
    [Serializable]
    public class PlotPoint
    {
        /// <summary>
        /// Time of the point
        /// </summary>
        public PTPDateTime DateTime { get { return m_DateTime; } set { m_DateTime = value; } }

        /// <summary>
        /// Maintained DateTime value
        /// </summary>
        private PTPDateTime m_DateTime = PTPDateTime.MinValue;

        /// <summary>
        /// Constructor, primes the DateTime
        /// </summary>
        /// <param name="dt">PTPDateTime to initialise object with</param>
        public PlotPoint(PTPDateTime dt) 
        { 
            // The MinValue field initialiser is always replaced here, since no constructor leaves
            // DateTime unset.
            DateTime = dt; 
        }

        /// <summary>
        /// Override of ToString
        /// </summary>
        /// <returns>String of DateTime</returns>
        public override string ToString()
        {
            // Both derived ToString overrides start with this text, so changing this format
            // changes every point's readable output.
            return DateTime.ToString("yyyy/MM/dd HH:mm:ss.fff");
        }
    }
    /// <summary>
    /// Class used to provide a PlotPoint with an X and Y paramater
    /// </summary>
    [Serializable]
    public class XYPlotPoint : PlotPoint
    {
        /// <summary>
        /// X Value
        /// </summary>
        public double XValue { get { return m_dXValue; } set { m_dXValue = value; } }

        /// <summary>
        /// Y Value
        /// </summary>
        public double YValue { get { return m_dYValue; } set { m_dYValue = value; } }

        /// <summary>
        /// Maintained X Value
        /// </summary>
        private double m_dXValue = double.MinValue;

        /// <summary>
        /// Maintained Y Value
        /// </summary>
        private double m_dYValue = double.MinValue;

        /// <summary>
        /// Constructor that initialises all settings
        /// </summary>
        /// <param name="dt">PTPDateTime to intiailse PlotPoint with</param>
        /// <param name="xValue">Value for X</param>
        /// <param name="yValue">Value for Y</param>
        public XYPlotPoint(PTPDateTime dt, double xValue, double yValue) : base(dt)
        {
            // This is the only constructor, so the double.MinValue field defaults are always
            // overwritten here.
            XValue = xValue;
            YValue = yValue;
        }

        /// <summary>
        /// ToString override
        /// </summary>
        /// <returns>String of DateTime, X and Y values</returns>
        public override string ToString()
        {
            // F3 rounds each value to three decimals using the current culture, so 1.23456 shows
            // as 1.235, with a comma separator under some cultures.
            return base.ToString() + ":  X=" + XValue.ToString("F3") + " Y=" + YValue.ToString("F3");
        }
    }

    /// <summary>
    /// Class to provide a PlotPoint item with a Y value
    /// </summary>
    [Serializable]
    public class TimePlotPoint : PlotPoint
    {
        /// <summary>
        /// Y Value
        /// </summary>
        public double YValue { get { return m_dYValue; } set { m_dYValue = value; } }
        
        /// <summary>
        /// Maintained Y Value
        /// </summary>
        private double m_dYValue = double.MinValue;

        /// <summary>
        /// Constructor with initialiser
        /// </summary>
        /// <param name="dt">PTPDateTime initialiser</param>
        /// <param name="yValue">Y Value</param>
        public TimePlotPoint(PTPDateTime dt, double yValue) : base(dt)
        {
            // The only constructor always sets Y, so the double.MinValue default never survives
            // construction.
            YValue = yValue;
        }

        /// <summary>
        /// ToString Override
        /// </summary>
        /// <returns>String of DateTime and Y value</returns>
        public override string ToString()
        {
            // Same layout as XYPlotPoint without the X part, e.g. a Y of 2.5 appears as "Y=2.500".
            return base.ToString() + ":  Y=" + YValue.ToString("F3");
        }
    }
}
