// Plain stand-in for Vuforia: its start-up (runtime, utilities, configuration, the platform
// players) and the abstract bases of the components in src/Vuforia. Nothing is initialized for
// real: the runtime records what it was asked to do.
using System;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public interface IUnityPlayer { }

    public class NullUnityPlayer : IUnityPlayer { }
    public class AndroidUnityPlayer : IUnityPlayer { }
    public class IOSUnityPlayer : IUnityPlayer { }
    public class PlayModeUnityPlayer : IUnityPlayer { }
    public class WSAUnityPlayer : IUnityPlayer { }

    public class VuforiaRuntime
    {
        public static VuforiaRuntime Instance { get; private set; } = new VuforiaRuntime();

        /// <summary>The player that InitPlatform was given.</summary>
        public IUnityPlayer Player { get; private set; }
        public bool HasInitialized { get; private set; }

        public void InitPlatform(IUnityPlayer unityPlayer) { Player = unityPlayer; }
        public void InitVuforia() { HasInitialized = true; }

        internal static void Clear()
        {
            Instance = new VuforiaRuntime();
            TrackerManager.Instance = new TrackerManager();
            VuforiaUnity.HasStandardInitializationParameters = false;
            VuforiaRuntimeUtilities.VuforiaEnabled = true;
            VuforiaAbstractConfiguration.instance = null;
        }
    }

    public static class VuforiaUnity
    {
        public static bool HasStandardInitializationParameters { get; internal set; }

        public static void SetStandardInitializationParameters() { HasStandardInitializationParameters = true; }
    }

    public static class VuforiaRuntimeUtilities
    {
        /// <summary>The host's: true unless the host turns Vuforia off.</summary>
        public static bool VuforiaEnabled { get; set; } = true;

        public static bool IsVuforiaEnabled() { return VuforiaEnabled; }

        public static bool IsPlayMode()
        {
            var p = Application.platform;
            return p == RuntimePlatform.LinuxEditor || p == RuntimePlatform.OSXEditor || p == RuntimePlatform.WindowsEditor;
        }

        public static bool IsWSARuntime()
        {
            var p = Application.platform;
            return p == RuntimePlatform.WSAPlayerX86 || p == RuntimePlatform.WSAPlayerX64 || p == RuntimePlatform.WSAPlayerARM;
        }
    }

    public abstract class VuforiaAbstractConfiguration
    {
        public class GenericVuforiaConfiguration
        {
            public bool DelayedInitialization { get; set; }
        }

        internal static VuforiaAbstractConfiguration instance;

        public GenericVuforiaConfiguration Vuforia { get; } = new GenericVuforiaConfiguration();

        /// <summary>The project's configuration: its loaded subclass, made once.</summary>
        public static VuforiaAbstractConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                        .First(t => !t.IsAbstract && t.IsSubclassOf(typeof(VuforiaAbstractConfiguration)));
                    instance = (VuforiaAbstractConfiguration)Activator.CreateInstance(type);
                }
                return instance;
            }
        }
    }

    public abstract class MaskOutAbstractBehaviour : MonoBehaviour
    {
        public Material maskMaterial;
    }

    public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
    public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour { }
    public abstract class VuMarkAbstractBehaviour : TrackableBehaviour { }
    public abstract class WordAbstractBehaviour : TrackableBehaviour { }
    public abstract class PropAbstractBehaviour : TrackableBehaviour { }
    public abstract class SurfaceAbstractBehaviour : TrackableBehaviour { }
    public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
    public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
    public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
    public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
    public abstract class VideoBackgroundAbstractBehaviour : MonoBehaviour { }
}
