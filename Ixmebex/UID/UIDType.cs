// UID.cs


namespace Ixmebex.UID
{
	/// <summary>
	/// This enum defines ALL possible UID's, all UID's both primitive and those 
	/// which inherit from BaseUID MUST be listed below 
	/// </summary>
	public enum UIDType
	{	
		/// <summary>
		/// Each UID kind must be listed here.
		/// </summary>
		New
	}
}
