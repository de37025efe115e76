// Stand-in for the Vuforia AR engine (namespace Vuforia): the device camera and the AR
// controller's callbacks. There is no camera here; each change of state prints one line.
using System;
using UnityEngine;

namespace Vuforia
{
    public class CameraDevice
    {
        public enum CameraDirection { CAMERA_DEFAULT, CAMERA_BACK, CAMERA_FRONT }
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; internal set; } = new CameraDevice();

        bool initialised, active;
        FocusMode focus;

        /// <summary>Opens the camera of that direction, its focus at FOCUS_MODE_NORMAL.</summary>
        public bool Init(CameraDirection cameraDirection)
        {
            if (initialised) return false;
            initialised = true;
            focus = FocusMode.FOCUS_MODE_NORMAL;
            Engine.Say("camera initialised: " + cameraDirection + ", " + focus);
            return true;
        }

        public bool Deinit()
        {
            if (!initialised) return false;
            Stop();
            initialised = false;
            Engine.Say("camera deinitialised");
            return true;
        }

        /// <summary>False unless the camera is initialised.</summary>
        public bool Start()
        {
            if (initialised && !active) Engine.Say("camera started");
            return active = initialised;
        }

        /// <summary>Stops the camera; the targets it was tracking are lost.</summary>
        public bool Stop()
        {
            if (!active) return true;
            active = false;
            Engine.Say("camera stopped");
            TrackableBehaviour.LoseAll();
            return true;
        }

        public bool IsActive() => active;

        public bool SetFocusMode(FocusMode focusMode)
        {
            if (!initialised) return false;
            if (focus != focusMode) Engine.Say("camera focus: " + focusMode);
            focus = focusMode;
            return true;
        }
    }

    public class VuforiaARController
    {
        public static VuforiaARController Instance { get; internal set; } = new VuforiaARController();

        internal bool started;
        internal Action startedCallbacks;
        internal Action<bool> pauseCallbacks;

        /// <summary>Called once Vuforia has started; at once when it already has.</summary>
        public void RegisterVuforiaStartedCallback(Action callback)
        {
            startedCallbacks += callback;
            if (started) callback();
        }

        public void RegisterOnPauseCallback(Action<bool> callback) => pauseCallbacks += callback;
    }

    /// <summary>The component on the AR camera: starts Vuforia, and stops and restarts its camera when the app pauses.</summary>
    public class VuforiaBehaviour : MonoBehaviour
    {
        bool wasActive;

        void Awake()
        {
            CameraDevice.Instance = new CameraDevice();
            VuforiaARController.Instance = new VuforiaARController();
            TrackerManager.Instance = new TrackerManager();
        }

        void Start()
        {
            var camera = CameraDevice.Instance;
            camera.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
            camera.Start();
            TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
            VuforiaARController.Instance.started = true;
            VuforiaARController.Instance.startedCallbacks?.Invoke();
        }

        /// <summary>Pausing stops the camera; resuming starts it again, if it ran, at FOCUS_MODE_NORMAL.</summary>
        void OnApplicationPause(bool pause)
        {
            var camera = CameraDevice.Instance;
            if (pause) (wasActive, _) = (camera.IsActive(), camera.Stop());
            else if (wasActive && camera.Start()) camera.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
            VuforiaARController.Instance.pauseCallbacks?.Invoke(pause);
        }
    }
}
