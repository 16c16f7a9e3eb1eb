/*
 * Tests the camera export that MEF discovers in the assembly holding OpenCVUSBCameraInterface.
 * xUnit builds a new instance for each test, so each test gets its own container and camera, and
 * Dispose releases them afterwards.
 */
using norraRia.easyMarker.Interop.Settings;
using System;
using System.ComponentModel.Composition.Hosting;
using System.Drawing;
using System.Runtime.InteropServices;
using Xunit;
using Camera = norraRia.easyMarker.OpenCVUSBCameraInterface.OpenCVUSBCameraInterface;

public class CameraTests : IDisposable
{
    readonly CompositionContainer container = new CompositionContainer(new AssemblyCatalog(typeof(Camera).Assembly));
    readonly ICameraInterface camera;

    public CameraTests()
    {
        camera = container.GetExportedValue<ICameraInterface>();
    }

    public void Dispose() => container.Dispose();

    [Fact]
    public void DiscoveryGivesTheCameraThroughBothContracts()
    {
        // Same requires one shared instance behind both contracts, not two separate exports.
        Assert.Same(camera, container.GetExportedValue<Camera>());
        Assert.Equal("VGA USB", camera.Info.Name);
    }

    [Fact]
    public void FramesFillTheBitmapHandedBack()
    {
        Assert.True(camera.Initialize());
        Bitmap bitmap = null;
        for (int frame = 0; frame < 2; frame++)
        {
            Assert.Equal(OperationStatus.Success, camera.UpdateCameraImage());
            var image = camera.GetOrUpdateCurrentCameraImage(bitmap);
            // On the first frame bitmap is null, so this only compares the image with itself; on
            // later frames the earlier bitmap object must come back.
            Assert.Same(bitmap ?? image.BitmapImage, image.BitmapImage);
            bitmap = image.BitmapImage;
            Assert.Equal(new Size(640, 480), bitmap.Size);
            // The raw buffer holds 3 bytes per pixel, row by row, 640 pixels wide, so pixel (100,
            // 50) starts at (50*640+100)*3 = 96300. Masking off the top byte of the little-endian
            // read leaves B, G, R in the same order as ToArgb's low 24 bits.
            var bgr = Marshal.ReadInt32(image.RawImage.Data, (50 * 640 + 100) * 3) & 0xFFFFFF;
            Assert.Equal(bgr, bitmap.GetPixel(100, 50).ToArgb() & 0xFFFFFF);
        }
    }

    [Fact]
    public void NoFrameBeforeUpdateOrAfterRelease()
    {
        // Before Initialize, an update must not report success.
        Assert.NotEqual(OperationStatus.Success, camera.UpdateCameraImage());
        Assert.True(camera.Initialize());
        Assert.Null(camera.GetOrUpdateCurrentCameraImage(null));
        camera.UpdateCameraImage();
        // Disposing the container releases the camera, so no image is returned even after an
        // update.
        container.Dispose();
        Assert.Null(camera.GetOrUpdateCurrentCameraImage(null));
    }
}
