namespace Belvalia.SharedLibrary.Enumerations.Reticle
{
    /// <summary>
    /// type of ammunition (custom or factory)
    /// </summary>
    public enum AmmunitionTypeOption
    {
        #region enumerated items
        /// <summary>
        /// no ammunition type.
        /// </summary>
        None = 0,
        /// <summary>
        /// custom ammunition.
        /// </summary>
        CustomAmmunition = 1,
        /// <summary>
        /// factory ammunition.
        /// </summary>
        FactoryAmmunition = 2,        
        #endregion
    }
}
