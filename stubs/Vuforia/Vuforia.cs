// Stand-in for the Vuforia AR engine. There is no camera: the host reports a VuMark seen or lost
// with VuMarkManager.See and Lose, and the scene's VuMarkBehaviour and the registered callbacks
// follow it as they would follow the camera.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public class VuforiaRuntime
    {
        public static VuforiaRuntime Instance { get; } = new VuforiaRuntime();

        public bool HasInitialized { get; private set; }

        public void InitVuforia() => HasInitialized = true;
    }

    public class VuforiaBehaviour : MonoBehaviour { }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        Status status;

        public string TrackableName => name;

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler) => handlers.Add(trackableEventHandler);

        internal void SetStatus(Status newStatus)
        {
            var previous = status;
            status = newStatus;
            if (previous != newStatus) foreach (var handler in handlers.ToList()) handler.OnTrackableStateChanged(previous, newStatus);
        }
    }

    public class VuMarkBehaviour : TrackableBehaviour
    {
        public VuMarkTarget VuMarkTarget { get; internal set; }

        // The scene's VuMarkBehaviour is the one that takes the VuMarks seen from now on.
        void OnEnable()
        {
            TrackerManager.Instance.GetStateManager().GetVuMarkManager().Follow(this);
        }
    }

    public enum InstanceIdType { BYTES, STRING, NUMERIC }

    public class InstanceId
    {
        internal InstanceId(ulong value) => NumericValue = value;

        public InstanceIdType DataType => InstanceIdType.NUMERIC;
        public ulong NumericValue { get; }
        public string HexStringValue => NumericValue.ToString("x");
        public string StringValue => NumericValue.ToString();

        public override string ToString() => NumericValue.ToString();
    }

    public class VuMarkTarget
    {
        internal VuMarkTarget(string name, ulong id)
        {
            Name = name;
            InstanceId = new InstanceId(id);
        }

        public string Name { get; }
        public InstanceId InstanceId { get; }
    }

    public class TrackerManager
    {
        readonly StateManager stateManager = new StateManager();

        public static TrackerManager Instance { get; } = new TrackerManager();

        public StateManager GetStateManager() => stateManager;
    }

    public class StateManager
    {
        readonly VuMarkManager vuMarkManager = new VuMarkManager();

        public VuMarkManager GetVuMarkManager() => vuMarkManager;
    }

    public class VuMarkManager
    {
        readonly List<Action<VuMarkTarget>> detected = new List<Action<VuMarkTarget>>();
        readonly List<Action<VuMarkTarget>> lost = new List<Action<VuMarkTarget>>();
        readonly List<VuMarkTarget> seen = new List<VuMarkTarget>();
        VuMarkBehaviour behaviour;

        public void RegisterVuMarkDetectedCallback(Action<VuMarkTarget> callback) => detected.Add(callback);
        public void RegisterVuMarkLostCallback(Action<VuMarkTarget> callback) => lost.Add(callback);
        public void UnregisterVuMarkDetectedCallback(Action<VuMarkTarget> callback) => detected.Remove(callback);
        public void UnregisterVuMarkLostCallback(Action<VuMarkTarget> callback) => lost.Remove(callback);

        /// <summary>
        /// The scene's VuMarkBehaviour, listed while it holds a VuMark that is seen.
        /// </summary>
        public IEnumerable<VuMarkBehaviour> GetActiveBehaviours() =>
            behaviour && seen.Count > 0 ? new[] { behaviour } : new VuMarkBehaviour[0];

        internal void Follow(VuMarkBehaviour newBehaviour)
        {
            behaviour = newBehaviour;
            seen.Clear();
        }

        /// <summary>
        /// The camera sees the VuMark with this numeric instance id.
        /// </summary>
        public void See(ulong id)
        {
            if (seen.Any(t => t.InstanceId.NumericValue == id)) return;
            var target = new VuMarkTarget(behaviour ? behaviour.TrackableName : "VuMark", id);
            seen.Add(target);
            Track();
            foreach (var callback in detected.ToList()) callback(target);
        }

        /// <summary>
        /// The camera no longer sees that VuMark.
        /// </summary>
        public void Lose(ulong id)
        {
            var target = seen.FirstOrDefault(t => t.InstanceId.NumericValue == id);
            if (target == null) return;
            seen.Remove(target);
            Track();
            foreach (var callback in lost.ToList()) callback(target);
        }

        // The behaviour holds the VuMark seen last, TRACKED while any is seen.
        void Track()
        {
            if (!behaviour) return;
            if (seen.Count > 0) behaviour.VuMarkTarget = seen[seen.Count - 1];
            behaviour.SetStatus(seen.Count > 0 ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NO_POSE);
        }
    }
}

/// <summary>
/// Vuforia's start-up error reporter; with no camera to fail, it has nothing to report.
/// </summary>
public class DefaultInitializationErrorHandler : MonoBehaviour { }
