namespace Ixmebex.UIControls
{
    /// <summary>
    /// Kinds of graph. A new Graph is XYScatter until SetXAxisTimeBased makes it a
    /// StackedTimeSeries; only those two are built by Graph, the others are read from saved files.
    /// </summary>
    public enum GraphType
    {
        XYScatter = 0,
        StackedTimeSeries,
        SideBySideTimeSeries,
        TravelTime,
    }
}
