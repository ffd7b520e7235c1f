namespace Belvalia.SharedLibrary.Enumerations.Administration
{
    /// <summary>
    /// Constains the the list of names used in the webpage base derived classes.
    /// </summary>
    public sealed class WebpageBaseList
    {
        /// <summary>
        /// Remote address.
        /// </summary>
        public const string RemoteAddress = "REMOTE_ADDR";

        /// <summary>
        /// Page timestamp.
        /// </summary>
        public const string PageTimestamp = "PageTimestamp";

        /// <summary>
        /// Local address.
        /// </summary>
        public const string LocalAddress = "LOCAL_ADDR";

        /// <summary>
        /// Stops the class from being creating via the private constructor.
        /// </summary>
        private WebpageBaseList() { }
    }
}
