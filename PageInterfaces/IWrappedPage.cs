namespace PageInterfaces
{
    /// <summary>
    /// Interface that the WrappedPage must implement to allow the host form to apply, reset and cancel changes
    /// </summary>
    public interface IWrappedPage
    {
        /// <summary>
        /// Adding a member here forces every wrapped page to implement it.
        /// </summary>
        void Apply();
        void Reset();
        void CancelChanges();
        bool IsApplyValid();
        bool IsResetValid();
        bool ShowSidePage();
    }
}
