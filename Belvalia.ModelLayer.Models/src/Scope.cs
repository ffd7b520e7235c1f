namespace Belvalia.ModelLayer.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Contains all the objects for Scopes
    /// </summary>
    [Serializable]
    public class Scope
    {
        private long _ScopeId = 0;
        private string _ScopeName = string.Empty;
        private string _ScopeWebLink = string.Empty;
        private string _TimeModified = string.Empty;

        /// <summary>
        /// The reticle list starts as null, not empty, so callers must check for null before
        /// enumerating it.
        /// </summary>
        private IList<ScopeReticle> _ScopeReticles = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="Scope" /> class.
        /// </summary>
        public Scope()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Scope" /> class.
        /// </summary>
        /// <param name="scopeId">The scope id.</param>
        /// <param name="scopeName">Name of the scope.</param>
        /// <param name="scopeWebLink">The scope web link.</param>
        /// <param name="timeModified">The time modified.</param>
        public Scope(long scopeId, string scopeName, string scopeWebLink, string timeModified)
        {
            // This constructor always leaves the reticle list null.
            _ScopeId = scopeId;
            _ScopeName = scopeName;
            _ScopeWebLink = scopeWebLink;
            _ScopeReticles = null;
            _TimeModified = timeModified;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Scope" /> class.
        /// </summary>
        /// <param name="scopeId">The scope id.</param>
        /// <param name="scopeName">Name of the scope.</param>
        /// <param name="scopeWebLink">The scope web link.</param>
        /// <param name="scopeReticles">The scope reticles.</param> 
        /// <param name="timeModified">The time modified.</param>
        public Scope(long scopeId, string scopeName, string scopeWebLink, IList<ScopeReticle> scopeReticles, string timeModified)
        {
            _ScopeId = scopeId;
            _ScopeName = scopeName;
            _ScopeWebLink = scopeWebLink;

            // Both branches end with the argument's value, so a null argument leaves the list null
            // and a non-null list is kept as the same reference, not copied.
            if (scopeReticles != null)
                _ScopeReticles = scopeReticles;
            else
                _ScopeReticles = null;

            _TimeModified = timeModified;
        }


        /// <summary>
        /// Gets or sets the ScopeId for this scope.
        /// </summary>
        /// <value>The scope id.</value>
        public long ScopeId
        {
            get { return _ScopeId; }
            set { _ScopeId = value; }
        }

        /// <summary>
        /// Gets or sets the ScopeName for this scope
        /// </summary>
        /// <value>The name of the scope.</value>
        public string ScopeName
        {
            get { return _ScopeName; }
            set { _ScopeName = value; }
        }

        /// <summary>
        /// Gets or sets the ScopeWebLink of this scope
        /// </summary>
        /// <value>The scope web link.</value>
        public string ScopeWebLink
        {
            get { return _ScopeWebLink; }
            set { _ScopeWebLink = value; }
        }

        /// <summary>
        /// There is no setter, so the list can only be given through the constructor; items can
        /// still be added or removed through the returned reference.
        /// </summary>
        public IList<ScopeReticle> ScopeReticles
        {
            get { return _ScopeReticles; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this scope
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
