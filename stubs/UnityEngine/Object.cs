// A plain stand-in for the Unity engine, which is not rebuilt: objects, components and scripts.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;

        /// <summary>
        /// Takes a GameObject out of the scene: its scripts get no more calls and Find no longer sees it.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject gameObject = (GameObject)obj;
            gameObject.destroyed = true;
            Player.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }

        // Sees active objects only.
        public static GameObject Find(string name) {
            return Player.objects.Find(o => o.activeSelf && o.name == name);
        }

        public void SendMessage(string methodName) {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the method of that name, private too, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value) {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
                received |= script.Call(methodName, value);
            }
            if (!received) {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        // Calls a message such as Update, private too, when this script has it.
        internal bool Call(string methodName, object value = null) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }

    public class Transform : Component {
        public Vector3 position;
        Vector3 angles;

        // Reads back in 0..360 on each axis.
        public Vector3 eulerAngles {
            get { return angles; }
            set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        // Unity's Euler order: z, then x, then y.
        internal System.Numerics.Quaternion rotation {
            get { return System.Numerics.Quaternion.CreateFromYawPitchRoll(angles.y * Mathf.Deg2Rad, angles.x * Mathf.Deg2Rad, angles.z * Mathf.Deg2Rad); }
        }

        /// <summary>
        /// Turns the transform so that its forward (+z) points at the target.
        /// </summary>
        public void LookAt(Transform target) {
            System.Numerics.Vector3 d = target.position.N - position.N;
            float flat = new System.Numerics.Vector2(d.X, d.Z).Length();
            eulerAngles = new Vector3(System.MathF.Atan2(-d.Y, flat) * Mathf.Rad2Deg, System.MathF.Atan2(d.X, d.Z) * Mathf.Rad2Deg, 0);
        }

        static float Wrap(float angle) {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }
}
