namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains all the objects for Users
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// The user holds a password hash and salt as strings; nothing here produces or compares
        /// them.
        /// </summary>
        private long _UserId = 0;
        private string _LogOnId = string.Empty;
        /// <summary>
        /// Both start empty, so a default User has an empty hash and salt until they are set.
        /// </summary>
        private string _PasswordHash = string.Empty;
        private string _PasswordSalt = string.Empty;
        private string _TimeModified = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="User" /> class.
        /// </summary>
        public User()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="User" /> class.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="logOnId">The users LogOn id.</param>
        /// <param name="passwordHash">The password hash.</param>
        /// <param name="passwordSalt">The password salt.</param>
        /// <param name="timeModified">The time modified.</param>
        public User(long userId, string logOnId, string passwordHash, string passwordSalt, string timeModified)
        {
            // Arguments are stored unchecked; a null log-on id or hash replaces the empty default.
            _UserId = userId;
            _LogOnId = logOnId;
            _PasswordHash = passwordHash;
            _PasswordSalt = passwordSalt;
            _TimeModified = timeModified;
        }

        /// <summary>
        /// Gets or sets the UserId for this user
        /// </summary>
        /// <value>The user id.</value>
        public long UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        /// <summary>
        /// Gets or sets the LogOnId for this user
        /// </summary>
        /// <value>The logOn id.</value>
        public string LogOnId
        {
            get { return _LogOnId; }
            set { _LogOnId = value; }
        }

        /// <summary>
        /// Gets or sets the PasswordHash for this user
        /// </summary>
        /// <value>The password hash.</value>
        public string PasswordHash
        {
            get { return _PasswordHash; }
            set { _PasswordHash = value; }
        }

        /// <summary>
        /// Gets or sets the PasswordSalt for this user
        /// </summary>
        /// <value>The password salt.</value>
        public string PasswordSalt
        {
            get { return _PasswordSalt; }
            set { _PasswordSalt = value; }
        }

        /// <summary>
        /// Gets or sets the TimeModified of this user
        /// </summary>
        /// <value>The time modified.</value>
        public string TimeModified
        {
            get { return _TimeModified; }
            set { _TimeModified = value; }
        }
    }
}
