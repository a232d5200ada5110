using System;
using System.Collections.Generic;

namespace Ixmebex.UID
{
	/// <summary>
	/// Data object UID.
	/// This is the base class for generating UID's that map to a transient object on the network.
	/// This is usually an observation or an event
	/// </summary>
	[Serializable]
	public class DataObjectUID : BaseUID 
	{
		#region Constructors

		/// <summary>
		/// Create a new object
		/// </summary>
		public DataObjectUID ()
		{
		}

		/// <summary>
		/// Create an object with a known value
		/// </summary>
		/// <param name="nValue">Value.</param>
		public DataObjectUID (Int64 nValue)
			: base (nValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Ixmebex.UID.DataObjectUID"/> class.
		/// </summary>
		/// <param name="tUID">T UI.</param>
		public DataObjectUID (UIDType tUID)
			: base (tUID)
		{
		}
		#endregion

		#region Helper functions
		/// <summary>
		/// Hides BaseUID.CategoryName, since static members cannot be virtual; it applies only when
		/// called through this type.
		/// </summary>
		public static string CategoryName
		{
			get 
			{ 
				return "DataObject"; 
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
				// Hides BaseUID.Name; the name is the category name.
				return CategoryName; 
			}
		}
		#endregion

		#region Functions
		public override string ToString ()
		{
			return string.Format ("DataObjectUID: {0}",
			                             ValueAsBase64String ());
		}

		/// <summary>
		/// Gets the static hash code.
		/// </summary>
		/// <returns>The static hash code.</returns>
		public override int GetStaticHashCode ()
		{
			// The hash of the full type name, the key that GenerateUIDFromHashCode matches to
			// rebuild the UID.
			return this.GetType ().ToString ().GetHashCode ();
		}
		#endregion

		#region Type Functions
		/// <summary>
		/// Find all types in the DLL that derive from DataObjectUID
		/// </summary>
		/// <returns>The derived types.</returns>
		public static List <Type> GetDerivedTypes ()
		{
			// Adds this type first and then each data-object subtree, so a new observation or
			// event root class must be added here to be listed.
			List <Type> list = new List <Type> ();

			// add ourselves
			list.Add (typeof (DataObjectUID));

			// find inhereting classes from us.
			list.AddRange (AcousticCycleUID.GetDerivedTypes ());
			list.AddRange (AcousticEventUID.GetDerivedTypes ());

			list.AddRange (AlarmUID.GetDerivedTypes ());
			list.AddRange (AlarmStateChangeUID.GetDerivedTypes ());
			list.AddRange (EventUID.GetDerivedTypes ());

			list.AddRange (ObservationUID.GetDerivedTypes ());
			list.AddRange (AssociationUID.GetDerivedTypes ());
			   
			return list;
		}	
		#endregion
	}
}
