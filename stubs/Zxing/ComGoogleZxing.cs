// Stand-in for the old C# port of ZXing (namespaces com.google.zxing*) that QRCam reads QR codes
// with; it hands on to the served ZXing.Net package (plain adapter, members the project calls).
using System.Collections.Generic;

namespace com.google.zxing
{
    /// <summary>What a successful decode found.</summary>
    public class Result
    {
        public Result(string text) { Text = text; }

        public string Text { get; }
    }

    /// <summary>Thrown when the picture holds no readable code.</summary>
    public class ReaderException : System.Exception
    {
        public ReaderException(string message) : base(message) { }
    }
}

namespace com.google.zxing.common
{
    /// <summary>Luminance pictures as the old port took them: one sbyte per pixel, rows top to bottom.</summary>
    public static class SByteLuminance
    {
        public static ZXing.BinaryBitmap ToBitmap(sbyte[] image, int width, int height)
        {
            var bytes = new byte[width * height];
            System.Buffer.BlockCopy(image, 0, bytes, 0, bytes.Length);
            var source = new ZXing.PlanarYUVLuminanceSource(bytes, width, height, 0, 0, width, height, false);
            return new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(source));
        }
    }
}

namespace com.google.zxing.qrcode
{
    public class QRCodeReader
    {
        private static readonly IDictionary<ZXing.DecodeHintType, object> Hints =
            new Dictionary<ZXing.DecodeHintType, object> { { ZXing.DecodeHintType.TRY_HARDER, true } };

        /// <summary>Decodes the QR code in a width x height luminance picture (one sbyte per pixel);
        /// ReaderException when there is none.</summary>
        public Result decode(sbyte[] image, int width, int height)
        {
            ZXing.Result found = new ZXing.QrCode.QRCodeReader().decode(common.SByteLuminance.ToBitmap(image, width, height), Hints);
            if (found == null) throw new ReaderException("No QR code found in the picture.");
            return new Result(found.Text);
        }
    }
}
