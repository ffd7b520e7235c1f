namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for ScopeReticleProducts
    /// </summary>
    [Serializable]
    public class ScopeReticleProduct
    {
        /// <summary>
        /// The product ties a scope and a reticle to a part number, and carries both names as plain
        /// text beside their ids.
        /// </summary>
        private long _ScopeReticleProductId = 0;
        private long _ScopeId = 0;
        private long _ReticleId = 0;
        /// <summary>
        /// The scope and reticle names are copies; renaming a Scope or Reticle leaves these values
        /// as they were.
        /// </summary>
        private string _ScopeName = string.Empty;
        private string _ReticleName = string.Empty;
        /// <summary>
        /// The part number is text, so leading zeros and letters are kept exactly as supplied.
        /// </summary>
        private string _PartNumber = string.Empty;
        private string _Description = string.Empty;
        private string _TimeModified = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeReticleProduct" /> class.
        /// </summary>
        public ScopeReticleProduct()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeReticleProduct" /> class.
        /// </summary>
        /// <param name="scopeReticleProductId">The scopeReticleProductId.</param>
        /// <param name="scopeId">The scopeId.</param>
        /// <param name="reticleId">The reticleId.</param>
        /// <param name="scopeName">Name of the scope.</param>
        /// <param name="reticleName">Name of the reticle.</param>
        /// <param name="partNumber">The partNumber.</param>
        /// <param name="description">The description.</param>
        /// <param name="timeModified">The time modified.</param>
        public ScopeReticleProduct(long scopeReticleProductId, long scopeId, long reticleId, string scopeName, string reticleName, string partNumber, string description, string timeModified)
        {
            // Every argument is stored without checks, so an empty or null part number, or zero
            // ids, pass straight through.
            _ScopeReticleProductId = scopeReticleProductId;
            _ScopeId = scopeId;
            _ReticleId = reticleId;
            _ScopeName = scopeName;
            _ReticleName = reticleName;
            _PartNumber = partNumber;
            _Description = description;
            _TimeModified = timeModified;
        }

        /// <summary>
        /// Gets or sets the ScopeReticleProductId for this scope reticle product
        /// </summary>
        /// <value>The scope reticle product id.</value>
        public long ScopeReticleProductId
        {
            get { return _ScopeReticleProductId; }
            set { _ScopeReticleProductId = value; }
        }

        /// <summary>
        /// Gets or sets the ScopeId for this scope reticle product
        /// </summary>
        /// <value>The scope id.</value>
        public long ScopeId
        {
            get { return _ScopeId; }
            set { _ScopeId = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleId for this scope reticle product
        /// </summary>
        /// <value>The reticle id.</value>
        public long ReticleId
        {
            get { return _ReticleId; }
            set { _ReticleId = value; }
        }

        /// <summary>
        /// Gets or sets the ScopeName of this scope reticle product
        /// </summary>
        /// <value>The name of the scope.</value>
        public string ScopeName
        {
            get { return _ScopeName; }
            set { _ScopeName = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleName of this scope reticle product
        /// </summary>
        /// <value>The name of the reticle.</value>
        public string ReticleName
        {
            get { return _ReticleName; }
            set { _ReticleName = value; }
        }

        /// <summary>
        /// Gets or sets the PartNumber of this scope reticle product
        /// </summary>
        /// <value>The part number.</value>
        public string PartNumber
        {
            get { return _PartNumber; }
            set { _PartNumber = value; }
        }

        /// <summary>
        /// Gets or sets the Description of this scope reticle product
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this scope reticle product
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
