namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for ReticleRanges
    /// </summary>
    [Serializable]
    public class ReticleRange
    {
        /// <summary>
        /// One range row belongs to one reticle through ReticleId; many rows may share the same
        /// reticle id.
        /// </summary>
        private long _ReticleRangeId = 0;
        private long _ReticleId = 0;
        /// <summary>
        /// Range and drop are decimals that start at zero, so a default instance reads as a zero
        /// drop at zero range.
        /// </summary>
        private decimal _Range = 0;
        private decimal _BallisticDrop = 0;
        private string _TimeModified = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReticleRange" /> class.
        /// </summary>
        public ReticleRange()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReticleRange" /> class.
        /// </summary>
        /// <param name="reticleRangeId">The reticle range id.</param>
        /// <param name="reticleId">The reticle id.</param>
        /// <param name="range">The range.</param>
        /// <param name="ballisticDrop">The ballistic drop.</param>
        /// <param name="timeModified">The time modified.</param>
        public ReticleRange(long reticleRangeId, long reticleId, decimal range, decimal ballisticDrop, string timeModified)
        {
            // Values are stored as given; nothing here rejects a negative range or keeps rows for
            // one reticle in any order.
            _ReticleRangeId = reticleRangeId;
            _ReticleId = reticleId;
            _Range = range;
            _BallisticDrop = ballisticDrop;
            _TimeModified = timeModified;
        }

        /// <summary>
        /// Gets or sets the ReticleRangeId for this reticle range
        /// </summary>
        /// <value>The reticle range id.</value>
        public long ReticleRangeId
        {
            get { return _ReticleRangeId; }
            set { _ReticleRangeId = value; }
        }

        /// <summary>
        /// Gets or sets the ReticleId for this reticle range
        /// </summary>
        /// <value>The reticle id.</value>
        public long ReticleId
        {
            get { return _ReticleId; }
            set { _ReticleId = value; }
        }

        /// <summary>
        /// Gets or sets the Range of this reticle range
        /// </summary>
        /// <value>The range.</value>
        public decimal Range
        {
            get { return _Range; }
            set { _Range = value; }
        }

        /// <summary>
        /// Gets or sets the BallisticDrop of this reticle range
        /// </summary>
        /// <value>The ballistic drop.</value>
        public decimal BallisticDrop
        {
            get { return _BallisticDrop; }
            set { _BallisticDrop = value; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this reticle range
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
