using System;
using System.Globalization;

namespace Belvalia.SharedLibrary
{
    /// <summary>
    /// Contains the common date formats used through out the application.
    /// </summary>
    public sealed class DateFormat
    {
        /// <summary>
        /// Stops the class from being creating via the private constructor.
        /// </summary>
        private DateFormat() { }

        /// <summary>
        /// Converts the date to a format that is used in publication files.
        /// </summary>
        /// <param name="dateInput">The date to convert.</param>
        /// <returns>A formatted string representing the sent in date.</returns>
        public static string ConvertDateToPublicationFileFormat(DateTime? dateInput)
        {
            if (dateInput != null)
            {
                // Invariant culture keeps digits and separators fixed regardless of server
                // culture; a date of March 5, 2011 gives "3.5.2011".
                return dateInput.Value.ToString("M.d.yyyy", CultureInfo.InvariantCulture); 
            }
            else
            {
                // A null date yields an empty string rather than throwing.
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts the date to a standard date format.
        /// </summary>
        /// <param name="dateInput">The date to convert.</param>
        /// <returns>A formatted string representing the sent in date.</returns>
        public static string ConvertDateToStandardFormat(DateTime? dateInput)
        {
            if (dateInput != null)
            {
                // Month names come from the invariant culture, so March 5, 2011 gives "March 05,
                // 2011".
                return dateInput.Value.ToString("MMMM dd, yyyy", CultureInfo.InvariantCulture); 
            }
            else
            {
                return string.Empty;
            }   
        }

        /// <summary>
        /// Get the standard date time format.
        /// </summary>
        /// <returns>Standard date time format.</returns>
        public static string GetStandardDateTimeFormat()
        {
            // Twelve-hour clock with an AM/PM designator.
            return "MMMM dd, yyyy hh:mm:ss tt";
        }

        /// <summary>
        /// Gets the standard date format.
        /// </summary>
        /// <returns>Standard date format.</returns>
        public static string GetStandardDateFormat()
        {
            return "MMMM dd, yyyy";
        }

        /// <summary>
        /// Gets the standard date format culture.
        /// </summary>
        /// <returns>Standard date format culture.</returns>
        public static CultureInfo GetStandardDateFormatCulture()
        {
            // Fresh en-US instance per call, so changing its date separator and short pattern
            // never alters the shared cached culture; callers may modify the returned object
            // freely.
            CultureInfo newCultureInfo = new CultureInfo("en-US");
            // The short date pattern below contains no "/" placeholder, so this separator only
            // affects formats that use one.
            newCultureInfo.DateTimeFormat.DateSeparator = "-";
            newCultureInfo.DateTimeFormat.ShortDatePattern = "MMMM dd, yyyy";
            return newCultureInfo;
        }
    }
}
