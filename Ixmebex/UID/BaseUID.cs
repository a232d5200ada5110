using System;
using System.Xml;
using System.Collections.Generic;
using System.Text;

namespace Ixmebex.UID
{
	/// <summary>
	/// The base of our universal ID classes, containing common functions and Name/Value pairs. Derived types must implement a Name and Category name
	/// (We dont do in a base class as that would require a constructor -> keyword everywhere.
	/// </summary>
	[Serializable]
	public abstract class BaseUID
	{
		/// <summary>
		/// Value used to mark a missing UID
		/// </summary>
		public const Int64 InvalidValue = -1;

		/// <summary>
		/// The UID value
		/// </summary>
		public Int64 Value;

		/// <summary>
		/// Gets the static hash code.
		/// </summary>
		/// <returns>The static hash code.</returns>
		public abstract int GetStaticHashCode ();

		#region Constructors	
		/// <summary>
		/// Allocate a new UID
		/// </summary>
		public BaseUID ()
		{
			// The parameterless constructor draws a fresh random value, so every derived type's
			// default constructor yields a new identity rather than an empty one.
			Value = RandomNumberSingleton.NewInt64;
		}

		/// <summary>
		/// Init an existing UID.
		/// Derived types implement their own unique constuctors - those without cannot create UIDS.
		/// </summary>
		/// <param name="nValue">Value.</param>
		public BaseUID (Int64 nValue)
		{
			// No check is made here; InvalidValue (-1) or any other value is stored as given,
			// which is how loaded and hash-rebuilt UIDs keep their identity.
			Value = nValue;
		}

		/// <summary>
		/// Init an existing UID.
		/// Derived types implement their own unique constuctors - those without cannot create UIDS.
		/// </summary>
		public BaseUID (UIDType tUID)
		{
			// Only UIDType.New assigns Value; any other UIDType leaves Value at the Int64 default
			// of 0, and only debug builds stop on the assert.
			if (tUID == UIDType.New)
			{
				Value = RandomNumberSingleton.NewInt64;
			}
			else
			{
				// for sanity, doing this as an assert.
				System.Diagnostics.Debug.Assert (false);
			}
		}
		#endregion

		#region Functions
		/// <summary>
		/// Generate a new UID
		/// </summary>
		public void MakeNew ()
		{
			// Replaces the identity in place, so any dictionary or hash set already holding this
			// object will no longer find it under its new hash code.
			Value = RandomNumberSingleton.NewInt64;
		}

		public override int GetHashCode ()
		{
			// Hashing on Value alone matches Equals, so two UIDs of different derived types with
			// the same Value fall into the same bucket.
			return Value.GetHashCode ();
		}

		/// <summary>
		/// Equality ignores the runtime type: a ShipReferenceFrameUID and a BeaconDeviceUID with
		/// the same Value compare equal.
		/// </summary>
		public override bool Equals (object obj)
		{
			BaseUID uid = obj as BaseUID;

			// object.Equals is used instead of == so that the null test does not recurse into the
			// overloaded operator below.
			if (object.Equals (uid, null))
			{
				return false;
			}
			else
			{
				if (Value == uid.Value)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public override string ToString ()
		{
			// The text form is the base-64 of the eight value bytes, so it always ends in one '='
			// pad, e.g. a Value of 0 gives "AAAAAAAAAAA=".
			return string.Format ("BaseUID: {0}",
				ValueAsBase64String ());
		}

		/// <summary>
		/// To String Unformmated 
		/// </summary>
		/// <returns></returns>
		public string ToStringUnformatted ()
		{
			// Gives the base-10 form, which GenerateUIDFromNameValuePair also accepts.
			return Value.ToString ();
		}

		/// <summary>
		/// Base == operator
		/// </summary>
		/// <param name="lhs">Lhs.</param>
		/// <param name="rhs">Rhs.</param>
		public static bool operator == (BaseUID lhs, BaseUID rhs)
		{
			bool bRet = false;

			// Null checks go through object.Equals because comparing to null with == here would
			// call this operator again and never return.
			if (object.Equals (lhs, null))
			{
				// lhs is null
				if (object.Equals (rhs, null))
				{
					bRet = true;
				}
				else
				{
					bRet = false;
				}
			}
			else
			{
				//  lhs is valid
				if (object.Equals (rhs, null))
				{
					bRet = false;
				}
				else
				{
					Int64 nLHS = lhs.Value;
					Int64 nRHS = rhs.Value;

					// As with Equals, only Value is compared, never the derived type.
					bRet = (nLHS == nRHS);
				}
			}

			return bRet;
		}

		/// <summary>
		/// Base != operator
		/// </summary>
		/// <param name="lhs">Lhs.</param>
		/// <param name="rhs">Rhs.</param>
		public static bool operator != (BaseUID lhs, BaseUID rhs)
		{
			bool bRet = false;

			// Kept as the exact negation of operator ==, so the two must change together.
			if (object.Equals (lhs, null))
			{
				// lhs is null
				if (object.Equals (rhs, null))
				{
					bRet = false;
				}
				else
				{
					bRet = true;
				}
			}
			else
			{
				//  lhs is valid
				if (object.Equals (rhs, null))
				{
					bRet = true;
				}
				else
				{
					bRet = ((lhs.Value == rhs.Value) == false);
				}
			}

			return bRet;
		}

		/// <summary>
		/// Convert the int64 value to a base 64 string
		/// </summary>
		/// <returns>The base64 string.</returns>
		public string ValueAsBase64String ()
		{
			// On a conversion failure the method returns null instead of throwing, so callers
			// writing XML may store a null attribute value.
			string sReturnValue = null;

			try
			{
				// try and encode our int64 to a base64 string
				byte[] result = BitConverter.GetBytes (Value);
				// BitConverter uses machine byte order, so the string is only portable between
				// machines of the same endianness as the one that read it back.
				sReturnValue = Convert.ToBase64String (result);
			}
			catch (Exception)
			{
				// unable to convert, return default
			}

			return sReturnValue;
		}

		/// <summary>
		/// Tries to convert the Base64 string to the Int64 value
		/// </summary>
		/// <returns><c>true</c>, if the string was converted, <c>false</c> otherwise.</returns>
		/// <param name="sBase64">Base64 string.</param>
		/// <param name="n64">Converted value.</param>
		public static bool TryParse_Base64StringToInt64 (string sBase64, out Int64 n64)
		{
			bool bRet = false;
			// Int64.MinValue is left in the out value on every failure path so a failed parse is
			// not mistaken for a parse of 0.
			n64 = Int64.MinValue;

			try
			{
				// A length that is not a multiple of four is rejected before decoding.
				if ((sBase64.Length % 4) == 0)
				{
					// convert the base64 encoded string to the int64 value
					byte[] decodedBytes = Convert.FromBase64String (sBase64);
					byte[] val64 = new byte[8];
					// Decoded input shorter than eight bytes is zero-padded at the high end and
					// longer input is cut to its first eight bytes, so a 4-character string
					// decodes to 3 bytes and still parses.
					int copy_size = (decodedBytes.Length < 8) ? decodedBytes.Length : 8;
					System.Buffer.BlockCopy (decodedBytes, 0, val64, 0, copy_size);

					// convert to a generic int64 and parse to our type
					n64 = BitConverter.ToInt64 (val64, 0);

					bRet = true;
				}
			}
			catch (Exception)
			{
				bRet = false;	
			}

			return bRet;
		}
		#endregion

		#region Helper Functions
		/// <summary>
		/// Gets the name of the category.
		/// Static to provide easy access -> UID_Derived.CategoryName
		/// Without static we need an instance first -> new UID_Derived ().CategoryName
		/// Excludes the base Derived category name.
		/// </summary>
		/// <value>The name of the category.</value>
		public static string CategoryName
		{
			get 
			{ 
				return "Base"; 
			}
		}

		/// <summary>
		/// Gets the name.
		/// Static to provide easy access -> UID_Derived.Name
		/// Without static we need an instance first -> new UID_Derived ().Name
		/// </summary>
		/// <value>The name.</value>
		public static string Name
		{
			get 
			{ 
				return BaseUID.CategoryName; 
			}
		}
		#endregion

		#region ReferenceFrame Type Functions

		/// <summary>
		/// Gets the generic device UID type from the generic reference frame UID type.
		/// This exists as there is in 1:1 mapping between a ReferenceFrame and the device the data came from.
		/// But some Observation/Event uid's reference the ReferenceFrame type.
		/// </summary>
		/// <returns>The UID type of the device connected to the reference frame</returns>
		/// <param name="refType">Reference type.</param>
		public static Type GetDeviceUIDTypeFromReferenceFrameUIDType (Type refType)
		{ 
			// Device and reference frame UID types map 1:1 and share a type here, so the input
			// type is returned unchanged.
			return refType;
		}

		/// <summary>
		/// Gets the generic reference frame UID type from the generic device UID type.
		/// This exists as there is in 1:1 mapping between a ReferenceFrame and the device the data came from.
		/// But some Observation/Event uid's reference the ReferenceFrame type.
		/// </summary>
		/// <returns>The UID type of the reference frame connected to the device</returns>
		/// <param name="DeviceType">Device type.</param>
		public static Type GetReferenceFrameUIDTypeFromDeviceUIDType (Type DeviceType)
		{
			// Returns the same type as given, the reverse of the mapping above.
			return DeviceType;
		}
		#endregion

		#region Saving Group Helpers To XML
		/// <summary>
		/// Returns a user friendly full descriptive string based on the type given.
		/// Used for Observations/Events when sending them out on lists for displaying to users.
		/// </summary>
		/// <returns>The reference frame name.</returns>
		/// <param name="referenceFrameType">Reference frame type.</param>
		public static string GenerateUserFriendlyReferenceFrameName (Type referenceFrameType)
		{
			string sRet = string.Empty;

			// Only the types listed are named; any other type, including the plain
			// ReferenceFrameUID, throws rather than returning an empty name.
			if (referenceFrameType == typeof (RigReferenceFrameUID))
			{
				sRet = RigReferenceFrameUID.Name;
			}
			else if (referenceFrameType == typeof (ShipReferenceFrameUID))
			{
				sRet = ShipReferenceFrameUID.Name;
			}
			else if (referenceFrameType == typeof (ROVReferenceFrameUID))
			{
				sRet = ROVReferenceFrameUID.Name;
			}
			else if (referenceFrameType == typeof (StructureReferenceFrameUID))
			{
				sRet = StructureReferenceFrameUID.Name;
			}
			else if (referenceFrameType == typeof (DiverReferenceFrameUID))
			{
				sRet = DiverReferenceFrameUID.Name;
			}
			else if (referenceFrameType == typeof (WayPointReferenceFrameUID))
			{
				sRet = WayPointReferenceFrameUID.Name;
			}
			else if (referenceFrameType == typeof (WorldReferenceFrameUID))
			{
				sRet = WorldReferenceFrameUID.Name;
			}
			else if (referenceFrameType == typeof (ArrayReferenceFrameUID))
			{
				sRet = ArrayReferenceFrameUID.Name;
			}
			else if (referenceFrameType == typeof (BeaconGroupReferenceFrameUID))
			{
				sRet = BeaconGroupReferenceFrameUID.Name;
			}
			// devices
			else if (referenceFrameType == typeof (TransceiverDeviceUID))
			{
				sRet = TransceiverDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (AcousticDeviceUID))
			{
				sRet = AcousticDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (TransceiverDeviceUID))
			{
				sRet = TransceiverDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (BeaconDeviceUID))
			{
				sRet = BeaconDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (PositionDeviceUID))
			{
				sRet = PositionDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (PitchRollDeviceUID))
			{
				sRet = PitchRollDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (HeadingDeviceUID))
			{
				sRet = HeadingDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (PitchRollHeadingDeviceUID))
			{
				sRet = PitchRollHeadingDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (DepthDeviceUID))
			{
				sRet = DepthDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (GenericDeviceUID))
			{
				sRet = GenericDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (NavControllerDeviceUID))
			{
				sRet = NavControllerDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (TODDeviceUID))
			{
				sRet = TODDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (PANDeviceUID))
			{
				sRet = PANDeviceUID.Name;
			}
			else if (referenceFrameType == typeof (INSDeviceUID))
			{
				sRet = INSDeviceUID.Name;
			}
			else
			{
				// Callers must pass a type this chain lists, because an unknown type fails loudly
				// here rather than returning a blank label.
				throw new Exception ("ReferenceFrameManager.GenerateName() doesnt recognize the TYPE");
			}

			return sRet;
		}

		/// <summary>
		/// Generates the reference frame UID.
		/// </summary>
		/// <returns>The reference frame UI.</returns>
		/// <param name="referenceFrameType">Reference frame type.</param>
		public static ReferenceFrameUID GenerateReferenceFrameUID (Type referenceFrameType)
		{
			// An unlisted type falls through every branch and the method returns null instead of
			// throwing, unlike the name lookup above.
			ReferenceFrameUID uid = null;

			if (referenceFrameType == typeof (ReferenceFrameUID))
			{
				// Each branch uses the parameterless constructor, so the returned UID always
				// carries a fresh random value.
				uid = new ReferenceFrameUID ();
			}
			else if (referenceFrameType == typeof (RigReferenceFrameUID))
			{
				uid = new RigReferenceFrameUID (); 
			}
			else if (referenceFrameType == typeof (ShipReferenceFrameUID))
			{
				uid = new ShipReferenceFrameUID (); 
			}
			else if (referenceFrameType == typeof (ROVReferenceFrameUID))
			{
				uid = new ROVReferenceFrameUID (); 
			}
			else if (referenceFrameType == typeof (StructureReferenceFrameUID))
			{
				uid = new StructureReferenceFrameUID (); 
			}
			else if (referenceFrameType == typeof (DiverReferenceFrameUID))
			{
				uid = new DiverReferenceFrameUID (); 
			}
			else if (referenceFrameType == typeof (WayPointReferenceFrameUID))
			{
				uid = new WayPointReferenceFrameUID (); 
			}
			else if (referenceFrameType == typeof (WorldReferenceFrameUID))
			{
				uid = new WorldReferenceFrameUID (); 
			}
			else if (referenceFrameType == typeof (ArrayReferenceFrameUID))
			{
				uid = new ArrayReferenceFrameUID (); 
			}
			else if (referenceFrameType == typeof (BeaconGroupReferenceFrameUID))
			{
				uid = new BeaconGroupReferenceFrameUID (); 
			}
			// beaocn device types
			else if (referenceFrameType == typeof (AcousticDeviceUID))
			{
				uid = new AcousticDeviceUID (); 
			}
			else if (referenceFrameType == typeof (TransceiverDeviceUID))
			{
				uid = new TransceiverDeviceUID (); 
			}
			else if (referenceFrameType == typeof (BeaconDeviceUID))
			{
				uid = new BeaconDeviceUID (); 
			}

			// Sensor device types			  
			else if (referenceFrameType == typeof (PositionDeviceUID))
			{
				uid = new PositionDeviceUID (); 
			}
			else if (referenceFrameType == typeof (PitchRollDeviceUID))
			{
				uid = new PitchRollDeviceUID (); 
			}
			else if (referenceFrameType == typeof (HeadingDeviceUID))
			{
				uid = new HeadingDeviceUID (); 
			}
			else if (referenceFrameType == typeof (PitchRollHeadingDeviceUID))
			{
				uid = new PitchRollHeadingDeviceUID (); 
			}
			else if (referenceFrameType == typeof (DepthDeviceUID))
			{
				uid = new DepthDeviceUID (); 
			}
			else if (referenceFrameType == typeof (GenericDeviceUID))
			{
				uid = new GenericDeviceUID (); 
			}	
			else if (referenceFrameType == typeof (NavControllerDeviceUID))
			{
				uid = new NavControllerDeviceUID (); 
			}
			else if (referenceFrameType == typeof (TODDeviceUID))
			{
				uid = new TODDeviceUID (); 
			}	
			else if (referenceFrameType == typeof (PANDeviceUID))
			{
				uid = new PANDeviceUID (); 
			}	
			else if (referenceFrameType == typeof (INSDeviceUID))
			{
				uid = new INSDeviceUID (); 
			}	
			
			return uid;	
		}

		/// <summary>
		/// Save the specified UID to XML
		/// </summary>
		/// <param name="doc">Document.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="sName">Name in the XML file.</param>
		/// <param name="uid">Uid.</param>
		public static void SaveUIDToXML (ref XmlDocument doc, ref XmlElement parent, string sName, BaseUID uid)
		{
			XmlAttribute xmlAttribute;

			// Add the section itself
			XmlElement xmlElementUID = doc.CreateElement (sName);
			// The element is appended before its attributes are set, so calling this twice with
			// the same sName leaves two sibling elements; UpdateUIDToXML replaces instead.
			parent.AppendChild (xmlElementUID);

			if (uid == null)
			{
				// store details to xml
				xmlAttribute = doc.CreateAttribute ("Type");
				// A null uid is still written, as Type "Unknown" with Value "-1", which the loader
				// later turns back into null.
				xmlAttribute.Value = "Unknown";

				xmlElementUID.Attributes.Append(xmlAttribute);
				
				xmlAttribute = doc.CreateAttribute ("Value");
				// InvalidValue is written in base 10, not base-64; the loader accepts both forms.
				xmlAttribute.Value = InvalidValue.ToString ();
				
				xmlElementUID.Attributes.Append(xmlAttribute);
			}
			else
			{
				// store details to xml
				xmlAttribute = doc.CreateAttribute ("Type");
				// The full type name written here is what GenerateUIDFromNameValuePair matches
				// against on load, so renaming or moving a UID class breaks existing files.
				xmlAttribute.Value = uid.GetType ().ToString ();

				xmlElementUID.Attributes.Append(xmlAttribute);
				
				xmlAttribute = doc.CreateAttribute ("Value");
				xmlAttribute.Value = uid.ValueAsBase64String();
				
				xmlElementUID.Attributes.Append(xmlAttribute);
			}
		}

		/// <summary>
		/// Updates the saved UID in the XML.
		/// </summary>
		/// <param name="doc">Document.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="sName">S name.</param>
		/// <param name="uid">Uid.</param>
		public static void UpdateUIDToXML (ref XmlDocument doc, ref XmlElement parent, string sName, BaseUID uid)
		{
			XmlAttribute xmlAttribute;

			// Add the section itself
			XmlElement xmlElementUID = doc.CreateElement (sName);

			if (uid == null)
			{
				// store details to xml
				xmlAttribute = doc.CreateAttribute ("Type");
				xmlAttribute.Value = "Unknown";
				
				xmlElementUID.Attributes.Append(xmlAttribute);
				
				xmlAttribute = doc.CreateAttribute ("Value");
				xmlAttribute.Value = InvalidValue.ToString ();
				
				xmlElementUID.Attributes.Append(xmlAttribute);
			}
			else
			{
				// store details to xml
				xmlAttribute = doc.CreateAttribute ("Type");
				xmlAttribute.Value = uid.GetType ().ToString ();
				
				xmlElementUID.Attributes.Append(xmlAttribute);
				
				xmlAttribute = doc.CreateAttribute ("Value");
				xmlAttribute.Value = uid.ValueAsBase64String();
				
				xmlElementUID.Attributes.Append(xmlAttribute);
			}

			// replace existing element
			XmlElement previousElement = parent.SelectSingleNode (sName) as XmlElement;
			
			if (previousElement != null) 
			{
				// child exists
				parent.ReplaceChild (xmlElementUID, previousElement);
			}
			else
			{
				// child doesn't exist, so we append the new child information 
				parent.AppendChild (xmlElementUID);
			}
		}

		/// <summary>
		/// Load the UID given via the XML document.
		/// </summary>
		/// <returns>The UI dfrom XM.</returns>
		/// <param name="parent">Parent.</param>
		/// <param name="sName">S name.</param>
		public static BaseUID LoadUIDFromXML (XmlElement parent, string sName)
		{
			BaseUID uid = null;

			// find the element we're looking for 
			XmlElement e = parent.SelectSingleNode (sName) as XmlElement;
			// A missing element returns null rather than throwing, so a caller cannot tell an
			// absent entry from a stored null UID.
			if (e != null)
			{
				uid = BaseUID.GenerateUIDFromXML (e);
			}

			return uid;
		}

		/// <summary>
		/// Generates the UIDF rom XM.
		/// </summary>
		/// <returns>The UIDF rom XM.</returns>
		/// <param name="e">The element.</param>
		public static BaseUID GenerateUIDFromXML (XmlElement e)
		{
			BaseUID uid = null;

			// load the elements
			if (e.Attributes ["Type"] != null && e.Attributes ["Value"] != null)
			{
				uid = BaseUID.GenerateUIDFromNameValuePair (e.Attributes ["Type"].Value, 
					e.Attributes ["Value"].Value);
			}

			return uid;
		}
		#endregion

		#region GenerateUIDFromNameValuePair functions
		/// <summary>
		/// Generates the UIDF rom name value pair.
		/// </summary>
		/// <returns>The UIDF rom name value pair.</returns>
		/// <param name="typeAsString">Type as string.</param>
		/// <param name="referenceFrameValue">Reference frame value.</param>
		public static BaseUID GenerateUIDFromNameValuePair (string typeAsString, string referenceFrameValue)
		{
			long nValue = 0;
			// Base-10 is tried first: the base-64 form written by the save methods always ends in
			// a '=' pad, so it never parses as a decimal, whereas a decimal such as "1234" is also
			// valid base-64.
			if (long.TryParse (referenceFrameValue, out nValue) == false)
			{
				// try converting the base-64 string to int64, illegal format exceptions indicate failure
				if (TryParse_Base64StringToInt64 (referenceFrameValue, out nValue) == false)
				{
					// Failure to parse throws, whereas a missing attribute returned null earlier.
					throw new System.ApplicationException (
						"GenerateUIDFromNameValuePair() failed because " 
						+ typeAsString + " : " + referenceFrameValue 
						+ " is not a valid Base10 or Base64 number");
				}
			}

			return GenerateUIDFromNameValuePair (typeAsString, nValue);
		}

		/// <summary>
		/// Generates the UIDF rom name value pair.
		/// </summary>
		/// <returns>The UIDF rom name value pair.</returns>
		/// <param name="typeAsString">Type as string.</param>
		/// <param name="nValue">Value.</param>
		public static BaseUID GenerateUIDFromNameValuePair (string typeAsString, long nValue)
		{
			// If we recognise this type -> create it and return it
			if ((!string.IsNullOrEmpty (typeAsString)) && (string.Compare (typeAsString, "null", true) != 0) && (nValue != InvalidValue))
			{
				BaseUID uidRet = null;
				
				// Matching is against Type.ToString(), the namespace-qualified name written by the
				// save methods; an exact, case-sensitive match is needed.
				if (typeAsString == typeof (ReferenceFrameUID).ToString ())
				{
					uidRet = new ReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (RigReferenceFrameUID).ToString ())
				{
					uidRet = new RigReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (ShipReferenceFrameUID).ToString ())
				{
					uidRet = new ShipReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (ROVReferenceFrameUID).ToString ())
				{
					uidRet = new ROVReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (StructureReferenceFrameUID).ToString ())
				{
					uidRet = new StructureReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (DiverReferenceFrameUID).ToString ())
				{
					uidRet = new DiverReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (BeaconGroupReferenceFrameUID).ToString ())
				{
					uidRet = new BeaconGroupReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (ArrayReferenceFrameUID).ToString ())
				{
					uidRet = new ArrayReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (WayPointReferenceFrameUID).ToString ())
				{
					uidRet = new WayPointReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (WorldReferenceFrameUID).ToString ())
				{
					uidRet = new WorldReferenceFrameUID (nValue);
				}
				

				// beaocn device types
				else if (typeAsString == typeof (TransceiverDeviceUID).ToString ())
				{
					uidRet = new TransceiverDeviceUID (nValue);
				}
				else if (typeAsString == typeof (BeaconDeviceUID).ToString ())
				{
					uidRet = new BeaconDeviceUID (nValue);
				}
				else if (typeAsString == typeof (AcousticDeviceUID).ToString ())
				{
					uidRet = new AcousticDeviceUID (nValue);
				}

				// Sensor device types
				else if (typeAsString == typeof (PositionDeviceUID).ToString ())
				{
					uidRet = new PositionDeviceUID (nValue);
				}
				else if (typeAsString == typeof (PitchRollDeviceUID).ToString ())
				{
					uidRet = new PitchRollDeviceUID (nValue);
				}
				else if (typeAsString == typeof (HeadingDeviceUID).ToString ())
				{
					uidRet = new HeadingDeviceUID (nValue);
				}
				else if (typeAsString == typeof (PitchRollHeadingDeviceUID).ToString ())
				{
					uidRet = new PitchRollHeadingDeviceUID (nValue);
				}
				else if (typeAsString == typeof (DepthDeviceUID).ToString ())
				{
					uidRet = new DepthDeviceUID (nValue);
				}
				else if (typeAsString == typeof (GenericDeviceUID).ToString ())
				{
					uidRet = new GenericDeviceUID (nValue);
				}
				else if (typeAsString == typeof (VehicleReferenceFrameUID).ToString ())
				{
					uidRet = new VehicleReferenceFrameUID (nValue);
				}
				else if (typeAsString == typeof (DeviceUID).ToString ())
				{
					uidRet = new DeviceUID (nValue);
				}	
				else if (typeAsString == typeof (NavControllerDeviceUID).ToString ())
				{
					uidRet = new NavControllerDeviceUID (nValue);
				}
				else if (typeAsString == typeof (TODDeviceUID).ToString ())
				{
					uidRet = new TODDeviceUID (nValue);
				}
				
				// Physical devices
				else if (typeAsString == typeof (DeviceUID).ToString ())
				{
					uidRet = new DeviceUID (nValue);
				}
				else if (typeAsString == typeof (TransceiverDeviceUID).ToString ())
				{
					uidRet = new TransceiverDeviceUID (nValue);
				}
				else if (typeAsString == typeof (BeaconDeviceUID).ToString ())
				{
					uidRet = new BeaconDeviceUID (nValue);
				}
				else if (typeAsString == typeof (AcousticDeviceUID).ToString ())
				{
					uidRet = new AcousticDeviceUID (nValue);
				}
				else if (typeAsString == typeof (PositionDeviceUID).ToString ())
				{
					uidRet = new PositionDeviceUID (nValue);
				}
				else if (typeAsString == typeof (PitchRollDeviceUID).ToString ())
				{
					uidRet = new PitchRollDeviceUID (nValue);
				}
				else if (typeAsString == typeof (HeadingDeviceUID).ToString ())
				{
					uidRet = new HeadingDeviceUID (nValue);
				}
				else if (typeAsString == typeof (PitchRollHeadingDeviceUID).ToString ())
				{
					uidRet = new PitchRollHeadingDeviceUID (nValue);
				}
				else if (typeAsString == typeof (DepthDeviceUID).ToString ())
				{
					uidRet = new DepthDeviceUID (nValue);
				}
				else if (typeAsString == typeof (ReportDeviceUID).ToString ())
				{
					uidRet = new ReportDeviceUID (nValue);
				}
				else if (typeAsString == typeof (NavControllerDeviceUID).ToString ())
				{
					uidRet = new NavControllerDeviceUID (nValue);
				}
				else if (typeAsString == typeof (NavControllerDeviceUID).ToString ())
				{
					uidRet = new NavControllerDeviceUID (nValue);
				}
				else if (typeAsString == typeof (PANDeviceUID).ToString ())
				{
					uidRet = new PANDeviceUID (nValue);
				}
				// Data Objects
				else if (typeAsString == typeof (DataObjectUID).ToString ())
				{
					uidRet = new DataObjectUID (nValue);
				}

				else if (typeAsString == typeof (INSDeviceUID).ToString ())
				{
					uidRet = new INSDeviceUID (nValue);
				}

				else
				{
					// Unlike GenerateUIDFromHashCode, an unrecognised type name throws instead of
					// falling back to a ReferenceFrameUID.
					throw new System.ApplicationException (
						"GenerateUIDFromNameValuePair() failed because " 
						+ typeAsString 
						+ " has not been defined");
				}
				
				return uidRet;
			}
			else
			{
				// failed to load
				return null;
			}
		}

		/// <summary>
		/// Generates the UIDF rom hash code.
		/// </summary>
		/// <returns>The UIDF rom hash code.</returns>
		/// <param name="typeAsHashCode">Type as hash code.</param>
		/// <param name="nValue">Value.</param>
		public static BaseUID GenerateUIDFromHashCode (int typeAsHashCode, long nValue)
		{
			BaseUID uidRet = null;

			// Returns null only when both the hash and the value are -1; either alone still builds
			// a UID.
			if ((typeAsHashCode == (-1)) && (nValue == InvalidValue))
			{
				// nothing to generate
				return uidRet;
			}

			// If we recognise this type -> create it and return it
			if (typeAsHashCode == (typeof (DataObjectUID).ToString ()).GetHashCode ())
			{
				uidRet = new DataObjectUID (nValue);
			}
			// Physical Objects
			else if (typeAsHashCode == (typeof (ReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new ReferenceFrameUID (nValue);
			}	
			else if (typeAsHashCode == (typeof (RigReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new RigReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (ShipReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new ShipReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (ROVReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new ROVReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (StructureReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new StructureReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (DiverReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new DiverReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (BeaconGroupReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new BeaconGroupReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (ArrayReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new ArrayReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (WayPointReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new WayPointReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (WorldReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new WorldReferenceFrameUID (nValue);
			}

			// beacon objects
			else if (typeAsHashCode == (typeof (TransceiverDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new TransceiverDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (BeaconDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new BeaconDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (AcousticDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new AcousticDeviceUID (nValue);
			}
			// sensor devices
			else if (typeAsHashCode == (typeof (PositionDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new PositionDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (PitchRollDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new PitchRollDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (HeadingDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new HeadingDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (PitchRollHeadingDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new PitchRollHeadingDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (DepthDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new DepthDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (GenericDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new GenericDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (VehicleReferenceFrameUID).ToString ()).GetHashCode ())
			{
				uidRet = new VehicleReferenceFrameUID (nValue);
			}
			else if (typeAsHashCode == (typeof (DeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new DeviceUID (nValue);
			}	
			else if (typeAsHashCode == (typeof (NavControllerDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new NavControllerDeviceUID (nValue);
			}
			// Data Types
			else if (typeAsHashCode == (typeof (PhysicalObjectUID).ToString ()).GetHashCode ())
			{
				uidRet = new PhysicalObjectUID (nValue);
			}			
			// Physical Devices
			else if (typeAsHashCode == (typeof (DeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new DeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (TransceiverDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new TransceiverDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (BeaconDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new BeaconDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (AcousticDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new AcousticDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (PositionDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new PositionDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (INSDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new INSDeviceUID (nValue);
			}

			else if (typeAsHashCode == (typeof (PitchRollDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new PitchRollDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (HeadingDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new HeadingDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (PitchRollHeadingDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new PitchRollHeadingDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (DepthDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new DepthDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (NavControllerDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new NavControllerDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (ReportDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new ReportDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (GenericDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new GenericDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (TODDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new TODDeviceUID (nValue);
			}
			else if (typeAsHashCode == (typeof (PANDeviceUID).ToString ()).GetHashCode ())
			{
				uidRet = new PANDeviceUID (nValue);
			}
			


			// Observation/Event types
			else if (typeAsHashCode == (typeof (ObservationUID).ToString ()).GetHashCode ())
			{
				uidRet = new ObservationUID (nValue);
			}
			else if (typeAsHashCode == (typeof (AssociationUID).ToString ()).GetHashCode ())
			{
				uidRet = new AssociationUID (nValue);
			}

			else if (typeAsHashCode == (typeof (RangeObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new RangeObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (USBLVectorObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new USBLVectorObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (LBLRangeObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new LBLRangeObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (USBLRangeObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new USBLRangeObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (AccelerationObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new AccelerationObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (DisplacementObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new DisplacementObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (DepthObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new DepthObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (HeadingObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new HeadingObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (PitchRollObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new PitchRollObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (PitchRollHeadingObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new PitchRollHeadingObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (LatLongObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new LatLongObsUID (nValue);
			}	
			else if (typeAsHashCode == (typeof (GPSLatLongObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new GPSLatLongObsUID (nValue);
			}	
			else if (typeAsHashCode == (typeof (GridPositionObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new GridPositionObsUID (nValue);
			}	
			else if (typeAsHashCode == (typeof (VelocityObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new VelocityObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (PressureObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new PressureObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (SalinityObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new SalinityObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (SpeedObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new SpeedObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (TemperatureObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new TemperatureObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (SoundSpeedObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new SoundSpeedObsUID (nValue);
			}
			else if (typeAsHashCode == (typeof (NoiseObsUID).ToString ()).GetHashCode ())
			{
				uidRet = new NoiseObsUID (nValue);
			}
			else
			{
				// unrecognised hash code -> default to a ReferenceFrame.
				uidRet = new ReferenceFrameUID (nValue);
			}

			return uidRet;
		}
		#endregion

		/// <summary>
		/// Find all types in the DLL that derive from BaseUID
		/// </summary>
		/// <returns>The derived types.</returns>
		public static List <Type> GetDerivedTypes ()
		{
			// The list is built by each root class adding itself and then its subclasses, so a new
			// UID class appears here only if its parent's GetDerivedTypes adds it.
			List <Type> list = new List <Type> ();

			// add ourselves
			list.Add (typeof (BaseUID));

			// add root classes
			list.AddRange (PhysicalObjectUID.GetDerivedTypes ());
			list.AddRange (DataObjectUID.GetDerivedTypes ());

			return list;
		}
	}
}
