// Stand-in for the signature pad SDK's Tablet (wgssSTU), a device library not served here. It
// models a pad with a 320 x 200 pixel screen and a 9600 x 6000 unit tablet. Its pen is the file of
// its UsbDevice, one sample a line, "sw x y" (sw 1 while the pen is down, x and y in tablet
// units), replayed on the UI thread once connected.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace wgssSTU
{
    public interface IInformation
    {
    }

    public class Tablet
    {
        private const ushort ScreenWidth = 320;
        private const ushort ScreenHeight = 200;
        private string[] _samples;
        private int _next;
        private Timer _replay;

        public event ITabletEvents2_onPenDataEventHandler onPenData;
        public event ITabletEvents2_onGetReportExceptionEventHandler onGetReportException;

        public void usbConnect(IUsbDevice usbDevice)
        {
            _samples = File.ReadAllLines(((UsbDevice)usbDevice).PenDataFile);
            _next = 0;
            _replay = new Timer { Interval = 10 };
            _replay.Tick += Replay;
            _replay.Start();
        }

        public ICapability getCapability() => new Capability();

        public IInformation getInformation() => new Information();

        /// <summary>
        /// The pad shows a whole screen of 24-bit pixels, 3 bytes a pixel, row by row.
        /// </summary>
        public void writeImage(byte mode, byte[] imageData)
        {
            if (mode != (byte)encodingMode.EncodingMode_24bit || imageData.Length != ScreenWidth * ScreenHeight * 3)
                throw new ArgumentException("The image does not fit the pad's screen");
        }

        public void disconnect()
        {
            _replay?.Dispose();
            _replay = null;
        }

        private void Replay(object sender, EventArgs e)
        {
            // Stopped while the handlers run, which may show a dialog or disconnect.
            _replay.Stop();
            var line = _samples[_next++];
            var fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (fields.Length == 3 && byte.TryParse(fields[0], NumberStyles.None, null, out var sw)
                    && ushort.TryParse(fields[1], NumberStyles.None, null, out var x)
                    && ushort.TryParse(fields[2], NumberStyles.None, null, out var y))
                    onPenData?.Invoke(new PenData(sw, x, y));
                else
                    onGetReportException?.Invoke(new TabletEventsException($"Pen data line {_next} is not \"sw x y\": {line}"));
            }
            catch (Exception)
            {
                // The SDK raises its events through COM, which hands what a handler throws back
                // to the pad as a failed call; it never reaches the program.
            }
            if (_replay != null && _next < _samples.Length)
                _replay.Start();
        }

        private class Capability : ICapability
        {
            public ushort tabletMaxX => 9600;
            public ushort tabletMaxY => 6000;
            public ushort screenWidth => ScreenWidth;
            public ushort screenHeight => ScreenHeight;
        }

        private class Information : IInformation
        {
        }

        private class PenData : IPenData
        {
            public PenData(byte sw, ushort x, ushort y)
            {
                this.sw = sw;
                this.x = x;
                this.y = y;
            }

            public byte sw { get; }
            public ushort x { get; }
            public ushort y { get; }
        }

        private class TabletEventsException : ITabletEventsException
        {
            private readonly string _message;

            public TabletEventsException(string message)
            {
                _message = message;
            }

            public void getException()
            {
                throw new InvalidDataException(_message);
            }
        }
    }
}
