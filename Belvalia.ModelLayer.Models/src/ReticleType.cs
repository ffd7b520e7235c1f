namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for ReticleTypes
    /// </summary>
    [Serializable]
    public class ReticleType
    {
        /// <summary>
        /// A reticle type is just an id and a title; Reticle and ScopeReticle copy both values
        /// rather than hold this object.
        /// </summary>
        private long _ReticleTypeId = 0;
        private string _ReticleTypeTitle = string.Empty;
   
        /// <summary>
        /// Initializes a new instance of the <see cref="ReticleType" /> class.
        /// </summary>
        public ReticleType()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReticleType" /> class.
        /// </summary>
        /// <param name="reticleTypeId">The reticle type id.</param>
        /// <param name="reticleTypeTitle">The reticle type title.</param>
        public ReticleType(long reticleTypeId, string reticleTypeTitle)
        {
            // Both values are stored as given; a null title replaces the empty-string default.
            _ReticleTypeId = reticleTypeId;
            _ReticleTypeTitle = reticleTypeTitle;
        }

        /// <summary>
        /// Gets or sets the ReticleTypeId for this reticle type
        /// </summary>
        /// <value>The reticle type id.</value>
        public long ReticleTypeId
        {
            get { return _ReticleTypeId; }
            set { _ReticleTypeId = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleTypeTitle of this reticle type.
        /// </summary>
        /// <value>The reticle type title.</value>
        public string ReticleTypeTitle
        {
            get { return _ReticleTypeTitle; }
            set { _ReticleTypeTitle = value; }
        }
    }
}
