namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for ScopeReticles
    /// </summary>
    [Serializable]
    public class ScopeReticle
    {
        /// <summary>
        /// A ScopeReticle repeats every Reticle field and adds the scope id, so one instance
        /// describes a single reticle as offered on one scope.
        /// </summary>
        private long _ScopeId = 0;
        private long _ReticleId = 0;
        /// <summary>
        /// These reticle values are copies, not a reference to a Reticle object, so editing a
        /// Reticle does not change any ScopeReticle already built from it.
        /// </summary>
        private string _ReticleName = string.Empty;
        private string _ReticleImage = string.Empty;
        private string _ReticleDetailLink = string.Empty;
        private string _ReticleWebLink = string.Empty;
        private long _ReticleTypeId = 0;
        /// <summary>
        /// As in Reticle, the title sits next to the type id and the two are only consistent if the
        /// caller keeps them so.
        /// </summary>
        private string _ReticleTypeTitle = string.Empty;
        /// <summary>
        /// Rho and Shi default to zero, so an instance built without them cannot be told apart from
        /// one whose values really are zero.
        /// </summary>
        private decimal _Rho = 0;
        private decimal _Shi = 0;
        private string _TimeModified = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeReticle" /> class.
        /// </summary>
        public ScopeReticle()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeReticle" /> class.
        /// </summary>
        /// <param name="scopeId">The scopeId.</param>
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
        public ScopeReticle(long scopeId, long reticleId, string reticleName, string reticleImage, string reticleDetailLink, string reticleWebLink, long reticleTypeId, string reticleTypeTitle, decimal rho, decimal shi, string timeModified)
        {
            // Arguments are stored unchecked; null strings overwrite the empty defaults and ids of
            // zero or below are accepted as they are.
            _ScopeId = scopeId;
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
        /// Gets or sets the ScopeId for this scope reticle
        /// </summary>
        /// <value>The scope id.</value>
        public long ScopeId
        {
            get { return _ScopeId; }
            set { _ScopeId = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleId for this scope reticle
        /// </summary>
        /// <value>The reticle id.</value>
        public long ReticleId
        {
            get { return _ReticleId; }
            set { _ReticleId = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleName of this scope reticle
        /// </summary>
        /// <value>The name of the reticle.</value>
        public string ReticleName
        {
            get { return _ReticleName; }
            set { _ReticleName = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleImage of this scope reticle
        /// </summary>
        /// <value>The reticle image.</value>
        public string ReticleImage
        {
            get { return _ReticleImage; }
            set { _ReticleImage = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleDetailLink of this scope reticle
        /// </summary>
        /// <value>The reticle detail link.</value>
        public string ReticleDetailLink
        {
            get { return _ReticleDetailLink; }
            set { _ReticleDetailLink = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleWebLink of this scope reticle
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
        /// Gets or sets the Title of this reticle type
        /// </summary>
        /// <value>The reticle type title.</value>
        public string ReticleTypeTitle
        {
            get { return _ReticleTypeTitle; }
            set { _ReticleTypeTitle = value; }
        }

        /// <summary>
        /// Gets or sets the Rho of this scope reticle.
        /// </summary>
        /// <value>The rho.</value>
        public decimal Rho
        {
            get { return _Rho; }
            set { _Rho = value; }
        }

        /// <summary>
        /// Gets or sets the Shi of this scope reticle.
        /// </summary>
        /// <value>The shi.</value>
        public decimal Shi
        {
            get { return _Shi; }
            set { _Shi = value; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this scope reticle
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
