// Stand-in for the Unity engine (UnityEngine), not the engine itself: value types and the small
// components that the scripts use. Nothing is drawn or heard; each part keeps its state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Quaternion holds no fields here, so identity and every rotation are one empty value, unlike
    /// Unity's four-component quaternion.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        /// <summary>
        /// Any name is stored; Unity's Animator warns when it has no parameter of that name, and
        /// nothing here reads the values back.
        /// </summary>
        public void SetInteger(string name, int value) { integers[name] = value; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public class Camera
    {
        /// <summary>
        /// Always one fixed camera; Unity's Camera.main finds the enabled camera tagged MainCamera
        /// and gives null when there is none.
        /// </summary>
        public static Camera main { get; } = new Camera();
        /// <summary>Screen points are world points here.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
    }

    public static class Physics
    {
        /// <summary>The nearest active, enabled collider whose box (position plus or minus half
        /// its localScale) holds the ray's point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (GameObject o in Engine.liveObjects)
            {
                Collider c = o.GetComponent<Collider>();
                if (c == null || !c.enabled || !o.activeInHierarchy) continue;
                Vector3 p = o.transform.position, s = o.transform.localScale;
                if (Math.Abs(ray.origin.x - p.x) > Math.Abs(s.x) / 2 || Math.Abs(ray.origin.y - p.y) > Math.Abs(s.y) / 2) continue;
                if (hit.collider == null || p.z < hit.collider.transform.position.z) hit.collider = c;
            }
            return hit.collider != null;
        }
    }
}
