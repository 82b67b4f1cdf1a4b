// Stand-in for the Unity engine's host part (namespace UnityEngine): loads objects into the
// scene, runs frames and delivers the mouse release; taps and trigger events go by
// GameObject.SendMessage.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene as the engine would: Awake on loading, Start before the first Update,
    /// Update each frame, animations after it and destroyed objects leaving at the frame's end.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        /// <summary>
        /// Empties the scene, restarts the level's time and seeds the random numbers.
        /// </summary>
        public static void Reset(int seed)
        {
            scene.Clear();
            destroyed.Clear();
            Time.timeSinceLevelLoad = 0;
            Input.leftButtonReleased = false;
            Random.InitState(seed);
        }

        /// <summary>
        /// Puts the object and its children into the scene, then awakes their components.
        /// </summary>
        public static void Load(GameObject root)
        {
            List<GameObject> loaded = Hierarchy(root).ToList();
            scene.AddRange(loaded);
            foreach (Component component in loaded.SelectMany(g => g.components).ToList())
            {
                Call(component, "Awake");
            }
        }

        /// <summary>
        /// Runs one frame: Start where it is due, Update, animations, then destruction.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            List<MonoBehaviour> behaviours = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            foreach (Animation animation in scene.SelectMany(g => g.components.OfType<Animation>()))
            {
                animation.Advance(deltaTime);
            }
            foreach (GameObject gone in destroyed.SelectMany(Hierarchy).ToList())
            {
                gone.transform.SetParent(null);
                scene.Remove(gone);
            }
            destroyed.Clear();
            Input.leftButtonReleased = false;
        }

        /// <summary>
        /// Releases the left mouse button: Input.GetMouseButtonUp(0) is true in the next frame.
        /// </summary>
        public static void ReleaseMouse()
        {
            Input.leftButtonReleased = true;
        }

        internal static void Call(Component component, string methodName, object value = null)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        private static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return root.transform.children.SelectMany(c => Hierarchy(c.gameObject)).Prepend(root);
        }
    }
}
