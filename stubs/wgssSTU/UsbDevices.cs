// Stand-in for the signature pad SDK's UsbDevices (wgssSTU), a device library not served here.
// A pad counts as attached when the environment variable STU_PEN_DATA names an existing file:
// the pen samples that the Tablet replays.
using System;
using System.IO;

namespace wgssSTU
{
    public class UsbDevices
    {
        private readonly IUsbDevice[] _devices;

        public UsbDevices()
        {
            var penDataFile = Environment.GetEnvironmentVariable("STU_PEN_DATA");
            _devices = File.Exists(penDataFile) ? new IUsbDevice[] { new UsbDevice(penDataFile) } : new IUsbDevice[0];
        }

        public int Count => _devices.Length;

        public IUsbDevice this[int index] => _devices[index];
    }

    internal class UsbDevice : IUsbDevice
    {
        public UsbDevice(string penDataFile)
        {
            PenDataFile = penDataFile;
        }

        public ushort idProduct => 1;

        internal string PenDataFile { get; }
    }
}
