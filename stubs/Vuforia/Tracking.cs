// Stand-in for the Vuforia AR engine (namespace Vuforia): trackers, datasets and image targets.
// Nothing is recognised here: the host says which card the camera sees (TrackableBehaviour.See).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Vuforia
{
    public class TrackerManager
    {
        public static TrackerManager Instance { get; internal set; } = new TrackerManager();

        readonly ObjectTracker objectTracker = new ObjectTracker();
        readonly StateManager stateManager = new StateManager();

        public T GetTracker<T>() where T : Tracker => objectTracker as T;
        public StateManager GetStateManager() => stateManager;
    }

    public class Tracker
    {
        internal bool running;
    }

    public class ObjectTracker : Tracker
    {
        public DataSet CreateDataSet() => new DataSet();

        /// <summary>Makes one object with a TrackableBehaviour for each target of the dataset.</summary>
        public bool ActivateDataSet(DataSet dataSet)
        {
            foreach (var name in dataSet.targets)
                new GameObject(name).AddComponent<TrackableBehaviour>().TrackableName = name;
            Engine.Say("dataset activated: " + string.Join(", ", dataSet.targets));
            return true;
        }

        public bool Start() => Run(true);

        public void Stop() => Run(false);

        bool Run(bool on)
        {
            if (running != on) Engine.Say("object tracker " + (on ? "started" : "stopped"));
            return running = on;
        }
    }

    public class DataSet
    {
        internal readonly List<string> targets = new List<string>();

        /// <summary>Reads StreamingAssets/Vuforia/NAME.xml, Vuforia's dataset file: the name of each ImageTarget.</summary>
        public bool Load(string name)
        {
            var path = Path.Combine(Application.streamingAssetsPath, "Vuforia", name + ".xml");
            if (!File.Exists(path)) return false;
            targets.AddRange(XDocument.Load(path).Descendants("ImageTarget").Select(e => (string)e.Attribute("name")));
            return true;
        }
    }

    public class StateManager
    {
        /// <summary>Every TrackableBehaviour in the scene.</summary>
        public IEnumerable<TrackableBehaviour> GetTrackableBehaviours() =>
            Engine.objects.SelectMany(o => o.GetComponents<TrackableBehaviour>()).ToList();
    }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, TRACKED }

        /// <summary>Set by the scene or by the dataset that made it.</summary>
        public string TrackableName;
        Status status;
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

        /// <summary>
        /// Host side: the camera finds (true) or loses (false) the active targets of that name.
        /// Only while the camera is on and the object tracker runs; each handler hears the change.
        /// </summary>
        public static void See(string trackableName, bool found)
        {
            if (CameraDevice.Instance.IsActive() && TrackerManager.Instance.GetTracker<ObjectTracker>().running)
                Change(t => t.TrackableName == trackableName && t.gameObject.activeInHierarchy, found ? Status.TRACKED : Status.NO_POSE);
        }

        /// <summary>Every tracked target is lost (the camera stopped).</summary>
        internal static void LoseAll() => Change(t => t.status == Status.TRACKED, Status.NO_POSE);

        static void Change(System.Func<TrackableBehaviour, bool> which, Status next)
        {
            foreach (var target in TrackerManager.Instance.GetStateManager().GetTrackableBehaviours().Where(t => which(t) && t.status != next))
            {
                var previous = target.status;
                target.status = next;
                foreach (var handler in target.handlers.ToList()) handler.OnTrackableStateChanged(previous, next);
            }
        }
    }

    /// <summary>Hides a target's own mesh in Vuforia; there is none here, so it does nothing.</summary>
    public class TurnOffBehaviour : MonoBehaviour { }
}
