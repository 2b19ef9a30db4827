// Stand-in for the Unity engine's built-in components: renderers and text meshes, materials,
// physics bodies and colliders, particle emitters and cameras.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;

        /// <summary>A text mesh's bounds grow with its text: characters across, lines down.</summary>
        public Bounds bounds
        {
            get
            {
                TextMesh text = GetComponent<TextMesh>();
                Vector3 scale = transform.lossyScale;
                if (text == null) return new Bounds(transform.position, scale);
                string[] lines = (text.text ?? "").Split('\n');
                int widest = 0;
                foreach (string line in lines) widest = Math.Max(widest, line.Length);
                return new Bounds(transform.position, Vector3.Scale(scale, new Vector3(widest * text.characterSize * 0.5f, lines.Length * text.characterSize, 0)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
    }

    public enum ForceMode { Force, VelocityChange }

    /// <summary>A body moves by its velocity each frame; forces change the velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>Pushes away from the centre, falling off to nothing at the radius, lifted by the modifier.</summary>
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwards_modifier, ForceMode mode)
        {
            Vector3 away = transform.position - position;
            float distance = away.magnitude;
            if (radius > 0 && distance > radius) return;
            float falloff = radius > 0 ? 1f - distance / radius : 1f;
            Vector3 push = (away.normalized + Vector3.up * upwards_modifier).normalized * force * falloff;
            velocity += mode == ForceMode.Force ? push * Time.deltaTime : push;
        }

        internal static void step_all()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class SphereCollider : Collider { }

    public static class Physics
    {
        /// <summary>Colliders whose object lies within the radius (plus its own radius) of the point.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (Vector3.Distance(c.transform.position, position) <= radius + c.radius) found.Add(c);
            return found.ToArray();
        }
    }

    /// <summary>The legacy particle emitter: keeps its settings, draws nothing.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit;
        public float minEmission, maxEmission, maxEnergy;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }
}
