using System.Drawing;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Hands out channel colours from a fixed palette that shows on the graphs' black
    /// background, starting again after the last.
    /// </summary>
    public static class GraphColours
    {
        private static readonly Color[] s_Colours = new Color[]
        {
            Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Orange,
            Color.DeepSkyBlue, Color.Red, Color.White, Color.Gold, Color.SpringGreen,
        };
        private static int s_nNext = 0;
        private static readonly object s_Lock = new object();

        /// <summary>
        /// Next colour of the palette.
        /// </summary>
        public static Color GetColour()
        {
            lock (s_Lock)
            {
                Color colour = s_Colours[s_nNext];
                s_nNext = (s_nNext + 1) % s_Colours.Length;
                return colour;
            }
        }
    }
}
