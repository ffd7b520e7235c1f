namespace Belvalia.SharedLibrary.Enumerations.General
{
    /// <summary>
    /// Defines our various validation types
    /// </summary>
    public enum ValidationTypeOption
    {
        /// <summary>
        /// this is a standard validation message 
        /// </summary>
        Standard = 0,
        /// <summary>
        /// this is an error validation message 
        /// </summary>
        Error = 1,
        /// <summary>
        /// this is a success validation message 
        /// </summary>
        Success = 2
    }
}
