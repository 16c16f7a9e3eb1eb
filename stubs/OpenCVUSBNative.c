/* Stand-in for the native USB camera library: camera 0 draws a moving test pattern. */
#include <stdlib.h>

typedef struct { unsigned char *data; int width; int height; } RawImageInfo;

static RawImageInfo camera;
static int frames;

int InitCameraCapture(int width, int height, int cameraIndex)
{
    if (cameraIndex != 0)
        return 0;
    free(camera.data);
    camera = (RawImageInfo) { malloc(width * height * 3), width, height };
    frames = 0;
    return 1;
}

int UpdateCurrentCameraImage(void)
{
    if (!camera.data)
        return 0;
    frames++;
    for (int i = 0; i < camera.width * camera.height * 3; i++)
        camera.data[i] = i / 3 % camera.width + i / 3 / camera.width + i % 3 * 85 + frames * 16;
    return 1;
}

int GetCurrentCameraImage(RawImageInfo *info)
{
    if (!frames)
        return 0;
    *info = camera;
    return 1;
}

int ReleaseCameraCapture(void)
{
    free(camera.data);
    camera.data = NULL;
    frames = 0;
    return 1;
}
