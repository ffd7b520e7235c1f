namespace Belvalia.SharedLibrary.Enumerations.Reticle
{
    /// <summary>
    /// type of atmospheric correction of a reticle
    /// </summary>
    public enum AtmosphericTypeOption
    {
        #region enumerated items
        /// <summary>
        /// None for uncorrected reticle.
        /// </summary>
        None = 0,
        /// <summary>
        /// uses default for corrected reticle
        /// </summary>
        Default = 1,
        /// <summary>
        /// T---- for corrected reticle
        /// </summary>
        Temperature = 2,
        /// <summary>
        /// -A--- for corrected reticle
        /// </summary>
        Altitude = 3,
        /// <summary>
        /// Density correction for a corrected reticle. The explicit number keeps its value fixed if
        /// members are added or reordered, so append new options after it.
        /// </summary>
        Density = 4,
        #endregion
    }
}
