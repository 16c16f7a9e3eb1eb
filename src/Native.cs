/*
 * Wraps a native OpenCV-based USB capture library through cdecl P/Invoke entry points that take no
 * capture handle, so the open capture lives on the native side between calls. The managed helper
 * reads the current native frame into a RawImageInfo struct and converts it to a Bitmap.
 */
using norraRia.easyMarker.Utils;
using System.Drawing;
using System.Runtime.InteropServices;

namespace norraRia.easyMarker.OpenCVUSBCameraInterface
{
    public class Native
    {
        [DllImport("norraRia.easyMarker.OpenCVUSBNative.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int InitCameraCapture(int width, int height, int cameraIndex);

        [DllImport("norraRia.easyMarker.OpenCVUSBNative.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ReleaseCameraCapture();

        [DllImport("norraRia.easyMarker.OpenCVUSBNative.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int UpdateCurrentCameraImage();

        [DllImport("norraRia.easyMarker.OpenCVUSBNative.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCurrentCameraImage(ref RawImageInfo imgInfo);


        /// <summary>
        /// Returns null unless the native read reports 1; otherwise pairs the raw frame with the
        /// Bitmap that ImageUtils.ConvertToBitmap builds from it and updateThisBitmap.
        /// </summary>
        public static CameraImage GetOrUpdateCurrentCameraImage(Bitmap updateThisBitmap)
        {
            var cameraImage = new CameraImage();

            RawImageInfo imgInfo = new RawImageInfo();

            // The struct is filled in place through ref, so it is only meaningful once this
            // returns 1.
            if (Native.GetCurrentCameraImage(ref imgInfo) != 1)
                return null;

            cameraImage.RawImage = imgInfo;
            cameraImage.BitmapImage = ImageUtils.ConvertToBitmap(imgInfo, updateThisBitmap);

            return cameraImage;
        }
    }
}
