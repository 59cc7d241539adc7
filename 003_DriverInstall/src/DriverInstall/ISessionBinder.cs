using System.Runtime.InteropServices;

namespace DriverInstall
{
    /// <summary>
    /// Method order here must match the native vtable, so reordering or inserting members breaks
    /// calls.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("12337D35-94C6-48A0-BCE7-6A9C69D4D600")]
    internal interface ISessionBinder
    {
        void SetPath([MarshalAs(UnmanagedType.LPWStr)] string path);

        void SetTarget([MarshalAs(UnmanagedType.Interface)] object target);

        void Commit();
    }
}
