#region Using Directives

using System;

#endregion

namespace App.Data {
	/// <summary>
	/// Base of the playlist-database exceptions. The message is the one the constructor was given;
	/// Description is the text each subclass gives through GetText.
	/// </summary>
	public abstract class AMDBException : Exception {

		#region Constructor

        protected AMDBException()
        {
        }

        protected AMDBException(string message)
            : base(message)
        {
        }

		#endregion

        /// <summary>
        /// The subclass's description; the message is left as it is.
        /// </summary>
        public string Description
        {
            get { return GetText(); }
        }

        protected abstract string GetText();

	}
}
