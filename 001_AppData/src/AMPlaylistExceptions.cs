/*
 * Defines three exception types derived from AMDBException that differ only in the key each passes
 * to StringResolver.GetString in its GetText override; each type has a parameterless constructor
 * and one that forwards a message to the base constructor.
 */
#region Using Directives


#endregion

namespace App.Data {
	public class FirstText : AMDBException {

		#region Constructor

        public FirstText()
        {
        }

        public FirstText(string message)
            : base(message)
        {
        }

		#endregion

        /// <summary>
        /// The lookup key is fixed per class and does not depend on the constructor message.
        /// </summary>
        protected override string GetText()
        {
            return StringResolver.GetString(39646);
        }

	}

	public class SecondText : AMDBException {

		#region Constructor

        public SecondText()
        {
        }

        public SecondText(string message)
            : base(message)
        {
        }

		#endregion

        protected override string GetText()
        {
            return StringResolver.GetString(39675);
        }

	}

	public class ThirdText : AMDBException {

		#region Constructor

        public ThirdText()
        {
        }

        public ThirdText(string message)
            : base(message)
        {
        }

		#endregion

        protected override string GetText()
        {
            return StringResolver.GetString(39708);
        }

	}
}
