/*
 * Builds a PipeDrawer from a Pipe XML element and checks its id, its display name and when a port
 * change calls for a redraw.
 */
using System.Xml;
using FeedPages;
using Xunit;

namespace Ixmebex.Tests
{
    public class PipeDrawerTests
    {
        private static PipeDrawer Pipe(int nIn, int nOut)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(string.Format("<Pipe><Id>2</Id><Name>P</Name><InPort>{0}</InPort><OutPort>{1}</OutPort></Pipe>", nIn, nOut));
            return new PipeDrawer(doc.DocumentElement);
        }

        [Fact]
        public void PipeIdIgnoresDirectionAndPortChangeMarksRedraw()
        {
            PipeDrawer p = Pipe(3, 7);
            // 7 << 16 is 458752, and adding 3 gives 458755. The swapped pipe gets the same value,
            // so the direction of the pipe does not change the id.
            Assert.Equal(458755u, p.m_Id);
            Assert.Equal(p.m_Id, Pipe(7, 3).m_Id);
            Assert.Equal("P", p.ToString());

            // Setting InPort to the value it already holds leaves bRedraw clear.
            p.InPort = 3;
            Assert.False(p.bRedraw);
            p.OutPort = 9;
            Assert.True(p.bRedraw);
            p.Redraw();
            Assert.False(p.bRedraw);
            Assert.Equal((9u << 16) + 3, p.m_Id);
        }
    }
}
