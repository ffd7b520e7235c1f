namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains the object for Ammunitions
    /// </summary>
    [Serializable]
    public class Ammunition
    {
        /// <summary>
        /// Ammunition names its manufacturer by a string rather than an id, so it does not follow
        /// changes to a Manufacturer record.
        /// </summary>
        private long _AmmunitionId = 0;
        private string _Cartridge = string.Empty;
        /// <summary>
        /// Weight, coefficients and velocity are decimals that default to zero, so zero also marks
        /// a value that was never set.
        /// </summary>
        private decimal _AmmunitionWeight = 0;
        private string _ManufacturerName = string.Empty;
        private string _AmmunitionDescription = string.Empty;
        /// <summary>
        /// G1 and G7 coefficients are held side by side; which one applies is left to the caller.
        /// </summary>
        private decimal _G1BallisticCoefficient = 0;
        private decimal _G7BallisticCoefficient = 0;
        /// <summary>
        /// The velocity is stored as a plain number with no unit attached or checked here.
        /// </summary>
        private decimal _MuzzleVelocity = 0;
        private string _TimeModified = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="Ammunition" /> class.
        /// </summary>
        public Ammunition()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Ammunition" /> class.
        /// </summary>
        /// <param name="ammunitionId">The ammunition id.</param>
        /// <param name="cartridge">The cartridge.</param>
        /// <param name="ammunitionWeight">The ammunition weight.</param>
        /// <param name="manufacturerName">The manufacturer name.</param>
        /// <param name="ammunitionDescription">The ammunition description.</param>
        /// <param name="g1BallisticCoefficient">The G1 ballistic coefficient.</param>
        /// <param name="g7BallisticCoefficient">The G7 ballistic coefficient.</param>
        /// <param name="muzzleVelocity">The muzzle velocity.</param>
        /// <param name="timeModified">The time modified.</param>
        public Ammunition(long ammunitionId, string cartridge, decimal ammunitionWeight, string manufacturerName, string ammunitionDescription, decimal g1BallisticCoefficient, decimal g7BallisticCoefficient, decimal muzzleVelocity, string timeModified)
        {
            // All arguments are stored unchecked, including null strings and zero or negative
            // numbers.
            _AmmunitionId = ammunitionId;
            _Cartridge = cartridge;
            _AmmunitionWeight = ammunitionWeight;
            _ManufacturerName = manufacturerName;
            _AmmunitionDescription = ammunitionDescription;
            _G1BallisticCoefficient = g1BallisticCoefficient;
            _G7BallisticCoefficient = g7BallisticCoefficient;
            _MuzzleVelocity = muzzleVelocity;
            _TimeModified = timeModified;
        }

        /// <summary>
        /// Gets or sets the ammunition id for this ammunition.
        /// </summary>
        /// <value>The ammunition id.</value>
        public long AmmunitionId
        {
            get { return _AmmunitionId; }
            set { _AmmunitionId = value; }
        }

        /// <summary>
        /// Gets or sets the cartridge for this ammunition.
        /// </summary>
        /// <value>The cartridge.</value>
        public string Cartridge
        {
            get { return _Cartridge; }
            set { _Cartridge = value; }
        }

        /// <summary>
        /// Gets or sets the ammunition weight for this ammunition.
        /// </summary>
        /// <value>The ammunition weight.</value>
        public decimal AmmunitionWeight
        {
            get { return _AmmunitionWeight; }
            set { _AmmunitionWeight = value; }
        }

        /// <summary>
        /// Gets or sets the manufacturer name for this ammunition.
        /// </summary>
        /// <value>The name.</value>
        public string ManufacturerName
        {
            get { return _ManufacturerName; }
            set { _ManufacturerName = value; }
        }

        /// <summary>
        /// Gets or sets the ammunition description for this ammunition.
        /// </summary>
        /// <value>The ammunition description.</value>
        public string AmmunitionDescription
        {
            get { return _AmmunitionDescription; }
            set { _AmmunitionDescription = value; }
        }

        /// <summary>
        /// Gets or sets the G1 ballistic coefficient for this ammunition.
        /// </summary>
        /// <value>The G1 ballistic coefficient.</value>
        public decimal G1BallisticCoefficient
        {
            get { return _G1BallisticCoefficient; }
            set { _G1BallisticCoefficient = value; }
        }

        /// <summary>
        /// Gets or sets the G7 ballistic coefficient for this ammunition.
        /// </summary>
        /// <value>The G7 ballistic coefficient.</value>
        public decimal G7BallisticCoefficient
        {
            get { return _G7BallisticCoefficient; }
            set { _G7BallisticCoefficient = value; }
        }

        /// <summary>
        /// Gets or sets the muzzle velocity for this ammunition.
        /// </summary>
        /// <value>The muzzle velocity.</value>
        public decimal MuzzleVelocity
        {
            get { return _MuzzleVelocity; }
            set { _MuzzleVelocity = value; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this ammunition
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
