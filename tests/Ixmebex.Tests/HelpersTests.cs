/*
 * Exercises the Ixmebex helper classes, one area per test: CSV reading and number splitting,
 * per-process port offsets and the per-user broadcast port range, command-line parsing and its
 * round trip, enum description lookups, the scoped reader-writer lock wrappers, the QPC and PTP
 * date types, and the product images together with a few drawing and logging helpers. xUnit builds
 * a fresh instance for each test, so every test gets its own temporary folder, made in the
 * constructor and deleted recursively in Dispose. The only state shared between tests is the
 * thread culture, which one test changes and then restores.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using Ixmebex;
using Ixmebex.Helpers;
using Ixmebex.UID;
using Xunit;

namespace Ixmebex.Tests
{
    public class HelpersTests : IDisposable
    {
        /// <summary>
        /// The GUID in the folder name keeps concurrent runs, and folders left behind by earlier
        /// runs, apart from this one.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "ixmebex-helpers-" + Guid.NewGuid().ToString("N"));

        public HelpersTests()
        {
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        [Fact]
        public void CSVSupport_ReadsDataLinesAndSplitsThem()
        {
            string file = Path.Combine(m_Dir, "data.csv");
            // The first four lines, a semicolon comment, a double-slash comment, an empty line and
            // a whitespace-only line, are all dropped, so exactly two data lines remain; the split
            // helpers trim spaces, so " 1 , 2.5 , 3 " yields 1, 2.5 and 3.
            File.WriteAllLines(file, new[] { "; comment", "// comment", "", "   ", " 1 , 2.5 , 3 ", "a-b, c_d ,e" });

            List<string> lines = CSVSupport.ReadFile(file, false);

            Assert.Equal(2, lines.Count);
            Assert.Equal(new List<double> { 1, 2.5, 3 }, CSVSupport.DelimitedDoublesToList(lines[0], ","));
            Assert.Equal(new List<string> { "a-b", "c_d", "e" }, CSVSupport.DelimitedStringsToList(lines[1], ","));
            // A single field that is not a number makes the whole line yield null rather than a
            // shorter list.
            Assert.Null(CSVSupport.DelimitedDoublesToList("x,y", ","));

            // A dot decimal reads the same where the culture's decimal mark is a comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting uses a comma as its decimal mark, so a parse that followed the
                // current culture would misread "2.5"; the finally block puts the original culture
                // back so later tests on this thread are unaffected.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(new List<double> { 1, 2.5, 3 }, CSVSupport.DelimitedDoublesToList(lines[0], ","));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void IDPSupport_PortOffsetsAndUsersBroadcastRange()
        {
            // The expected offsets are DeviceManager 1, MainUI 5, and 6 for any other process
            // name.
            Assert.Equal(1, IDPSupport.GetProcessSpecificPortOffset("DeviceManager"));
            Assert.Equal(5, IDPSupport.GetProcessSpecificPortOffset("MainUI"));
            Assert.Equal(6, IDPSupport.GetProcessSpecificPortOffset("SomethingElse"));

            string file = Path.Combine(m_Dir, "users.csv");
            // The other user's row never matches, and the current user's first row has an
            // unreadable start port and must be skipped, so the later row (6700 to 6708) is the
            // one returned.
            File.WriteAllLines(file, new[] { "; user, start, stop", "someone-else,7000,7008",
                                             Environment.UserName + ",bad,7010", Environment.UserName + ",6700,6708" });
            string user;
            ushort start, stop;

            Assert.True(IDPSupport.GetBroadcastPortRangeForLoggedInUser(file, out user, out start, out stop));
            Assert.Equal(Environment.UserName, user);
            Assert.Equal(6700, start);
            Assert.Equal(6708, stop);
        }

        [Fact]
        public void CmdLineParser_ParsesAllSwitches()
        {
            // Values are accepted in any letter case here ("false", "form"), but
            // FormatAllArgsAsCmdLine writes them back capitalised and in its own fixed order, with
            // /startAll ahead of /processes whatever the input order.
            var p = new CmdLineParser(new[] { "/detect:false", "/timeout:5000", "/monitor:true", "/sPort:7000", "/fPort:7008",
                                              "/uiMode:form", "/processes:Maximum", "/startAll:false", "/remote:hubhost" });

            Assert.True(p.ParsedOK);
            Assert.False(p.RemoteServerTimeoutDetection);
            Assert.Equal(5000, p.ServerTimeoutMS);
            Assert.True(p.MonitorOnly);
            Assert.Equal(7000, p.StartPort);
            Assert.Equal(7008, p.FinishPort);
            Assert.Equal(UIMode.Form, p.UIMode);
            Assert.Equal(ProcessesUsed.Maximum, p.Processes);
            Assert.False(p.StartAll);
            // Giving /remote makes IsLocal false and puts the host name into ConnectedMachine.
            Assert.False(p.IsLocal);
            Assert.Equal("hubhost", p.ConnectedMachine);
            Assert.Equal("/detect:False /timeout:5000 /monitor:True /sPort:7000 /fPort:7008 /uiMode:Form /startAll:False /processes:Maximum /remote:hubhost",
                         p.FormatAllArgsAsCmdLine());
            Assert.Contains("[/uiMode:<Minimal/Console/Form>]", p.GetHelpString("Prog"));

            // The round trip of its own command line parses to the same settings.
            var again = new CmdLineParser(p.FormatAllArgsAsCmdLine().Split(' '));
            Assert.True(again.ParsedOK);
            Assert.Equal(p.FormatAllArgsAsCmdLine(), again.FormatAllArgsAsCmdLine());

            // Dotted machine names and IPv4 addresses are kept whole.
            Assert.Equal("hub.example.net", new CmdLineParser(new[] { "/remote:hub.example.net" }).ConnectedMachine);
            // Neither a dotted host name nor a dotted IPv4 address may be cut at its dots, whether
            // it comes through /remote or /local.
            Assert.Equal("127.0.0.1", new CmdLineParser(new[] { "/local:127.0.0.1" }).ConnectedMachine);
        }

        /// <summary>
        /// Each case fails a different check: a port above the ushort limit of 65535, an unknown
        /// UIMode name, an unknown ProcessesUsed name, and a switch that does not exist.
        /// </summary>
        [Theory]
        [InlineData("/sPort:70000")]
        [InlineData("/uiMode:Fancy")]
        [InlineData("/processes:Some")]
        [InlineData("/unknown:1")]
        public void CmdLineParser_BadValueIsNotParsedOK(string arg)
        {
            Assert.False(new CmdLineParser(new[] { arg }).ParsedOK);
        }

        [Fact]
        public void CmdLineParser_LocalAndRemoteTogetherIsNotParsedOK()
        {
            // Both /local and /remote name the machine to connect to, so giving both is refused.
            Assert.False(new CmdLineParser(new[] { "/local:a", "/remote:b" }).ParsedOK);
        }

        [Fact]
        public void EnumSupport_DescriptionsBothWaysAndTryParse()
        {
            // Description text maps both ways, and an empty description maps back to Unknown
            // instead of failing.
            Assert.Equal("Attitude/Heading", EnumSupport.GetDescriptionAttributeFromEnumValue(EObservationType.PitchRollHeading));
            Assert.Equal(EObservationType.PitchRollHeading, EnumSupport.GetEnumFromDescriptionAttribute(typeof(EObservationType), "Attitude/Heading"));
            Assert.Equal(EObservationType.Unknown, EnumSupport.GetEnumFromDescriptionAttribute(typeof(EObservationType), ""));
            Assert.Contains("Northings", EnumSupport.GetDescriptionAttributesFromEnumType(typeof(EObservationSubType)));
            // The remove-unwanted variant leaves the named description out of the returned list.
            Assert.DoesNotContain("Unknown", EnumSupport.GetDescriptionAttributesFromEnumTypeAndRemoveUnwanted(typeof(EObservationSubType), "Unknown"));

            UIMode mode;
            // TryParse takes the enum type from the type of its out argument and returns false for
            // a name that is not a member.
            Assert.True(EnumSupport.TryParse("Console", out mode));
            Assert.Equal(UIMode.Console, mode);
            Assert.False(EnumSupport.TryParse("Nonsense", out mode));
        }

        [Fact]
        public void Locks_AreHeldForTheUsingBlockOnly()
        {
            var rw = new ReaderWriterLockSlim();
            // Each wrapper takes its lock when constructed and releases it when disposed, so the
            // lock is held only inside the using block; TimedOut stays false because the lock was
            // free.
            using (var l = new ReaderLock(rw))
            {
                Assert.True(rw.IsReadLockHeld);
                Assert.False(l.TimedOut);
            }
            Assert.False(rw.IsReadLockHeld);
            using (new WriterLock(rw))
            {
                Assert.True(rw.IsWriteLockHeld);
            }
            Assert.False(rw.IsWriteLockHeld);
            using (new UpgradableReaderLock(rw))
            {
                Assert.True(rw.IsUpgradeableReadLockHeld);
            }
            Assert.False(rw.IsUpgradeableReadLockHeld);
        }

        [Fact]
        public void QPCAndPTPDateTime_ArithmeticParseAndXml()
        {
            // QPCDateTime supports the usual DateTime arithmetic: adding a TimeSpan, subtracting
            // two values to get a TimeSpan, comparison operators, Max and Subtract.
            var q = new QPCDateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            var q2 = q + TimeSpan.FromMinutes(1);
            Assert.Equal(TimeSpan.FromMinutes(1), q2 - q);
            Assert.True(q2 > q && q < q2 && q2 != q);
            Assert.Equal(q2, QPCDateTime.Max(q, q2));
            Assert.Equal(q, q2.Subtract(TimeSpan.FromMinutes(1)));
            Assert.Equal(new QPCDateTime(2020, 1, 2, 3, 4, 5), QPCDateTime.Parse("2020-01-02 03:04:05"));
            QPCDateTime parsed;
            Assert.False(QPCDateTime.TryParse("not a date", out parsed));
            // A failed TryParse still sets its out argument, to MinValue.
            Assert.Equal(QPCDateTime.MinValue, parsed);

            var p = new PTPDateTime(2021, 6, 7, 8, 9, 10, 11, DateTimeKind.Utc);
            Assert.Equal(p.AddMilliseconds(5), p + TimeSpan.FromMilliseconds(5));
            // A difference of a single tick is enough for Compare to order the two values.
            Assert.True(PTPDateTime.Compare(p, p.AddTicks(1)) < 0);
            PTPDateTime pParsed;
            Assert.True(PTPDateTime.TryParse("2021-06-07 08:09:10", out pParsed));
            Assert.Equal(10, pParsed.Second);

            // Formatting through an object reference gives the date and time, not the type name.
            Assert.Equal(q.ToString(), ((object)q).ToString());
            Assert.Equal(p.ToString(), ((object)p).ToString());

            var doc = new XmlDocument();
            XmlElement e = doc.CreateElement("Times");
            doc.AppendChild(e);
            // Each value is written as a named attribute on the element, and LoadAttribute later
            // reads it back by that name.
            q.SaveAttribute(ref doc, ref e, "Q");
            p.SaveAttribute(ref doc, ref e, "P");
            var qBack = new QPCDateTime();
            var pBack = new PTPDateTime();
            qBack.LoadAttribute(e, "Q", DateTime.MinValue);
            pBack.LoadAttribute(e, "P", DateTime.MinValue);
            // Both the tick count and the Utc kind survive the XML round trip.
            Assert.Equal(q.Ticks, qBack.Ticks);
            Assert.Equal(DateTimeKind.Utc, qBack.Kind);
            Assert.Equal(p.Ticks, pBack.Ticks);
            // A missing attribute loads the supplied default value instead.
            pBack.LoadAttribute(e, "Missing", new DateTime(2000, 1, 1));
            Assert.Equal(2000, pBack.Year);
        }

        [Fact]
        public void ProductSettings_ImagesAndSmallHelpers()
        {
            Assert.Equal("Marksman", ProductSettings.Name);
            // The product resources must load as Bitmap or Icon objects with these exact pixel
            // sizes.
            Assert.Equal(new Size(285, 79), Assert.IsType<Bitmap>(ProductSettings.IxmebexLogo).Size);
            Assert.IsType<Bitmap>(ProductSettings.IxmebexWideBand);
            Assert.Equal(new Size(500, 360), Assert.IsType<Bitmap>(ProductSettings.SplashImage).Size);
            Assert.IsType<Icon>(ProductSettings.ApplicationIcon);
            Assert.NotNull(ProductisationImages.MarksmanIcon_Slice);
            Assert.NotNull(ProductisationImages.MarksmanIcon_Tilt_Part);
            Assert.Equal(new Size(500, 400), ProductisationImages.SplashScreen500x400.Size);

            var a = new DateTime(2020, 1, 1);
            // Max returns the later of its two arguments, whichever order they are passed in.
            Assert.Equal(a.AddDays(1), DateTimeHelper.Max(a.AddDays(1), a));
            Assert.Equal(a.AddDays(1), DateTimeHelper.Max(a, a.AddDays(1)));

            // The path's bounds match the rectangle exactly, 10 to 110 across and 20 to 60 down;
            // the centre (60, 40) lies inside it, but (10.5, 20.5), half a pixel in from the
            // corner, falls outside the curve of radius 10.
            using (var path = GraphicsSupport.CreateRoundedRectanglePath(new Rectangle(10, 20, 100, 40), 10))
            {
                RectangleF bounds = path.GetBounds();
                Assert.Equal(new RectangleF(10, 20, 100, 40), bounds);
                Assert.True(path.IsVisible(60, 40));
                Assert.False(path.IsVisible(10.5f, 20.5f));
            }

            // Nothing is asserted about logging; both calls only have to return without throwing.
            WindowsEvent.Log("Ixmebex test entry");
            WindowsEvent.Log(new InvalidOperationException("test"), "Ixmebex test entry", 7);
        }
    }
}
