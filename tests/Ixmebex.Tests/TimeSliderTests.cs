/*
 * Moves the TimeSlider of a GraphContainerWithSlider with a simulated drag, a click at the track
 * end and a wheel turn. Every SliderMoved event is recorded as position/wheel-delta text. After
 * each move the test checks that the active graph's X span, in seconds, matches
 * Graph.ConvertNormalizedSliderPositionToTimeSpanSeconds for the slider position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("Graphs")]
    public class TimeSliderTests
    {
        [Fact]
        public void DraggingClickingAndTheWheelMoveTheSliderAndTheActiveGraphsSpanFollows()
        {
            GraphContainerWithSlider container = new GraphContainerWithSlider();
            using (Form form = GraphUi.Show(container, new Size(600, 400)))
            {
                Graph graph = container.ActivateGraph(container.CreateGraph(null, GraphType.StackedTimeSeries, "Attitude", 1000));
                TimeSlider slider = container.TimeSlider;
                List<string> moves = new List<string>();
                slider.SliderMoved += (s, e) => moves.Add(e.SliderPosition.ToString("0.00") + "/" + e.WheelDelta);

                // The slider stands at the graph's ten minutes.
                Assert.Equal(600, Graph.ConvertNormalizedSliderPositionToTimeSpanSeconds(slider.SliderPosition), 3);

                // Track runs from half a button width in from each end.
                int y = slider.Height / 2;
                int trackX = 30, trackWidth = slider.Width - 60;
                GraphUi.MoveTo(slider, new Point(trackX, y));
                GraphUi.Button(1, true);
                GraphUi.MoveTo(slider, new Point(trackX + trackWidth / 2, y));
                GraphUi.Button(1, false);
                // The drag reports the press position and then the drag position, followed by
                // -1.00 on release. The events arrive through window messages, so the test pumps
                // until all three are in.
                GraphUi.PumpUntil(() => moves.Count >= 3);
                Assert.Equal(new[] { "0.00/0", "0.50/0", "-1.00/0" }, moves.ToArray());
                // The X axis span is in days, so multiplying by 86400 gives seconds for the
                // comparison.
                Assert.Equal(Graph.ConvertNormalizedSliderPositionToTimeSpanSeconds(0.5), graph.XAxes[0].Span * 86400, 3);

                moves.Clear();
                GraphUi.PointerClick(slider, new Point(trackX + trackWidth, y));
                GraphUi.PumpUntil(() => moves.Count >= 2);
                Assert.Equal(new[] { "1.00/0", "-1.00/0" }, moves.ToArray());
                // The far end of the track is position 1.00, which the assertion ties to a span of
                // seven days.
                Assert.Equal(7 * 86400, graph.XAxes[0].Span * 86400, 3);

                // A wheel turn away from the user narrows the span a step.
                moves.Clear();
                GraphUi.Button(4, true);
                GraphUi.Button(4, false);
                GraphUi.PumpUntil(() => moves.Count >= 1);
                // The wheel event carries a delta of 120 and reports 0.00 in place of a position,
                // while the slider itself ends up below 1.
                Assert.Equal(new[] { "0.00/120" }, moves.ToArray());
                Assert.True(slider.SliderPosition < 1);
                Assert.Equal(Graph.ConvertNormalizedSliderPositionToTimeSpanSeconds(slider.SliderPosition), graph.XAxes[0].Span * 86400, 3);
            }
        }
    }
}
