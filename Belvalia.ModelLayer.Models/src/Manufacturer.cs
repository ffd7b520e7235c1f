namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for Manufacturers
    /// </summary>
    [Serializable]
    public class Manufacturer
    {
        /// <summary>
        /// A manufacturer is only an id and a title; Bullet and Ammunition copy the name as text
        /// instead of holding this id.
        /// </summary>
        private long _ManufacturerId = 0;
        private string _ManufacturerTitle = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="Manufacturer" /> class.
        /// </summary>
        public Manufacturer()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Manufacturer" /> class.
        /// </summary>
        /// <param name="manufacturerId">The manufacturer id.</param>
        /// <param name="manufacturerTitle">The manufacturer title.</param>
        public Manufacturer(long manufacturerId, string manufacturerTitle)
        {
            // Both values are stored as given; a null title replaces the empty-string default.
            _ManufacturerId = manufacturerId;
            _ManufacturerTitle = manufacturerTitle;
        }

        /// <summary>
        /// Gets or sets the ManufacturerId for this manufacturer
        /// </summary>
        /// <value>The manufacturer id.</value>
        public long ManufacturerId
        {
            get { return _ManufacturerId; }
            set { _ManufacturerId = value; }
        }

        /// <summary>
        /// Gets or sets the ManufacturerTitle of this manufacturer.
        /// </summary>
        /// <value>The manufacturer title.</value>
        public string ManufacturerTitle
        {
            get { return _ManufacturerTitle; }
            set { _ManufacturerTitle = value; }
        }
    }
}
