// Stand-in for the host program's interop and utility assemblies.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace norraRia.easyMarker
{
    public class CameraImage
    {
        public Utils.RawImageInfo RawImage { get; set; }
        public Bitmap BitmapImage { get; set; }
    }
}

namespace norraRia.easyMarker.Interop.Settings
{
    public enum OperationStatus { Failure, Success }

    public interface IeMCameraInterfaceInfo
    {
        string Name { get; }
    }

    public class eMCameraInterfaceInfo : IeMCameraInterfaceInfo
    {
        public eMCameraInterfaceInfo(string name, Type type, int index)
        {
            Name = name;
            Type = type;
            Index = index;
        }

        public string Name { get; }
        public Type Type { get; }
        public int Index { get; }
    }

    public interface ICameraInterface
    {
        IeMCameraInterfaceInfo Info { get; }
        int ExposureStep { get; set; }
        void Reset();
        bool Initialize();
        OperationStatus UpdateCameraImage();
        CameraImage GetOrUpdateCurrentCameraImage(Bitmap bitmapToUpdate);
    }
}

namespace norraRia.easyMarker.Utils
{
    public struct RawImageInfo
    {
        public IntPtr Data;
        public int Width;
        public int Height;
    }

    public static class ImageUtils
    {
        public static Bitmap ConvertToBitmap(RawImageInfo image, Bitmap bitmap)
        {
            if (bitmap?.Size != new Size(image.Width, image.Height))
                bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
            var data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            var row = new byte[image.Width * 3];
            for (int y = 0; y < image.Height; y++)
            {
                Marshal.Copy(image.Data + y * row.Length, row, 0, row.Length);
                Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}
