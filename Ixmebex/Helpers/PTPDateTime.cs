/*
 * Wraps a single DateTime and forwards construction, arithmetic, comparison, parsing and
 * formatting to it. Results of arithmetic and conversions are wrapped again from their Ticks
 * together with a Kind, so the Kind is carried through. Equality, hashing and ordering use the
 * DateTime alone, so they follow DateTime's rules, which compare ticks and ignore Kind.
 * LoadAttribute and SaveAttribute move the value to and from an XML attribute through XMLHelper.
 */
using System;
using System.Globalization;
using System.Xml;

using Ixmebex.Generic.DataTypes.Primitives;

namespace Ixmebex.Helpers
{
    /// <summary>
    /// 
    /// A helper structure that can be use to represent UTC time using a PTP sourced clock in
    /// order to reach sub millisecond accuracy (dependant on system configuration).
    /// 
    /// </summary>
    [Serializable()]
    public struct PTPDateTime : IComparable, IFormattable, IComparable<PTPDateTime>, IEquatable<PTPDateTime>
    {
        #region Private Data Members
        /// <summary>
        /// The only state; a default PTPDateTime holds tick 0 with Unspecified kind, the same as
        /// MinValue.
        /// </summary>
        private DateTime m_DateTime;
        #endregion

        #region Public Static Data Members
        /// <summary>
        /// Both bounds carry Unspecified kind, since DateTime.MinValue.Kind is Unspecified.
        /// TryParse and TryParseExact return MinValue on failure.
        /// </summary>
        public static readonly PTPDateTime MinValue = new PTPDateTime(DateTime.MinValue.Ticks, DateTime.MinValue.Kind);
        public static readonly PTPDateTime MaxValue = new PTPDateTime(DateTime.MaxValue.Ticks, DateTime.MinValue.Kind);
        #endregion

        #region Public Member Methods
        /// <summary>
        /// Changes this struct in place, so calling it on a copy, such as a value read from a
        /// property, leaves the original unchanged. nDefault is passed straight to
        /// XMLHelper.LoadAttribute.
        /// </summary>
        public void LoadAttribute(XmlElement e, string sName, DateTime nDefault)
        {
            m_DateTime = Ixmebex.Helpers.XMLHelper.LoadAttribute(e, sName, nDefault);
        }
        /// <summary>
        /// doc and e are passed by ref, so XMLHelper.SaveAttribute is able to replace the caller's
        /// references.
        /// </summary>
        public void SaveAttribute(ref XmlDocument doc, ref XmlElement e, string sName)
        {
            Ixmebex.Helpers.XMLHelper.SaveAttribute(ref doc, ref e, sName, m_DateTime);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Each constructor forwards to the matching DateTime constructor, so out-of-range
        /// arguments throw ArgumentOutOfRangeException from DateTime. Overloads without a
        /// DateTimeKind give Unspecified kind.
        /// </summary>
        public PTPDateTime(long ticks)
        {
            m_DateTime = new DateTime(ticks);
        }

        public PTPDateTime(long ticks, DateTimeKind kind)
        {
            m_DateTime = new DateTime(ticks, kind);
        }

        public PTPDateTime(int year, int month, int day)
        {
            m_DateTime = new DateTime(year, month, day);
        }

        public PTPDateTime(int year, int month, int day, int hour, int minute, int second)
        {
            m_DateTime = new DateTime(year, month, day, hour, minute, second);
        }

        public PTPDateTime(int year, int month, int day, int hour, int minute, int second, DateTimeKind kind)
        {
            m_DateTime = new DateTime(year, month, day, hour, minute, second, kind);
        }

        public PTPDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond)
        {
            m_DateTime = new DateTime(year, month, day, hour, minute, second, millisecond);
        }

        public PTPDateTime(int year, int month, int day, int hour, int minute,
                            int second, int millisecond, DateTimeKind kind)
        {
            m_DateTime = new DateTime(year, month, day, hour, minute, second, millisecond, kind);
        }
        /// <summary>
        /// Keeps dt as given, Kind included.
        /// </summary>
        public PTPDateTime(DateTime dt)
        {
            m_DateTime = dt;
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Orders by ticks only: a Utc value and a Local value with the same ticks compare equal,
        /// even though they name different instants when the local offset isn't zero.
        /// </summary>
        public static int Compare(PTPDateTime t1, PTPDateTime t2)
        {
            return DateTime.Compare(t1.m_DateTime, t2.m_DateTime);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilt from the result's Ticks with this value's Kind. A result outside DateTime's
        /// range throws ArgumentOutOfRangeException, as do AddMilliseconds and AddTicks.
        /// </summary>
        public PTPDateTime Add(TimeSpan value)
        {
            return new PTPDateTime(m_DateTime.Add(value).Ticks, m_DateTime.Kind);
        }

        public PTPDateTime AddMilliseconds(double value)
        {
            return new PTPDateTime(m_DateTime.AddMilliseconds(value).Ticks, m_DateTime.Kind);
        }

        public PTPDateTime AddTicks(long value)
        {
            return new PTPDateTime(m_DateTime.AddTicks(value).Ticks, m_DateTime.Kind);
        }

        /// <summary>
        /// Anything that isn't a PTPDateTime, null included, yields Int32.MaxValue, which orders
        /// this instance after it.
        /// </summary>
        public int CompareTo(Object value)
        {
            if (value is PTPDateTime)
            {
                return m_DateTime.CompareTo(((PTPDateTime)value).m_DateTime);
            }
            else
            {
                return Int32.MaxValue;
            }
        }

        public int CompareTo(PTPDateTime value)
        {
            return m_DateTime.CompareTo(value.m_DateTime);
        }

        /// <summary>
        /// Equals, ==, != and GetHashCode all use the wrapped DateTime, so values that are equal
        /// also hash alike.
        /// </summary>
        public bool Equals(PTPDateTime value)
        {
            return m_DateTime.Equals(value.m_DateTime);
        }

        public override Boolean Equals(Object value)
        {
            if (value is PTPDateTime)
            {
                return m_DateTime.Equals(((PTPDateTime)value).m_DateTime);
            }
            else
            {
                return false;
            }

        }

        public override int GetHashCode()
        {
            return m_DateTime.GetHashCode();
        }

        public static bool Equals(PTPDateTime t1, PTPDateTime t2)
        {
            return DateTime.Equals(t1.m_DateTime, t2.m_DateTime);
        }

        public TimeSpan Subtract(PTPDateTime value)
        {
            return m_DateTime.Subtract(value.m_DateTime);
        }

        public PTPDateTime Subtract(TimeSpan value)
        {
            return new PTPDateTime(m_DateTime.Subtract(value).Ticks, m_DateTime.Kind);
        }

        public double ToOADate()
        {
            return m_DateTime.ToOADate();
        }

        public String ToLongTimeString()
        {
            return m_DateTime.ToLongTimeString();
        }

        public override String ToString()
        {
            return m_DateTime.ToString();
        }

        public String ToString(IFormatProvider provider)
        {
            return m_DateTime.ToString(provider);
        }

        public String ToString(String format)
        {
            return m_DateTime.ToString(format);
        }

        public String ToString(String format, IFormatProvider provider)
        {
            return m_DateTime.ToString(format, provider);
        }

        /// <summary>
        /// Uses DateTime.TryParse's current-culture rules and keeps the parsed Kind; on failure,
        /// result is MinValue rather than the default value.
        /// </summary>
        public static bool TryParse(String s, out PTPDateTime result)
        {
            DateTime dt;
            bool bRes = DateTime.TryParse(s, out dt);

            if (bRes)
            {
                result = new PTPDateTime(dt.Ticks, dt.Kind);
            }
            else
            {
                result = PTPDateTime.MinValue;
            }

            return bRes;
        }

        /// <summary>
        /// Like TryParse, but the string must match format exactly, and style decides how time zone
        /// information and the resulting Kind are handled.
        /// </summary>
        public static bool TryParseExact(String s, String format, IFormatProvider provider, DateTimeStyles style,
                                              out PTPDateTime result)
        {
            // exact the string as a DateTime value in the specified format.
            DateTime dt;
            bool bRes = DateTime.TryParseExact(s, format, provider, style, out dt);

            if (bRes)
            {
                result = new PTPDateTime(dt.Ticks, dt.Kind);
            }
            else
            {
                result = PTPDateTime.MinValue;
            }
            return bRes;
        }

        /// <summary>
        /// A Utc value comes back unchanged, and Local or Unspecified values are converted as local
        /// time; the result is Utc.
        /// </summary>
        public PTPDateTime ToUniversalTime()
        {
            DateTime dtUTC = m_DateTime.ToUniversalTime();
            return new PTPDateTime(dtUTC.Ticks, dtUTC.Kind);
        }


        /// <summary>
        /// Here Unspecified is treated as UTC, so an Unspecified value shifts in opposite
        /// directions under ToUniversalTime and ToLocalTime.
        /// </summary>
        public PTPDateTime ToLocalTime()
        {
            DateTime dtLocal = m_DateTime.ToLocalTime();
            return new PTPDateTime(dtLocal.Ticks, dtLocal.Kind);
        }

        #endregion

        #region Static Operators

        /// <summary>
        /// The operators mirror the methods: arithmetic keeps the left operand's Kind, and
        /// comparisons look only at ticks.
        /// </summary>
        public static PTPDateTime operator +(PTPDateTime d, TimeSpan t)
        {
            return new PTPDateTime((d.m_DateTime + t).Ticks, d.m_DateTime.Kind);
        }

        public static bool operator ==(PTPDateTime d1, PTPDateTime d2)
        {
            return (d1.m_DateTime == d2.m_DateTime);
        }

        public static bool operator >(PTPDateTime d1, PTPDateTime d2)
        {
            return (d1.m_DateTime > d2.m_DateTime);
        }

        public static bool operator >=(PTPDateTime d1, PTPDateTime d2)
        {
            return (d1.m_DateTime >= d2.m_DateTime);
        }

        public static bool operator !=(PTPDateTime d1, PTPDateTime d2)
        {
            return (d1.m_DateTime != d2.m_DateTime);
        }

        public static bool operator <(PTPDateTime d1, PTPDateTime d2)
        {
            return (d1.m_DateTime < d2.m_DateTime);
        }

        public static bool operator <=(PTPDateTime d1, PTPDateTime d2)
        {
            return (d1.m_DateTime <= d2.m_DateTime);
        }

        /// <summary>
        /// The TimeSpan comes from ticks alone, whatever the two Kinds are.
        /// </summary>
        public static TimeSpan operator -(PTPDateTime t1, PTPDateTime t2)
        {
            return (t1.m_DateTime - t2.m_DateTime);
        }

        public static PTPDateTime operator -(PTPDateTime d, TimeSpan t)
        {
            return new PTPDateTime((d.m_DateTime - t).Ticks, d.m_DateTime.Kind);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Midnight of the same day, with the Kind kept.
        /// </summary>
        public PTPDateTime Date
        {
            get
            {
                return new PTPDateTime(m_DateTime.Date.Ticks, m_DateTime.Date.Kind);
            }
        }

        public int Day
        {
            get
            {
                return m_DateTime.Day;
            }
        }

        public int Hour
        {
            get
            {
                return m_DateTime.Hour;
            }
        }

        public DateTimeKind Kind
        {
            get
            {
                return m_DateTime.Kind;
            }
        }

        public int Millisecond
        {
            get
            {
                return m_DateTime.Millisecond;
            }
        }

        public int Minute
        {
            get
            {
                return m_DateTime.Minute;
            }
        }

        public int Month
        {
            get
            {
                return m_DateTime.Month;
            }
        }

        public int Second
        {
            get
            {
                return m_DateTime.Second;
            }
        }

        public long Ticks
        {
            get
            {
                return m_DateTime.Ticks;
            }
        }

        public TimeSpan TimeOfDay
        {
            get
            {
                return m_DateTime.TimeOfDay;
            }
        }

        public int Year
        {
            get
            {
                return m_DateTime.Year;
            }
        }

        /// <summary>
        /// Exposes the wrapped value for code that needs a plain DateTime.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return m_DateTime;
            }
        }

        #endregion

        /// <summary>
        /// Returns t1 on a tie, so for values with the same ticks but different Kinds the first
        /// argument wins.
        /// </summary>
        public static PTPDateTime Max(PTPDateTime t1, PTPDateTime t2)
        {
            if (t1 >= t2)
            {
                return t1;
            }
            return t2;
        }

    }

}
