// Stand-in for the enums and delegates of the Iocomp plotting component (a commercial library no
// registry serves). Only the members that 004's Graph.cs and Graph.Designer.cs use.
namespace Iocomp.Types
{
    public enum BorderStyleControl { None }

    public enum PlotPenStyle { Solid, Dot }

    public enum PlotDataCursorMultipleStyle { Group }

    /// <summary>
    /// What a PlotToolBarButton does when clicked. TrackingResume is the default, so a button with
    /// no Command set resumes tracking.
    /// </summary>
    public enum PlotToolBarCommandStyle { TrackingResume, TrackingPause, ZoomAxesOut, ZoomAxesIn, ZoomSelection, ToggleDataCursor, Properties }

    public enum TextFormatDoubleStyle { Number, DateTime }

    public enum PrecisionStyle { Digits }

    public enum PlotTrackingAlignFirstStyle { Max }

    /// <summary>
    /// SpanAsTimeOrPoints keeps the span and puts the newest point at the max end; ZoomToFit fits
    /// the axis to the data in view.
    /// </summary>
    public enum PlotTrackingStyle { SpanAsTimeOrPoints, ZoomToFit }

    public enum ScaleGeneratorStyle { Auto, Fixed }

    public enum TextRotation { None, BottomToTop }

    public enum PlotMarkerStyle { Circle }
}

namespace Iocomp.Delegates
{
    public delegate void BoundsChangeEventHandler(object sender, Iocomp.Classes.BoundsEventArgs e);
}
