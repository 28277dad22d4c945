namespace Seltavan.Forms.ViewModel
{
    /// <summary>
    /// Font resize action enum
    /// </summary>
    public enum FontResizeAction
    {
        /// <summary>
        /// Decrease action
        /// </summary>
        Decrease,

        /// <summary>
        /// Increase action
        /// </summary>
        Increase
    }
}
