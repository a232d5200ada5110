/*
 * Wraps a DateTime together with a long offset field, and forwards construction, arithmetic,
 * comparison, parsing and formatting to the DateTime. Every constructor, and LoadAttribute, sets
 * the offset to Int64.MinValue, and only the PTPOffset setter sets anything else. Any value
 * produced by Add, subtraction, the operators, Date, parsing or a time zone conversion therefore
 * comes back with Int64.MinValue, not the source's offset. Equality, hashing and ordering ignore
 * the offset and, like DateTime, the Kind, comparing ticks alone. Only the DateTime is written to
 * XML.
 */
using System;
using System.Globalization;
using System.Xml;

using Ixmebex.Generic.DataTypes.Primitives;

namespace Ixmebex.Helpers
{
    [Serializable()]
    public struct QPCDateTime : IComparable, IFormattable, IComparable<QPCDateTime>, IEquatable<QPCDateTime>
    {
        #region Private Data Members
        private DateTime m_DateTime;
        /// <summary>
        /// Never part of equality, hashing, ordering or XML output. A default(QPCDateTime) holds 0
        /// here, not the Int64.MinValue that every constructor assigns.
        /// </summary>
        private long m_nPTPOffset;
        #endregion

        #region Public Static Data Members
        /// <summary>
        /// Both carry Unspecified kind and an offset of Int64.MinValue. A failed TryParse or
        /// TryParseExact returns MinValue.
        /// </summary>
        public static readonly QPCDateTime MinValue = new QPCDateTime(DateTime.MinValue.Ticks, DateTime.MinValue.Kind);
        public static readonly QPCDateTime MaxValue = new QPCDateTime(DateTime.MaxValue.Ticks, DateTime.MinValue.Kind);
        #endregion

        #region Public Member Methods
        /// <summary>
        /// Changes this struct in place, so calling it on a copy leaves the original untouched. It
        /// also discards any offset set through PTPOffset.
        /// </summary>
        public void LoadAttribute(XmlElement e, string sName, DateTime nDefault)
        {
            m_DateTime = Ixmebex.Helpers.XMLHelper.LoadAttribute(e, sName, nDefault);
            m_nPTPOffset = Int64.MinValue;
        }
        /// <summary>
        /// Writes only the DateTime. The offset isn't saved, so after a save and load round trip
        /// the offset is Int64.MinValue.
        /// </summary>
        public void SaveAttribute(ref XmlDocument doc, ref XmlElement e, string sName)
        {
            Ixmebex.Helpers.XMLHelper.SaveAttribute(ref doc, ref e, sName, m_DateTime);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Each constructor forwards to the matching DateTime constructor, so DateTime's range
        /// checks and ArgumentOutOfRangeException apply. Overloads without a DateTimeKind give
        /// Unspecified kind.
        /// </summary>
        public QPCDateTime(long ticks)
        {
            m_DateTime = new DateTime(ticks);
            m_nPTPOffset = Int64.MinValue;
        }

        public QPCDateTime(long ticks, DateTimeKind kind)
        {
            m_DateTime = new DateTime(ticks, kind);
            m_nPTPOffset = Int64.MinValue;
        }

        public QPCDateTime(int year, int month, int day)
        {
            m_DateTime = new DateTime(year, month, day);
            m_nPTPOffset = Int64.MinValue;
        }

        public QPCDateTime(int year, int month, int day, int hour, int minute, int second)
        {
            m_DateTime = new DateTime(year, month, day, hour, minute, second);
            m_nPTPOffset = Int64.MinValue;
        }

        public QPCDateTime(int year, int month, int day, int hour, int minute, int second, DateTimeKind kind)
        {
            m_DateTime = new DateTime(year, month, day, hour, minute, second, kind);
            m_nPTPOffset = Int64.MinValue;
        }

        public QPCDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond)
        {
            m_DateTime = new DateTime(year, month, day, hour, minute, second, millisecond);
            m_nPTPOffset = Int64.MinValue;
        }

        public QPCDateTime(int year, int month, int day, int hour, int minute,
                            int second, int millisecond, DateTimeKind kind)
        {
            m_DateTime = new DateTime(year, month, day, hour, minute, second, millisecond, kind);
            m_nPTPOffset = Int64.MinValue;
        }
        /// <summary>
        /// Keeps dt as given, Kind included; the offset still starts at Int64.MinValue.
        /// </summary>
        public QPCDateTime(DateTime dt)
        {
            m_DateTime = dt;
            m_nPTPOffset = Int64.MinValue;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilt through the ticks constructor, so the result keeps this value's Kind but loses
        /// the offset. For example, a value with PTPOffset 5 plus one second has PTPOffset
        /// Int64.MinValue.
        /// </summary>
        public QPCDateTime Add(TimeSpan value)
        {
            return new QPCDateTime(m_DateTime.Add(value).Ticks, m_DateTime.Kind);
        }

        public QPCDateTime AddMilliseconds(double value)
        {
            return new QPCDateTime(m_DateTime.AddMilliseconds(value).Ticks, m_DateTime.Kind);
        }

        public QPCDateTime AddTicks(long value)
        {
            return new QPCDateTime(m_DateTime.AddTicks(value).Ticks, m_DateTime.Kind);
        }

        public static int Compare(QPCDateTime t1, QPCDateTime t2)
        {
            return DateTime.Compare(t1.m_DateTime, t2.m_DateTime);
        }

        /// <summary>
        /// Returns Int32.MaxValue for anything that isn't a QPCDateTime, null included.
        /// </summary>
        public int CompareTo(Object value)
        {
            if (value is QPCDateTime)
            {
                return m_DateTime.CompareTo(((QPCDateTime)value).m_DateTime);
            }
            else
            {
                return Int32.MaxValue;
            }
        }

        public int CompareTo(QPCDateTime value)
        {
            return m_DateTime.CompareTo(value.m_DateTime);
        }

        /// <summary>
        /// Two values with different offsets but equal ticks are equal and hash alike.
        /// </summary>
        public bool Equals(QPCDateTime value)
        {
            return m_DateTime.Equals(value.m_DateTime);
        }

        public override Boolean Equals(Object value)
        {
            if (value is QPCDateTime)
            {
                return m_DateTime.Equals(((QPCDateTime)value).m_DateTime);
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

        public static bool Equals(QPCDateTime t1, QPCDateTime t2)
        {
            return DateTime.Equals(t1.m_DateTime, t2.m_DateTime);
        }

        /// <summary>
        /// Unlike TryParse, this throws on a null or unparseable string, with DateTime.Parse's
        /// ArgumentNullException or FormatException.
        /// </summary>
        public static QPCDateTime Parse(String s)
        {
            return new QPCDateTime(DateTime.Parse(s));
        }

        public TimeSpan Subtract(QPCDateTime value)
        {
            return m_DateTime.Subtract(value.m_DateTime);
        }

        public QPCDateTime Subtract(TimeSpan value)
        {
            return new QPCDateTime(m_DateTime.Subtract(value).Ticks, m_DateTime.Kind);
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
        /// A Utc value keeps its ticks, and Unspecified is treated as local; the offset is reset
        /// either way.
        /// </summary>
        public QPCDateTime ToUniversalTime()
        {
            DateTime dtUTC = m_DateTime.ToUniversalTime();
            return new QPCDateTime(dtUTC.Ticks, dtUTC.Kind);
        }


        /// <summary>
        /// Here Unspecified is treated as UTC, and the offset is reset.
        /// </summary>
        public QPCDateTime ToLocalTime()
        {
            DateTime dtLocal = m_DateTime.ToLocalTime();
            return new QPCDateTime(dtLocal.Ticks, dtLocal.Kind);
        }

        /// <summary>
        /// Keeps the parsed Kind; on failure, result is MinValue.
        /// </summary>
        public static bool TryParse(String s, out QPCDateTime result)
        {
            DateTime dt;
            bool bRes = DateTime.TryParse(s, out dt);

            if (bRes)
            {
                result = new QPCDateTime(dt.Ticks, dt.Kind);
            }
            else
            {
                result = QPCDateTime.MinValue;
            }

            return bRes;
        }

        /// <summary>
        /// format must match the string exactly, and style controls how time zone information and
        /// the resulting Kind are applied.
        /// </summary>
        public static bool TryParseExact(String s, String format, IFormatProvider provider, DateTimeStyles style,
                                              out QPCDateTime result)
        {
            // exact the string as a DateTime value in the specified format.
            DateTime dt;
            bool bRes = DateTime.TryParseExact(s, format, provider, style, out dt);

            if (bRes)
            {
                result = new QPCDateTime(dt.Ticks, dt.Kind);
            }
            else
            {
                result = QPCDateTime.MinValue;
            }
            return bRes;
        }
        #endregion

        #region Static Operators

        /// <summary>
        /// Like the methods, the operators keep the left operand's Kind, reset the offset on new
        /// values and compare ticks only.
        /// </summary>
        public static QPCDateTime operator +(QPCDateTime d, TimeSpan t)
        {
            return new QPCDateTime((d.m_DateTime + t).Ticks, d.m_DateTime.Kind);
        }

        public static bool operator ==(QPCDateTime d1, QPCDateTime d2)
        {
            return (d1.m_DateTime == d2.m_DateTime);
        }

        public static bool operator >(QPCDateTime d1, QPCDateTime d2)
        {
            return (d1.m_DateTime > d2.m_DateTime);
        }

        public static bool operator >=(QPCDateTime d1, QPCDateTime d2)
        {
            return (d1.m_DateTime >= d2.m_DateTime);
        }

        public static bool operator !=(QPCDateTime d1, QPCDateTime d2)
        {
            return (d1.m_DateTime != d2.m_DateTime);
        }

        public static bool operator <(QPCDateTime d1, QPCDateTime d2)
        {
            return (d1.m_DateTime < d2.m_DateTime);
        }

        public static bool operator <=(QPCDateTime d1, QPCDateTime d2)
        {
            return (d1.m_DateTime <= d2.m_DateTime);
        }

        /// <summary>
        /// Ignores both Kinds and both offsets.
        /// </summary>
        public static TimeSpan operator -(QPCDateTime t1, QPCDateTime t2)
        {
            return (t1.m_DateTime - t2.m_DateTime);
        }

        public static QPCDateTime operator -(QPCDateTime d, TimeSpan t)
        {
            return new QPCDateTime((d.m_DateTime - t).Ticks, d.m_DateTime.Kind);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Midnight of the same day with the same Kind; the offset isn't carried over.
        /// </summary>
        public QPCDateTime Date
        {
            get
            {
                return new QPCDateTime(m_DateTime.Date.Ticks, m_DateTime.Date.Kind);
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
        /// Exposes the wrapped value without the offset.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return m_DateTime;
            }
        }

        /// <summary>
        /// The only way to set an offset other than Int64.MinValue. Because this is a struct,
        /// setting it on a copy leaves the original value unchanged.
        /// </summary>
        public long PTPOffset
        {
            get
            {
                return m_nPTPOffset;
            }
            set
            {
                m_nPTPOffset = value;
            }
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Returns one of its arguments rather than building a new value, so the winner keeps its
        /// offset; on a tie, t1 is returned.
        /// </summary>
        public static QPCDateTime Max(QPCDateTime t1, QPCDateTime t2)
        {
            if (t1 >= t2)
            {
                return t1;
            }
            return t2;
        }
        #endregion
    }

}
