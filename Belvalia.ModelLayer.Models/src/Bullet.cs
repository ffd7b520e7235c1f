namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for Bullets
    /// </summary>
    [Serializable]
    public class Bullet
    {
        /// <summary>
        /// A bullet carries the manufacturer as a name string rather than a Manufacturer id, so it
        /// does not follow changes to a Manufacturer record.
        /// </summary>
        private long _BulletId = 0;
        /// <summary>
        /// Caliber and weight are decimals that default to zero, so zero also stands for a value
        /// that was never set.
        /// </summary>
        private decimal _BulletCaliber = 0;
        private decimal _BulletWeight = 0;
        private string _ManufacturerName = string.Empty;
        private string _BulletType = string.Empty;
        private string _BulletSource = string.Empty;
        /// <summary>
        /// G1 and G7 coefficients are held side by side; which one is read elsewhere is left to the
        /// caller.
        /// </summary>
        private decimal _G1BallisticCoefficient = 0;
        private decimal _G7BallisticCoefficient = 0;
        private string _TimeModified = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="Bullet" /> class.
        /// </summary>
        public Bullet()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Bullet" /> class.
        /// </summary>
        /// <param name="bulletId">The Bullet Id</param>
        /// <param name="bulletCaliber">The Bullet Caliber</param>
        /// <param name="bulletWeight">The Bullet Weight.</param>
        /// <param name="manufacturerName">The manufacturer name</param>
        /// <param name="bulletType">The bullet type</param>
        /// <param name="bulletSource">The bullet source</param>
        /// <param name="g1BallisticCoefficient">The G1BallisticCoefficient.</param>
        /// <param name="g7BallisticCoefficient">The G7BallisticCoefficient.</param>
        /// <param name="timeModified">The time modified.</param>
        public Bullet(long bulletId, decimal bulletCaliber, decimal bulletWeight, string manufacturerName, string bulletType, string bulletSource, decimal g1BallisticCoefficient, decimal g7BallisticCoefficient, string timeModified)
        {
            // The constructor copies each argument unchecked, including null strings and zero or
            // negative numbers.
            _BulletId = bulletId;
            _BulletCaliber = bulletCaliber;
            _BulletWeight = bulletWeight;
            _ManufacturerName = manufacturerName;
            _BulletType = bulletType;
            _BulletSource = bulletSource;
            _G1BallisticCoefficient = g1BallisticCoefficient;
            _G7BallisticCoefficient = g7BallisticCoefficient;
            _TimeModified = timeModified;
        }

        /// <summary>
        /// Gets or sets the BulletId for this bullet
        /// </summary>
        /// <value>The bullet id.</value>
        public long BulletId
        {
            get { return _BulletId; }
            set { _BulletId = value; }
        }

        /// <summary>
        /// Gets or sets the BulletCaliber for this bullet
        /// </summary>
        /// <value>The bullet caliber.</value>
        public decimal BulletCaliber
        {
            get { return _BulletCaliber; }
            set { _BulletCaliber = value; }
        }

        /// <summary>
        /// Gets or sets the BulletWeight for this bullet
        /// </summary>
        /// <value>The bullet weight.</value>
        public decimal BulletWeight
        {
            get { return _BulletWeight; }
            set { _BulletWeight = value; }
        }

        /// <summary>
        /// Gets or sets the ManufacturerName for this bullet
        /// </summary>
        /// <value>The name of the manufacturer.</value>
        public string ManufacturerName
        {
            get { return _ManufacturerName; }
            set { _ManufacturerName = value; }
        }

        /// <summary>
        /// Gets or sets the BulletType for this bullet
        /// </summary>
        /// <value>The type of the bullet.</value>
        public string BulletType
        {
            get { return _BulletType; }
            set { _BulletType = value; }
        }

        /// <summary>
        /// Gets or sets the BulletSource for this bullet
        /// </summary>
        /// <value>The bullet source.</value>
        public string BulletSource
        {
            get { return _BulletSource; }
            set { _BulletSource = value; }
        }

        /// <summary>
        /// Gets or sets the G1BallisticCoefficient for this bullet
        /// </summary>
        /// <value>The G1 ballistic coefficient.</value>
        public decimal G1BallisticCoefficient
        {
            get { return _G1BallisticCoefficient; }
            set { _G1BallisticCoefficient = value; }
        }

        /// <summary>
        /// Gets or sets the G7BallisticCoefficient for this bullet
        /// </summary>
        /// <value>The G7 ballistic coefficient.</value>
        public decimal G7BallisticCoefficient
        {
            get { return _G7BallisticCoefficient; }
            set { _G7BallisticCoefficient = value; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this bullet
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
