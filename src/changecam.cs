using UnityEngine;
using Vuforia;

    public class changecam : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        public void swapcam()
        {
            CameraDevice.CameraDirection  camdir = CameraDevice.Instance.GetCameraDirection();
            // The default direction is treated as back, so the first swap goes to the front
            // camera.
            if(camdir == CameraDevice.CameraDirection.CAMERA_BACK || camdir == CameraDevice.CameraDirection.CAMERA_DEFAULT)
            {
                RestartCamera(CameraDevice.CameraDirection.CAMERA_FRONT, true);
            }
            else
            {
                RestartCamera(CameraDevice.CameraDirection.CAMERA_BACK, false);
            }
        }

        /// <summary>
        /// mirror is taken but not applied here.
        /// </summary>
        void RestartCamera(CameraDevice.CameraDirection newDir, bool mirror)
        {
            // Stop & Deinit the camera otherwise the restart won't work.
            CameraDevice.Instance.Stop();
            // Init with a new direction only takes effect after the running camera is fully
            // stopped and deinitialized.
            CameraDevice.Instance.Deinit();

            // Init & start the camera on the desired direction
            CameraDevice.Instance.Init(newDir);
            CameraDevice.Instance.Start();
        }
    }
