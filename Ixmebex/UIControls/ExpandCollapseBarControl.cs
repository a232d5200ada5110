namespace Ixmebex.UIControls
{
	/// <summary>
	/// The collapse bar of AnimatedPanelControl: the same bar as ExpandCollapseBarEx, whose state
	/// that panel reads as IsExpanded.
	/// </summary>
	public class ExpandCollapseBarControl : ExpandCollapseBarEx
	{
		public bool IsExpanded
		{
			get { return Expanded; }
			set { Expanded = value; }
		}
	}
}
