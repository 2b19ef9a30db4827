// Stand-in for the Unity engine's built-in components: renderers and text meshes, materials,
// physics bodies and colliders, particle emitters, cameras and audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
        public Color GetColor(string property) { return color; }
        public void SetColor(string property, Color value) { color = value; }
    }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { }

    public class Renderer : Component
    {
        private Material m_material = new Material();
        private bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public Material material { get { return m_material; } set { m_material = value; } }
        public Material sharedMaterial { get { return m_material; } set { m_material = value; } }
        public Material[] materials { get { return new[] { m_material }; } }
        public int sortingOrder;
        public bool isVisible { get { return m_enabled && gameObject.activeInHierarchy; } }

        /// <summary>A text mesh's bounds grow with its text: characters across, lines down.</summary>
        public virtual Bounds bounds
        {
            get
            {
                TextMesh text = GetComponent<TextMesh>();
                Vector3 scale = transform.lossyScale;
                if (text == null) return new Bounds(transform.position, scale);
                string[] lines = (text.text ?? "").Split('\n');
                int widest = 0;
                foreach (string line in lines) widest = Math.Max(widest, line.Length);
                float size = text.characterSize * text.fontSize / 10f;
                return new Bounds(transform.position, Vector3.Scale(scale, new Vector3(widest * size * 0.5f, lines.Length * size * text.lineSpacing, 0)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }

    public class Font : Object { }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
        public int fontSize = 10;
        public float lineSpacing = 1f;
        public Color color = Color.white;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public Font font;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>A body moves by its velocity each frame; forces change the velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.deltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        /// <summary>Pushes away from the centre, falling off to nothing at the radius, lifted by the modifier.</summary>
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwards_modifier, ForceMode mode)
        {
            Vector3 away = transform.position - position;
            float distance = away.magnitude;
            if (radius > 0 && distance > radius) return;
            float falloff = radius > 0 ? 1f - distance / radius : 1f;
            Vector3 direction = (away.normalized + Vector3.up * upwards_modifier).normalized;
            AddForce(direction * force * falloff, mode);
        }
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwards_modifier) { AddExplosionForce(force, position, radius, upwards_modifier, ForceMode.Force); }
        public void AddExplosionForce(float force, Vector3 position, float radius) { AddExplosionForce(force, position, radius, 0, ForceMode.Force); }

        public void MovePosition(Vector3 position) { transform.position = position; }

        private void FixedStep()
        {
            if (!isKinematic) transform.position += velocity * Time.deltaTime;
        }

        internal static void step_all()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.FixedStep();
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }

    public static class Physics
    {
        /// <summary>Colliders whose object lies within the radius (plus its own radius) of the point.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && Vector3.Distance(c.transform.position, position) <= radius + c.radius) found.Add(c);
            return found.ToArray();
        }
    }

    /// <summary>The legacy particle emitter: counts what it emits, draws nothing.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit;
        public bool enabled = true;
        public float minEmission, maxEmission;
        public float minEnergy, maxEnergy;
        public float minSize, maxSize;
        public Vector3 localVelocity, worldVelocity;
        public int particleCount;
        public void Emit() { particleCount += (int)maxEmission; }
        public void Emit(int count) { particleCount += count; }
        public void ClearParticles() { particleCount = 0; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float fieldOfView = 60f;
        public int depth;
        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindWithTag("MainCamera");
                return tagged != null ? tagged.GetComponent<Camera>() : FindObjectOfType<Camera>();
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z) * (orthographicSize * 2f / Screen.height); }
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 d = (p - transform.position) * (Screen.height / (orthographicSize * 2f)); return new Vector3(d.x + Screen.width / 2f, d.y + Screen.height / 2f, p.z); }
    }

    public class AudioClip : Object { public float length; }

    /// <summary>Plays nothing; keeps what is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        private bool m_playing;
        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = clip != null; }
        public void Stop() { m_playing = false; }
        public void Pause() { m_playing = false; }
    }
}
