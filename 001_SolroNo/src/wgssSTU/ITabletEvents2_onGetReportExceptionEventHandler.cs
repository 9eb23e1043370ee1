using System.Runtime.InteropServices;

namespace wgssSTU {
    /// <summary>
    /// SignatureForm treats a throw from getException as the failure signal.
    /// </summary>
    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.ITabletEvents2_onGetReportExceptionEventHandler")]
    public delegate void ITabletEvents2_onGetReportExceptionEventHandler([In][MarshalAs(UnmanagedType.Interface)] ITabletEventsException pException);
}
