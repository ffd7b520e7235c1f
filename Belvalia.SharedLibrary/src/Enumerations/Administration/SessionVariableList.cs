namespace Belvalia.SharedLibrary.Enumerations.Administration
{
    /// <summary>
    /// these are the variables stored in a session object that require
    /// a sessionn identifier. so, it is expected that this string will combine
    /// the session id, followed by an underscore, then one of these.
    /// </summary>
    public sealed class SessionVariableList { private SessionVariableList() {} // don't instantiate
        #region enumerated items
        /// <summary>
        /// identifies session info related to the specific sessions browser problem
        /// </summary>
        public const string BrowserProblems = "BrowserProblems";
        /// <summary>
        /// string of parameters used for asynchroneous callback functions used throughout the data mining suite to pass message back.
        /// </summary>
        public const string PageMessage = "PageMessage";
        /// <summary>
        /// a container, will hold a user object if hte user chose
        ///  to click the log on exp.
        /// </summary>
        public const string User = "User";
        /// <summary>
        /// name of a variable that can be used to store an integer of interest.
        /// </summary>
        public const string TableId1 = "TableId1";
        /// <summary>
        /// name of a variable that can be used to store an integer of interest.
        /// </summary>
        public const string TableId2 = "TableId2";
        /// <summary>
        /// holds the string name of a page that was previously visited.
        /// </summary>
        public const string FromPage1 = "FromPage1";
        #endregion
    }
}
