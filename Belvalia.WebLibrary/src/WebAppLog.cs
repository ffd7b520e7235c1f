/*
 * Declares WebAppLog, a sealed class that has only a public parameterless constructor.
 */
namespace Belvalia.WebLibrary
{
    public sealed class WebAppLog
    {
        #region Constructors

        public WebAppLog() { }

        #endregion
    }
}
