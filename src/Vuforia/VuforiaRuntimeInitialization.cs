using UnityEngine;

namespace Vuforia {
    // This class registers a ordered callback for Vuforia initialization In
    // architectures without auto-Init (Editor, Windows, Universal Windows
    // Platform).
    // The class automatically registers the appropriate IUnityPlayer
    // implementation for the architecture in which the app is running.
    internal static class VuforiaRuntimeInitialization {

        // Register proper IUnityPlayer implementation for the current platform and Inits Platform
        // This is done as part of initializing Vuforia Engine.
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void InitPlatform() {
            VuforiaUnity.SetStandardInitializationParameters();
            VuforiaRuntime.Instance.InitPlatform(CreateUnityPlayer());
        }

        // Register Init of Vuforia Engine
        // This is done as part of initializing the Vuforia Engine after
        // the scene has been loaded, unless initialization is delayed.
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        static void InitVuforia() {

            if (!VuforiaAbstractConfiguration.Instance.Vuforia.DelayedInitialization)
            {
            // Register initialization of Vuforia
            VuforiaRuntime.Instance.InitVuforia();
            }
        }

        // Creates the platform specific implementation of the Unity Player interface
        static IUnityPlayer CreateUnityPlayer() {
            IUnityPlayer player = new NullUnityPlayer();
            if (Application.platform == RuntimePlatform.Android)
                player = new AndroidUnityPlayer();
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                player = new IOSUnityPlayer();
            else if (VuforiaRuntimeUtilities.IsPlayMode())
                player = new PlayModeUnityPlayer();
#if !UNITY_EDITOR
            else if (VuforiaRuntimeUtilities.IsWSARuntime())
                player = new WSAUnityPlayer();
#endif
            return player;
        }
    }
}
