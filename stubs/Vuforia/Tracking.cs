// Plain stand-in for Vuforia: the targets, virtual buttons, the Vuforia camera component and the
// object tracker. No camera is read: the host reports what the camera would see through the
// members marked as the host's; they are not Vuforia API.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public interface IVirtualButtonEventHandler
    {
        void OnButtonPressed(VirtualButtonAbstractBehaviour vb);
        void OnButtonReleased(VirtualButtonAbstractBehaviour vb);
    }

    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

        [NonSerialized] readonly List<ITrackableEventHandler> _handlers = new List<ITrackableEventHandler>();

        /// <summary>The target's name in the stand-in is its object's name.</summary>
        public string TrackableName { get { return name; } }

        internal Status currentStatus = Status.UNKNOWN;

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler) { _handlers.Add(trackableEventHandler); }

        /// <summary>
        /// The host's: the camera sees the target in a new status, and every registered handler
        /// gets (previous, new). A disabled target, a disabled VuforiaBehaviour or a stopped
        /// ObjectTracker reports nothing.
        /// </summary>
        public void ReportStatus(Status newStatus)
        {
            var vuforia = VuforiaBehaviour.Instance;
            if (!isActiveAndEnabled || vuforia != null && !vuforia.enabled || !TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive)
                return;
            var previous = currentStatus;
            currentStatus = newStatus;
            foreach (var handler in _handlers.ToArray())
                handler.OnTrackableStateChanged(previous, newStatus);
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour { }

    public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour
    {
        [NonSerialized] readonly List<IVirtualButtonEventHandler> _handlers = new List<IVirtualButtonEventHandler>();

        /// <summary>The button's name in the stand-in is its object's name.</summary>
        public string VirtualButtonName { get { return name; } }

        public void RegisterEventHandler(IVirtualButtonEventHandler eventHandler) { _handlers.Add(eventHandler); }

        /// <summary>The host's: the button is covered.</summary>
        public void Press()
        {
            foreach (var handler in _handlers.ToArray())
                handler.OnButtonPressed(this);
        }

        /// <summary>The host's: the button is uncovered.</summary>
        public void Release()
        {
            foreach (var handler in _handlers.ToArray())
                handler.OnButtonReleased(this);
        }
    }

    public class VuforiaBehaviour : MonoBehaviour
    {
        /// <summary>The one in the scene.</summary>
        public static VuforiaBehaviour Instance { get { return FindObjectOfType<VuforiaBehaviour>(); } }
    }

    public class WireframeBehaviour : MonoBehaviour { }

    public abstract class Tracker
    {
        public bool IsActive { get; protected set; } = true;
    }

    public class ObjectTracker : Tracker
    {
        public bool Start() { return IsActive = true; }
        public void Stop() { IsActive = false; }

        /// <summary>Targets kept by extended tracking are forgotten: they are not found any more.</summary>
        public bool ResetExtendedTracking()
        {
            foreach (var target in UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>())
                if (target.currentStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
                    target.currentStatus = TrackableBehaviour.Status.NOT_FOUND;
            return true;
        }
    }

    public class TrackerManager
    {
        readonly ObjectTracker _objectTracker = new ObjectTracker();

        public static TrackerManager Instance { get; internal set; } = new TrackerManager();

        public T GetTracker<T>() where T : Tracker { return _objectTracker as T; }
    }
}
