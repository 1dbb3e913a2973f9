// Stand-in for Vuforia's CameraDevice, the phone's AR camera: no camera runs here. It keeps the
// direction it was last initialised with, and like the device it takes a new direction only after
// it has been deinitialised.
namespace Vuforia
{
    public class CameraDevice
    {
        public enum CameraDirection { CAMERA_DEFAULT, CAMERA_BACK, CAMERA_FRONT }

        public static CameraDevice Instance { get; } = new CameraDevice();

        CameraDirection direction = CameraDirection.CAMERA_DEFAULT;
        bool initialised = true;

        public bool Init(CameraDirection cameraDirection)
        {
            if (initialised)
                return false;
            direction = cameraDirection;
            initialised = true;
            return true;
        }

        public bool Start() => initialised;

        public bool Stop() => true;

        public bool Deinit()
        {
            initialised = false;
            return true;
        }

        public CameraDirection GetCameraDirection() => direction;
    }
}
