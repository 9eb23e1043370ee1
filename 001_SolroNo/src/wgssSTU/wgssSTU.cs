/*
 * Declares COM interop types whose TypeIdentifier GUIDs and names let the runtime treat them as
 * equivalent to the matching types in the external type library.
 */
namespace wgssSTU
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.encodingMode")]
    public enum encodingMode
    {
        EncodingMode_1bit = 0,
        EncodingMode_1bit_Zlib = 1,
        EncodingMode_16bit = 2,
        EncodingMode_24bit = 4,
        /// <summary>
        /// Each Bulk value is its base value plus 0x10: 0 gives 0x10, 2 gives 0x12, and 4 gives 20
        /// (0x14).
        /// </summary>
        EncodingMode_1bit_Bulk = 0x10,
        EncodingMode_16bit_Bulk = 0x12,
        EncodingMode_24bit_Bulk = 20,
        /// <summary>
        /// These names alias earlier values, such as Raw equals 1bit and 16bit_565 equals 16bit, so
        /// converting a value to a string may return either name.
        /// </summary>
        EncodingMode_Raw = 0,
        EncodingMode_Zlib = 1,
        EncodingMode_Bulk = 0x10,
        EncodingMode_16bit_565 = 2
    }

    [ComImport, TypeIdentifier, Guid("20005380-DA13-492A-A97F-EE5811B49B1C")]
    public interface ITabletEventsException
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d01)]
        void getException();
    }

    [TypeIdentifier("20007867-2524-410F-A904-CF6A6A976D89", "wgssSTU.ITabletEvents2_onPenDataEventHandler")]
    public delegate void ITabletEvents2_onPenDataEventHandler([In, MarshalAs(UnmanagedType.Interface)] IPenData pPenData);

    [ComImport, TypeIdentifier, Guid("20006935-F639-4B1E-845F-5B6A6E590E7F")]
    public interface IUsbDevice
    {
        [DispId(0x802)]
        ushort idProduct { [DispId(0x802), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
