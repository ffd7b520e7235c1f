namespace Belvalia.ModelLayer.Models
{
    using System;

    /// <summary>
    /// Contains the object for ErrorLogs
    /// </summary>
    [Serializable]
    public class ErrorLog
    {
        private long _ErrorLogId = 0;
        /// <summary>
        /// The date defaults to DateTime.MinValue, so a log entry built without a date reads as
        /// that minimum value.
        /// </summary>
        private DateTime _ErrorDate = default(DateTime);
        /// <summary>
        /// The field is named with IpAddress but the property exposing it is IPAddress, so
        /// serializers using property names see IPAddress.
        /// </summary>
        private string _IpAddress = string.Empty;
        private string _BrowserType = string.Empty;
        private string _ErrorType = string.Empty;
        private string _ErrorText = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorLog" /> class.
        /// </summary>
        public ErrorLog()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorLog" /> class.
        /// </summary>
        /// <param name="errorLogId">The error log id.</param>
        /// <param name="errorDate">The error date.</param>
        /// <param name="ipAddress">The IpAddress.</param>
        /// <param name="browserType">The browser type.</param>
        /// <param name="errorType">The error type</param>
        /// <param name="errorText">The error text.</param>
        public ErrorLog(long errorLogId, DateTime errorDate, string ipAddress, string browserType, string errorType, string errorText)
        {
            // Assignment order has no effect here; each field is set once from its own argument.
            _ErrorDate = errorDate;
            _IpAddress = ipAddress;
            _BrowserType = browserType;
            _ErrorType = errorType;
            _ErrorLogId = errorLogId;
            _ErrorText = errorText;
        }

        /// <summary>
        /// Gets or sets the ErrorLogId for this error log.
        /// </summary>
        /// <value>The error log id.</value>
        public long ErrorLogId
        {
            get { return _ErrorLogId; }
            set { _ErrorLogId = value; }
        }

        /// <summary>
        /// Gets or sets the ErrorDate for this error log.
        /// </summary>
        /// <value>The error date.</value>
        public DateTime ErrorDate
        {
            get { return _ErrorDate; }
            set { _ErrorDate = value; }
        }

        /// <summary>
        /// Gets or sets the IpAddress for this error log.
        /// </summary>
        /// <value>The IpAddress.</value>
        public string IPAddress
        {
            get { return _IpAddress; }
            set { _IpAddress = value; }
        }

        /// <summary>
        /// Gets or sets the BrowserType for this error log.
        /// </summary>
        /// <value>The browser type.</value>
        public string BrowserType
        {
            get { return _BrowserType; }
            set { _BrowserType = value; }
        }

        /// <summary>
        /// Gets or sets the ErrorType for this error log.
        /// </summary>
        /// <value>The error type.</value>
        public string ErrorType
        {
            get { return _ErrorType; }
            set { _ErrorType = value; }
        }

        /// <summary>
        /// Gets or sets the ErrorText for this error log.
        /// </summary>
        /// <value>The error text.</value>
        public string ErrorText
        {
            get { return _ErrorText; }
            set { _ErrorText = value; }
        }
    }
}
