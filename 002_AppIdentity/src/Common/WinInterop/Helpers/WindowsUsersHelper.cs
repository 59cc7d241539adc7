using System.Security.Principal;

namespace Common.WinInterop.Helpers
{
    /// <summary>
    /// Windows user checks
    /// </summary>
    public static class WindowsUsersHelper
    {
        /// <summary>
        /// Check if the current Windows user is in the built-in role
        /// </summary>
        public static bool IsCurrentUserInRole(WindowsBuiltInRole role)
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(role);
            }
        }
    }
}
