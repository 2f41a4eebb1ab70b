// Stand-in for Unity's rendering, sound, physics, input and sign-in parts that the scripts call.
// Nothing is drawn or heard: sounds and effects are recorded in Engine.played so a run can show them.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder for art: a name and nothing else.</summary>
    public class Sprite
    {
        public string name;
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        public void Play() { Engine.played.Add("sound " + gameObject.name); }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public void Play() { Engine.played.Add("effect " + gameObject.name); }
        /// <summary>Nothing is drawn, so there is nothing to stop.</summary>
        public void Stop() { }
    }

    public class Rigidbody : Component { }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        /// <summary>A unit mass: the force changes the velocity over one physics step.</summary>
        public void AddForce(Vector2 force) { velocity = velocity + force * Engine.FrameSeconds; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit
    {
        public Rigidbody rigidbody;
    }

    /// <summary>The screen maps to world x, y one to one; the camera looks along z.</summary>
    public class Camera
    {
        public static Camera main = new Camera();
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10)); }
    }

    public static class Physics
    {
        /// <summary>Bodies within this distance of the ray, in x and y, are hit.</summary>
        public const float HitRadius = 0.5f;

        /// <summary>Hits a Rigidbody on an active object at the touched point, else misses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                Vector3 p = o.transform.position;
                if (body != null && Math.Abs(p.x - ray.origin.x) <= HitRadius && Math.Abs(p.y - ray.origin.y) <= HitRadius)
                {
                    hit.rigidbody = body;
                    return true;
                }
            }
            return false;
        }
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets the touches of a frame; they clear when the frame ends.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
    }

    /// <summary>Sign-in service stand-in: nobody is signed in and every report fails.</summary>
    public static class Social
    {
        public class LocalUser { public bool authenticated; }
        public static readonly LocalUser localUser = new LocalUser();
        public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
        public static void ReportProgress(string achievement, double progress, Action<bool> callback) { callback(false); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Present only so the scripts' using directive resolves.</summary>
    public static class SceneManager { }
}
