// Stand-in for the Unity engine: the components the scripts use (camera, colliders, plain physics,
// sound, particles, animation, text and pictures). Not Unity's code: written from the scripts' calls.
// Nothing is drawn or heard; each keeps the state the scripts and the host read.
using System;

namespace UnityEngine
{
    /// <summary>Orthographic: a screen pixel maps to the point in front of the camera, the ray going along its forward.</summary>
    public class Camera : Component
    {
        internal float orthographicSize = 5;
        float PixelSize => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position
            + transform.rotation * Vector3.right * ((position.x - Screen.width / 2f) * PixelSize)
            + transform.rotation * Vector3.up * ((position.y - Screen.height / 2f) * PixelSize);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(position), transform.forward);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new Vector3(Vector3.Dot(offset, transform.rotation * Vector3.right) / PixelSize + Screen.width / 2f,
                Vector3.Dot(offset, transform.rotation * Vector3.up) / PixelSize + Screen.height / 2f,
                Vector3.Dot(offset, transform.forward));
        }
    }

    /// <summary>A box of the size the host sets, centred on its transform.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class Renderer : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public float drag, mass = 1;
    }

    /// <summary>Its torques move the Rigidbody above it in Host's physics step, which also sets rpm.</summary>
    public class WheelCollider : Component
    {
        public float rpm { get; internal set; }
        public float motorTorque, brakeTorque, steerAngle, radius = 0.5f;

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays on until Stop, or until the clip's length has passed unless it loops.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        bool playing;
        float startedAt;
        public bool isPlaying => playing && (loop || clip && Host.time - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Host.time;
        }

        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip oneShot) => Play();
    }

    public static class AudioListener
    {
        static float level = 1;
        public static float volume
        {
            get => level;
            set { level = value; Host.Log.Add("volume " + value); }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animation : Component
    {
        public AnimationClip clip;

        /// <summary>Nothing is drawn: the scripts wait out clip.length themselves.</summary>
        public void Play() { }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class GUITexture : Component
    {
        public Rect pixelInset;
    }
}
