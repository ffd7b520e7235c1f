namespace Belvalia.SharedLibrary.Enumerations.User
{
    /// <summary>
    /// userids of "generic" users
    /// </summary>
    public sealed class GeneralUsers { private GeneralUsers() {} // don't instantiate
        #region enumerated items
        /// <summary>
        /// userId of a guest user, a user that has not logged on but has been validated.
        /// </summary>
        public const long Guest = 0;
        #endregion
    }
}
