using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace wgssSTU {
    /// <summary>
    /// COM interop type. Each DispId binds its property and must match the type library.
    /// </summary>
    [Guid("200028BD-1A2E-4C77-BEBB-EBEF8989EFEA")]
    [ComImport]
    [TypeIdentifier]
    public interface ICapability {
        /// <summary>
        /// tabletMaxX and tabletMaxY are divisors when scaling pen coordinates, so they must be
        /// nonzero.
        /// </summary>
        [DispId(3073)]
        ushort tabletMaxX {
            [DispId(3073)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(3074)]
        ushort tabletMaxY {
            [DispId(3074)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// The pad display size in pixels, which is also the saved image size.
        /// </summary>
        [DispId(3076)]
        ushort screenWidth {
            [DispId(3076)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(3077)]
        ushort screenHeight {
            [DispId(3077)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}
