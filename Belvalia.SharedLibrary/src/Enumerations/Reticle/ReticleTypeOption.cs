namespace Belvalia.SharedLibrary.Enumerations.Reticle
{
    /// <summary>
    /// type of reticle (regular or correction/data)
    /// </summary>
    public enum ReticleTypeOption
    {
        #region enumerated items
        /// <summary>
        /// Regular reticle.
        /// </summary>
        None = 0,
        /// <summary>
        /// for corrected reticle, when speed is less than 600 fps and not atmospherically corrected.
        /// </summary>
        Velocity600 = 1,
        /// <summary>
        /// for corrected reticle, when speed is greater than 600 fps and not atmospherically corrected.
        /// </summary>
        Velocity1000 = 2,
        #endregion
    }
}
