using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace wgssSTU {
    [Guid("20003BCE-8DD9-43AD-819B-F746171CA1EC")]
    [ComImport]
    [TypeIdentifier]
    public interface IPenData {
        /// <summary>
        /// Nonzero means the tip is pressed, and 0 is treated as pen up everywhere.
        /// </summary>
        [DispId(3330)]
        byte sw {
            [DispId(3330)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Pen coordinates in tablet units, scaled against tabletMaxX and tabletMaxY.
        /// </summary>
        [DispId(3332)]
        ushort x {
            [DispId(3332)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [DispId(3333)]
        ushort y {
            [DispId(3333)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }
}
