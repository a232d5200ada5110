using System;
using System.Collections.Generic;

namespace Ixmebex.UID
{
	/// <summary>
	/// Physical object UID.
	/// This is the base class for generating UID's that map to a physical object on the network.
	/// This is usually DeviceUID's or ReferenceFrameUID's.
	/// </summary>
	[Serializable]
	public class PhysicalObjectUID : BaseUID 
	{
		#region Constructors

		/// <summary>
		/// Create a new object
		/// </summary>
		public PhysicalObjectUID ()
		{
		}

		/// <summary>
		/// Create an object with a known value
		/// </summary>
		/// <param name="nValue">Value.</param>
		public PhysicalObjectUID (Int64 nValue)
			: base (nValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Ixmebex.UID.PhysicalObjectUID"/> class.
		/// </summary>
		/// <param name="tUID">T UI.</param>
		public PhysicalObjectUID (UIDType tUID)
			: base (tUID)
		{
		}
		#endregion

		#region Helper functions
		/// <summary>
		/// Hides BaseUID.CategoryName rather than overriding it, since static members cannot be
		/// virtual; it takes effect only when called through this type.
		/// </summary>
		public static string CategoryName
		{
			get 
			{ 
				return "PhysicalObject"; 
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
			return string.Format ("PhysicalObjectUID: {0}",
				ValueAsBase64String ());
		}

		/// <summary>
		/// Gets the static hash code.
		/// </summary>
		/// <returns>The static hash code.</returns>
		public override int GetStaticHashCode ()
		{
			// The hash of the full type name, so it matches the keys GenerateUIDFromHashCode
			// compares against.
			return this.GetType ().ToString ().GetHashCode ();
		}
		#endregion

		#region Type Functions
		/// <summary>
		/// Find all types in the DLL that derive from PhysicalObjectUID
		/// </summary>
		/// <returns>The derived types.</returns>
		public static List <Type> GetDerivedTypes ()
		{
			// Adds this type first and then the Device and ReferenceFrame subtrees.
			List <Type> list = new List <Type> ();

			// add ourselves
			list.Add (typeof (PhysicalObjectUID));

			// find inhereting classes from us.
			list.AddRange (DeviceUID.GetDerivedTypes ());
			list.AddRange (ReferenceFrameUID.GetDerivedTypes ());

			return list;
		}	
		#endregion
	}
}
