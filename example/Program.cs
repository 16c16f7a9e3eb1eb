/*
 * Loads every ICameraInterface export found in the assemblies of the application's base directory
 * and, for each camera, prints its name, initializes it and captures the number of frames given as
 * the first argument. Each successful update is saved as frameN.png, counting from 1.
 */
using norraRia.easyMarker.Interop.Settings;
using System;
using System.ComponentModel.Composition.Hosting;
using System.Drawing;

class Program
{
    static void Main(string[] args)
    {
        using (var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory)))
            foreach (var camera in container.GetExportedValues<ICameraInterface>())
            {
                Console.WriteLine(camera.Info.Name);
                if (!camera.Initialize())
                {
                    Console.WriteLine("Initialize failed");
                    continue;
                }
                Bitmap bitmap = null;
                // args[0] is parsed again on every pass; a missing or non-numeric argument throws.
                for (int frame = 1; frame <= int.Parse(args[0]); frame++)
                    if (camera.UpdateCameraImage() == OperationStatus.Success)
                    {
                        // Passing the previous frame's bitmap back lets it be refilled rather than
                        // replaced; the first frame passes null.
                        bitmap = camera.GetOrUpdateCurrentCameraImage(bitmap).BitmapImage;
                        bitmap.Save("frame" + frame + ".png");
                    }
            }
    }
}
