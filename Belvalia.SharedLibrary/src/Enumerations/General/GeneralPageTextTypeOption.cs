namespace Belvalia.SharedLibrary.Enumerations.General
{
    /// <summary>
    /// defines the type of look and feel of any page text display,
    /// inputLabel, linkLbl or linkBtn
    /// </summary>
    public enum GeneralPageTextTypeOption
    {
        #region enumerated items
        /// <summary>
        /// normal 11px arial text
        /// </summary>
        PageText = 0,
        /// <summary>
        /// normal display, larger format
        /// </summary>
        LabelLarge = 1,
        /// <summary>
        /// normal display, larger, caps format
        /// </summary>
        PageTitle = 2,
        /// <summary>
        /// extra large, primary input label display
        /// </summary>
        LabelForText = 3,
        /// <summary>
        /// extra large, blue for warnings and confirmations
        /// </summary>
        PageTextImportant = 4,
        #endregion
    }
}
