// Stand-in for Unity's built-in components and assets that the game's scripts use. No physics
// simulation and no rendering: they hold the state the scripts set, for the host to read, and
// Physics.Raycast takes each collider as a sphere around its object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual float Radius { get { return 0.5f; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// A box becomes a sphere of half its largest side, so size (2,1,4) gives radius 2, unlike
        /// Unity, which tests the box itself.
        /// </summary>
        internal override float Radius { get { return System.Math.Max(size.x, System.Math.Max(size.y, size.z)) / 2f; } }
    }

    public class CharacterController : Collider { }

    // Made by the host from the collider that was hit.
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class ControllerColliderHit
    {
        public ControllerColliderHit(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        // Every force added, kept for the host to read.
        public List<Vector3> forces = new List<Vector3>();
        public void AddForce(Vector3 force) { forces.Add(force); }
        internal override void OnCopied() { forces = new List<Vector3>(forces); }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            // Only collider is filled in; point, distance and normal keep their defaults, unlike
            // Unity, which sets them on a hit.
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = maxDistance;
            foreach (GameObject g in Engine.objects)
            {
                if (!g.InScene || !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    Collider col = c as Collider;
                    if (col == null || !col.enabled) continue;
                    Vector3 toCenter = g.transform.position - origin;
                    float r2 = col.Radius * col.Radius;
                    if (toCenter.sqrMagnitude <= r2) continue; // rays starting inside a collider miss it
                    float along = Vector3.Dot(toCenter, d);
                    float off2 = toCenter.sqrMagnitude - along * along;
                    if (along < 0f || off2 > r2) continue;
                    float t = along - (float)System.Math.Sqrt(r2 - off2);
                    if (t > nearest) continue;
                    nearest = t;
                    hitInfo.collider = col;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            // The ray starts at the camera's position, not on its near clip plane as in Unity.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        readonly string stateTag;
        public AnimatorStateInfo(string state, string stateTag, float normalizedTime) { this.state = state; this.stateTag = stateTag; this.normalizedTime = normalizedTime; }
        public float normalizedTime { get; private set; }
        public bool IsName(string name) { return state == name; }
        public bool IsTag(string tag) { return stateTag == tag; }
    }

    // The controller asset is the host's: it names the states' tags, the bool parameters that move
    // the animator into a state, and the clip length that normalizedTime counts in.
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "idle";
        float stateTime;
        public Dictionary<string, string> stateTags = new Dictionary<string, string>();
        public List<KeyValuePair<string, string>> transitions = new List<KeyValuePair<string, string>>();
        public float clipLength = 1f;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
        public void Play(string stateName) { state = stateName; stateTime = 0f; }

        /// <summary>
        /// layerIndex is ignored and there is a single state, unlike Unity, which keeps a state per
        /// layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string tag;
            stateTags.TryGetValue(state, out tag);
            return new AnimatorStateInfo(state, tag, stateTime / clipLength);
        }

        internal void Tick(float deltaTime)
        {
            foreach (KeyValuePair<string, string> t in transitions)
            {
                if (!GetBool(t.Key)) continue;
                if (state != t.Value) Play(t.Value);
                break;
            }
            stateTime += deltaTime;
        }

        internal override void OnCopied()
        {
            base.OnCopied();
            bools = new Dictionary<string, bool>(bools);
            state = "idle";
            stateTime = 0f;
        }
    }

    // Legacy Animation: keeps the clip last cross-faded to.
    public class Animation : Behaviour
    {
        string playing;
        public void CrossFade(string animation) { playing = animation; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // Every clip played, kept for the host to read.
        public List<AudioClip> oneShots = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
        internal override void OnCopied() { base.OnCopied(); oneShots = new List<AudioClip>(); }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class LineRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0f, 1f); } }
    }
}

namespace UnityEngine.AI
{
    // Moves its object toward the destination at speed until it is within stoppingDistance.
    public class NavMeshAgent : Behaviour
    {
        public float stoppingDistance;
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        bool hasPath;

        /// <summary>
        /// Always returns true, and the agent then moves in a straight line with no navigation
        /// mesh, unlike Unity, which returns false when the destination cannot be set.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }

        internal void Tick(float deltaTime)
        {
            if (!hasPath) return;
            float remaining = Vector3.Distance(transform.position, destination) - stoppingDistance;
            if (remaining > 0f)
                transform.position = Vector3.MoveTowards(transform.position, destination, System.Math.Min(speed * deltaTime, remaining));
        }

        internal override void OnCopied() { base.OnCopied(); hasPath = false; }
    }
}

namespace UnityEngine.SceneManagement { }
