namespace Belvalia.SharedLibrary.Enumerations.General
{
    /// <summary>
    /// defines the size of a dialog window
    /// </summary>
    public enum DialogWindowSizeTypeOption
    {
        #region enumerated items
        /// <summary>
        /// Xtra small (for simple object dialogs)
        /// </summary>
        XSmall = 0,
        /// <summary>
        /// small portion of the current windowpane (for simple object dialogs)
        /// </summary>
        Small = 1,
        /// <summary>
        /// a window to suit most functions (for more complex operations)
        /// </summary>
        Medium = 2,        
        /// <summary>
        /// a large window for dialogs with more info than a standard dialog window can display
        /// </summary>
        Large = 3,        
        /// <summary>
        /// an extra large window (800x500) for dialogs with long content
        /// </summary>
        ExtraLarge = 4,
        #endregion
    }
}
