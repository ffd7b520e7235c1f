using System;

namespace Belvalia.WebLibrary
{
    /// <summary>
    /// Hands out tab index values in steps of 10, so the gaps leave room for controls inserted
    /// later.
    /// </summary>
    public class TabIndex
    {
        #region Constants

        public const Int16 TabIndexIncrement = 10;

        #endregion

        #region Private Properties

        /// <summary>
        /// The starting value is 10, and the constructor sets the same value again.
        /// </summary>
        private Int16 _CurrentTabIndex = TabIndex.TabIndexIncrement;

        #endregion

        #region Public Properties

        public Int16 CurrentTabIndex
        {
            get
            {
                return _CurrentTabIndex;
            }

            set
            {
                _CurrentTabIndex = value;
            }
        }

        #endregion

        #region Constructors

        public TabIndex()
        {
            // Set default.
            _CurrentTabIndex = TabIndex.TabIndexIncrement;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds 10 and returns the new value: the first call returns 20 and the next returns 30.
        /// Convert.ToInt16 throws OverflowException once the sum passes 32767.
        /// </summary>
        public Int16 IncrementTabIndex()
        {
            // Variables.
            Int16 tabIndex;

            // Set variables.
            _CurrentTabIndex = Convert.ToInt16(_CurrentTabIndex + TabIndex.TabIndexIncrement);

            // Return statement.
            tabIndex = _CurrentTabIndex;
            return tabIndex;
        }

        #endregion

    }
}
