using System;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;
using Ixmebex.Helpers;

namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// A vector of doubles, each with its own validity flag. Setting a value marks it valid.
	/// </summary>
	[Serializable()]
	public class ValidDoubleVector : ISerializable
	{
		#region Construction and Destruction
		/// <summary>
		/// n components, all 0 and flagged valid
		/// </summary>
		public ValidDoubleVector(int n)
		{
			m_Values = new double[n];
			m_Valid = new bool[n];
			for (int i = 0; i < n; i++)
			{
				m_Valid[i] = true;
			}
		}
		/// <summary>
		/// One valid component per array item
		/// </summary>
		public ValidDoubleVector(double[] vals) : this(vals.Length)
		{
			vals.CopyTo(m_Values, 0);
		}
		/// <summary>
		/// Reads the element SaveToXML wrote: one child per component
		/// </summary>
		public ValidDoubleVector(XmlElement e)
		{
			LoadFromXML(e);
		}
		/// <summary>
		/// Copy constructor: values and flags
		/// </summary>
		public ValidDoubleVector(ValidDoubleVector val)
		{
			m_Values = (double[])val.m_Values.Clone();
			m_Valid = (bool[])val.m_Valid.Clone();
		}
		/// <summary>
		/// Standard Serialisation Constructor
		/// </summary>
		public ValidDoubleVector(SerializationInfo info, StreamingContext context)
		{
			m_Values = (double[])info.GetValue("Values", typeof(double[]));
			m_Valid = (bool[])info.GetValue("Valid", typeof(bool[]));
		}
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Values", m_Values);
			info.AddValue("Valid", m_Valid);
		}
		#endregion
		#region Values
		public double get_Value(int i)
		{
			return m_Values[i];
		}
		public void set_Value(int i, double value)
		{
			m_Values[i] = value;
			m_Valid[i] = true;
		}
		/// <summary>
		/// The validity flag of component i
		/// </summary>
		public bool this[int i]
		{
			get {return (m_Valid[i]);}
			set {m_Valid[i] = value;}
		}
		/// <summary>
		/// The flags themselves, so writing an item changes this vector
		/// </summary>
		public bool[] ValidArray
		{
			get {return (m_Valid);}
		}
		public void MakeAllInValid()
		{
			for (int i = 0; i < m_Valid.Length; i++)
			{
				m_Valid[i] = false;
			}
		}
		#endregion
		#region XML
		/// <summary>
		/// Takes the component count, values and flags from the child elements of e, in order
		/// </summary>
		public virtual void LoadFromXML(XmlElement e)
		{
			XmlNodeList items = e.SelectNodes("*");
			m_Values = new double[items.Count];
			m_Valid = new bool[items.Count];
			for (int i = 0; i < items.Count; i++)
			{
				XmlElement item = (XmlElement)items[i];
				m_Values[i] = XMLHelper.LoadAttribute(item, "Value", 0d);
				m_Valid[i] = XMLHelper.LoadAttribute(item, "Valid", false);
			}
		}
		public virtual void SaveToXML(ref XmlDocument doc, ref XmlElement e)
		{
			XmlElement oNode = doc.CreateElement(this.GetType().ToString());
			e.AppendChild(oNode);
			for (int i = 0; i < m_Values.Length; i++)
			{
				XmlElement oValueNode = doc.CreateElement("Item");
				oNode.AppendChild(oValueNode);
				SaveToVectorItemXML(i, ref doc, ref oValueNode);
			}
		}
		/// <summary>
		/// Writes component i's value and flag onto e
		/// </summary>
		protected void SaveToVectorItemXML(int i, ref XmlDocument doc, ref XmlElement e)
		{
			XMLHelper.SaveAttribute(ref doc, ref e, "Value", m_Values[i]);
			XMLHelper.SaveAttribute(ref doc, ref e, "Valid", m_Valid[i]);
		}
		#endregion
		#region Member Data
		private double[] m_Values;
		private bool[] m_Valid;
		#endregion
	}
}
