/*
 * Exposes the native USB capture as a camera plugin, exported through MEF both under its own type
 * and as ICameraInterface. Initialize opens the capture, UpdateCameraImage grabs a frame,
 * GetOrUpdateCurrentCameraImage reads it as a Bitmap, and Dispose releases it. Every method
 * forwards to static Native calls, so instances share one native capture.
 */
using norraRia.easyMarker.Interop.Settings;
using System;
using System.ComponentModel.Composition;

namespace norraRia.easyMarker.OpenCVUSBCameraInterface
{
    [Export, Export(typeof(ICameraInterface))]
    public class OpenCVUSBCameraInterface : ICameraInterface, IDisposable
    {
        #region Fields

        private eMCameraInterfaceInfo _info;

        #endregion

        #region Constructors

        public OpenCVUSBCameraInterface()
        {
            _info = new eMCameraInterfaceInfo("VGA USB", this.GetType(), 0);
        }

        #endregion

        #region Properties

        public IeMCameraInterfaceInfo Info
        {
            get
            {
                return _info;
            }
        }

        public int ExposureStep
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        #endregion

        #region Methods

        public void Reset()
        {

        }

        public bool Initialize()
        {
            // The capture is fixed at 640 by 480 on camera index 0; only a native result of 1
            // counts as success.
            return Native.InitCameraCapture(640, 480, 0) == 1;
        }

        public OperationStatus UpdateCameraImage()
        {
            // The native int is cast straight to OperationStatus, so the native return codes must
            // line up with the enum's values.
            return (OperationStatus) Native.UpdateCurrentCameraImage();
        }

        public CameraImage GetOrUpdateCurrentCameraImage(System.Drawing.Bitmap bitmapToUpdate)
        {
            return Native.GetOrUpdateCurrentCameraImage(bitmapToUpdate);
        }

        public void Dispose()
        {
            // The release goes through a call that carries no handle, so disposing any instance
            // closes the capture for all of them.
            Native.ReleaseCameraCapture();
        }

        #endregion
    }
}
