// Plain stand-in for the Unity engine: time, the device's input and location, the application,
// the console, scene loading and what a coroutine waits for. The host sets what the device
// reports through the members marked as the host's; they are not Unity API.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }

        /// <summary>The fixed step of every frame; the host may set it.</summary>
        public static float deltaTime { get { return Engine.deltaTime; } set { Engine.deltaTime = value; } }
    }

    public enum KeyCode { LeftArrow, RightArrow }

    public static class Input
    {
        static HashSet<KeyCode> _keysDown = new HashSet<KeyCode>(), _nextKeys = new HashSet<KeyCode>();
        static bool _mouseDown, _mouseUp, _nextMouseDown, _nextMouseUp;

        public static Vector3 mousePosition { get; set; }
        public static LocationService location { get; private set; } = new LocationService();

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }

        /// <summary>The host's: the key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) { _nextKeys.Add(key); }

        /// <summary>The host's: the touch (mouse button 0) goes down at position in the next frame.</summary>
        public static void PressMouse(Vector3 position)
        {
            mousePosition = position;
            _nextMouseDown = true;
        }

        /// <summary>The host's: the touch is lifted at position in the next frame.</summary>
        public static void ReleaseMouse(Vector3 position)
        {
            mousePosition = position;
            _nextMouseUp = true;
        }

        internal static void NextFrame()
        {
            _keysDown = _nextKeys;
            _nextKeys = new HashSet<KeyCode>();
            _mouseDown = _nextMouseDown;
            _mouseUp = _nextMouseUp;
            _nextMouseDown = _nextMouseUp = false;
        }

        internal static void Clear()
        {
            _nextKeys.Clear();
            _nextMouseDown = _nextMouseUp = false;
            NextFrame();
            mousePosition = Vector3.zero;
            location = new LocationService();
        }
    }

    public enum LocationServiceStatus { Stopped, Running, Failed }

    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
    }

    public class LocationService
    {
        bool _hasPosition;

        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; private set; }

        /// <summary>Running when the device has a position, failed when it has none.</summary>
        public void Start() { status = _hasPosition ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
        public void Stop() { status = LocationServiceStatus.Stopped; }

        /// <summary>The host's: the position that the device reports.</summary>
        public void SetPosition(float latitude, float longitude)
        {
            lastData = new LocationInfo { latitude = latitude, longitude = longitude };
            _hasPosition = true;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, LinuxEditor, OSXEditor, WindowsEditor, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM }

    public static class Application
    {
        /// <summary>The host's: the URLs that OpenURL was given, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url) { openedURLs.Add(url); }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { System.Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { System.Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { System.Console.Error.WriteLine("Error: " + message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        readonly Task _task;

        internal AsyncOperation(Task task) { _task = task; }

        public bool isDone { get { return _task.IsCompleted; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's: the indices of the scenes loaded, in order.</summary>
        public static readonly List<int> loadedScenes = new List<int>();

        /// <summary>Records the index and unloads every object of the current scene.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            loadedScenes.Add(sceneBuildIndex);
            foreach (var go in Engine.objects.ToArray())
                Engine.DestroyNow(go);
        }
    }
}
