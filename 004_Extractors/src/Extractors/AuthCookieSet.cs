/*
 * Holds one CookieCollection behind a settable property; it stays null until assigned.
 */
using System.Net;

namespace Extractors {
    public class AuthCookieSet {
        private CookieCollection cookies;

        public AuthCookieSet () { }

        public CookieCollection Cookies {
            get { return cookies; }
            set { cookies = value; }
        }
    }
}
