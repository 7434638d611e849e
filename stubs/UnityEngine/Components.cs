// Stand-in for the Unity engine's built-in components (physics, colliders, animator, audio, sprites,
// lines, camera): they keep what the scripts set so it can be read back. Physics is a simple rigid body;
// contacts and triggers come from the host (Engine.Collide, Engine.TriggerEnter).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Falls with gravity 9.81 x gravityScale unless kinematic; a force acts over one fixed
    /// step on mass 1; velocity moves the position.</summary>
    public class Rigidbody2D : Component
    {
        Vector2 force;

        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;

        public void AddForce(Vector2 f) { force += f; }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (force + new Vector2(0, -9.81f * gravityScale)) * dt;
                transform.position = transform.position + (Vector3)(velocity * dt);
            }
            force = Vector2.zero;
        }
    }

    public class Collider : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }

        public Collision2D(GameObject other, Vector2 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }

    /// <summary>Holds its connected body at distance from its object: back on that circle, with the
    /// velocity along the rope removed, after each physics step.</summary>
    public class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float distance;

        internal void Hold()
        {
            if (!connectedBody) return;
            Vector2 rope = (Vector2)(connectedBody.transform.position - transform.position);
            if (rope.magnitude == 0) return;
            Vector2 along = rope / rope.magnitude;
            connectedBody.transform.position = transform.position + (Vector3)(along * distance);
            Vector2 v = connectedBody.velocity;
            connectedBody.velocity = v - along * (v.x * along.x + v.y * along.y);
        }
    }

    /// <summary>Keeps its parameters by hash; a trigger is kept as a true bool.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public static int StringToHash(string name)
        {
            int hash = unchecked((int)2166136261);
            foreach (char c in name) hash = unchecked((hash ^ c) * 16777619);
            return hash;
        }

        public void SetFloat(int id, float value) { parameters[id] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetTrigger(int id) { parameters[id] = true; }
    }

    /// <summary>Blank art: a name and, for sound, a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;
    }

    public class Sprite : Object
    {
    }

    /// <summary>Keeps clip and volume; plays in silence, saying what it plays.</summary>
    public class AudioSource : Behaviour
    {
        float playedAt = float.NegativeInfinity;

        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public bool isPlaying { get { return clip && (loop || Time.realtimeSinceStartup < playedAt + clip.length); } }

        public void Play()
        {
            playedAt = Time.realtimeSinceStartup;
            Console.WriteLine("[audio] " + name + " plays " + (clip ? clip.name : "nothing") + " at volume "
                              + volume.ToString("0.##", CultureInfo.InvariantCulture) + (loop ? ", looping" : ""));
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Behaviour
    {
        public Material material = new Material();
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref positions, Math.Max(0, count)); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    /// <summary>Orthographic: world and screen map both ways, each the inverse of the other.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 24;
        public int pixelWidth = 480;
        public int pixelHeight = 800;

        public static Camera main
        {
            get
            {
                GameObject go = Engine.FindActive(o => o.tag == "MainCamera" && o.GetComponent<Camera>());
                return go ? go.GetComponent<Camera>() : null;
            }
        }

        float PixelsPerUnit { get { return pixelHeight / (2 * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 d = world - transform.position;
            return new Vector3(d.x * PixelsPerUnit + pixelWidth / 2f, d.y * PixelsPerUnit + pixelHeight / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 c = transform.position;
            return new Vector3((screen.x - pixelWidth / 2f) / PixelsPerUnit + c.x, (screen.y - pixelHeight / 2f) / PixelsPerUnit + c.y, c.z + screen.z);
        }
    }
}
