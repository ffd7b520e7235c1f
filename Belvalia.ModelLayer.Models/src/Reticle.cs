namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for Reticles
    /// </summary>
    [Serializable]
    public class Reticle
    {
        /// <summary>
        /// Every field starts at zero or an empty string, so a Reticle built with the parameterless
        /// constructor never returns null from its getters until a caller sets one.
        /// </summary>
        private long _ReticleId = 0;
        private string _ReticleName = string.Empty;
        private string _ReticleImage = string.Empty;
        private string _ReticleDetailLink = string.Empty;
        private string _ReticleWebLink = string.Empty;
        private long _ReticleTypeId = 0;
        /// <summary>
        /// The type title is stored beside the type id and is not looked up from it, so changing
        /// ReticleTypeId alone leaves the title describing the old type.
        /// </summary>
        private string _ReticleTypeTitle = string.Empty;
        /// <summary>
        /// Rho and Shi are kept as decimal, so values keep their exact decimal digits through
        /// serialization instead of picking up binary rounding.
        /// </summary>
        private decimal _Rho = 0;
        private decimal _Shi = 0;
        /// <summary>
        /// The modification time is held as text, not a DateTime, so its format is whatever the
        /// caller supplied and nothing here parses or checks it.
        /// </summary>
        private string _TimeModified = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="Reticle" /> class.
        /// </summary>
        public Reticle()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Reticle" /> class.
        /// </summary>
        /// <param name="reticleId">The reticle id.</param>
        /// <param name="reticleName">Name of the reticle.</param>
        /// <param name="reticleImage">The reticle image.</param>
        /// <param name="reticleDetailLink">The reticle detail link.</param>
        /// <param name="reticleWebLink">The reticle web link.</param>
        /// <param name="reticleTypeId">The reticle type id.</param>
        /// <param name="reticleTypeTitle">The reticle type title.</param>
        /// <param name="rho">The rho</param>
        /// <param name="shi">The shi</param>
        /// <param name="timeModified">The time modified.</param>
        public Reticle(long reticleId, string reticleName, string reticleImage, string reticleDetailLink, string reticleWebLink, long reticleTypeId, string reticleTypeTitle, decimal rho, decimal shi, string timeModified)
        {
            // The full constructor copies every argument as given; a null string passed in
            // replaces the empty-string default, so getters can return null afterwards.
            _ReticleId = reticleId;
            _ReticleName = reticleName;
            _ReticleImage = reticleImage;
            _ReticleDetailLink = reticleDetailLink;
            _ReticleWebLink = reticleWebLink;
            _ReticleTypeId = reticleTypeId;
            _ReticleTypeTitle = reticleTypeTitle;
            _Rho = rho;
            _Shi = shi;
            _TimeModified = timeModified;
        }

        /// <summary>
        /// Gets or sets the Id for this reticle
        /// </summary>
        /// <value>The reticle id.</value>
        public long ReticleId
        {
            get { return _ReticleId; }
            set { _ReticleId = value; }
        }

        /// <summary>
        /// Gets or sets the name of this reticle
        /// </summary>
        /// <value>The name of the reticle.</value>
        public string ReticleName
        {
            get { return _ReticleName; }
            set { _ReticleName = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleImage of this reticle
        /// </summary>
        /// <value>The reticle image.</value>
        public string ReticleImage
        {
            get { return _ReticleImage; }
            set { _ReticleImage = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleDetailLink of this reticle
        /// </summary>
        /// <value>The reticle detail link.</value>
        public string ReticleDetailLink
        {
            get { return _ReticleDetailLink; }
            set { _ReticleDetailLink = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleWebLink of this reticle
        /// </summary>
        /// <value>The reticle web link.</value>
        public string ReticleWebLink
        {
            get { return _ReticleWebLink; }
            set { _ReticleWebLink = value; }
        }

        /// <summary>
        /// Gets or sets the Id for this reticle type.
        /// </summary>
        /// <value>The reticle type id.</value>
        public long ReticleTypeId
        {
            get { return _ReticleTypeId; }
            set { _ReticleTypeId = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleTypeTitle of this reticle type
        /// </summary>
        /// <value>The reticle type title.</value>
        public string ReticleTypeTitle
        {
            get { return _ReticleTypeTitle; }
            set { _ReticleTypeTitle = value; }
        }

        /// <summary>
        /// Gets or sets the Rho of this reticle.
        /// </summary>
        /// <value>The rho.</value>
        public decimal Rho
        {
            get { return _Rho; }
            set { _Rho = value; }
        }

        /// <summary>
        /// Gets or sets the Shi of this reticle.
        /// </summary>
        /// <value>The shi.</value>
        public decimal Shi
        {
            get { return _Shi; }
            set { _Shi = value; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this reticle
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
