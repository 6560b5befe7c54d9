// A plain stand-in for the Unity engine, which is not rebuilt: camera, light, audio, physics and assets.
using System;
using System.Numerics;

namespace UnityEngine {

    public class Camera : Behaviour {
        /// <summary>
        /// Perspective projection with a 60 degree vertical field of view: x and y in pixels from the
        /// bottom left, z the depth in front of the camera, negative behind it.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            System.Numerics.Vector3 p = System.Numerics.Vector3.Transform(position.N - transform.position.N, Quaternion.Inverse(transform.rotation));
            float scale = Screen.height / 2f / MathF.Tan(30f * Mathf.Deg2Rad) / p.Z;
            return new Vector3(Screen.width / 2f + p.X * scale, Screen.height / 2f + p.Y * scale, p.Z);
        }
    }

    public class Light : Behaviour {
        public float intensity;
    }

    // Assets are blank placeholders.
    public class Sprite : Object {
    }

    public class AudioClip : Object {
        internal float length;

        // A silent clip of lengthSamples / frequency seconds.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        float end;

        public bool isPlaying {
            get { return Time.time < end; }
        }

        public void Play() {
            end = clip == null ? 0 : Time.time + clip.length;
        }
    }

    public enum ForceMode { VelocityChange }

    /// <summary>
    /// Mass 1, no gravity, no collisions. Forces and torques are given in the body's own axes.
    /// </summary>
    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;

        public void AddRelativeForce(Vector3 force) {
            velocity = Vector3.From(velocity.N + System.Numerics.Vector3.Transform(force.N, transform.rotation) * Time.deltaTime);
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode) {
            angularVelocity = Vector3.From(angularVelocity.N + System.Numerics.Vector3.Transform(torque.N, transform.rotation));
        }

        // One physics step, after the scripts' FixedUpdate.
        internal void Step() {
            transform.position = Vector3.From(transform.position.N + velocity.N * Time.deltaTime);
            transform.eulerAngles = Vector3.From(transform.eulerAngles.N + angularVelocity.N * Mathf.Rad2Deg * Time.deltaTime);
        }
    }

    public class Collider : Component {
    }
}
