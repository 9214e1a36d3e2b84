// Stand-in for the engine (Unity), not the engine: plain speakers that print what they play, plain
// 2D physics that moves at once and sends trigger entries, and a plain renderer that chains the
// camera's OnRenderImage calls and records who drew each texture, with no pixels.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Shader : Object { }

    public class Texture : Object { }

    /// <summary>Records what last drew on it: the source, the material (none for a copy) and the pass.</summary>
    public class RenderTexture : Texture {
        public Texture source;
        public Material material;
        public int pass;
    }

    public class Material : Object {
        public readonly Shader shader;
        /// <summary>What the Set methods stored, by property name.</summary>
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(string property, float value) => values[property] = value;
        public void SetColor(string property, Color value) => values[property] = value;
        public void SetVector(string property, Vector3 value) => values[property] = value;
        public void SetTexture(string property, Texture value) => values[property] = value;
    }

    public static class Graphics {
        public static void Blit(Texture source, RenderTexture dest, Material mat = null, int pass = -1) {
            dest.source = source;
            dest.material = mat;
            dest.pass = pass;
        }
    }

    public class Camera : Behaviour {
        /// <summary>The last frame's final texture.</summary>
        public RenderTexture screen;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        internal void Render() {
            RenderTexture frame = new RenderTexture { name = "frame" };
            foreach (Behaviour effect in gameObject.components.OfType<Behaviour>().Where(b => b.enabled && Host.Message(b.GetType(), "OnRenderImage", 2) != null).ToList()) {
                RenderTexture next = new RenderTexture { name = "frame" };
                Host.Send(effect, "OnRenderImage", frame, next);
                frame = next;
            }
            screen = frame;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        int playedFrame = -1;
        List<AudioClip> shots = new List<AudioClip>();

        public void Play() {
            isPlaying = true;
            playedFrame = Host.Frame;
        }

        public void Pause() => isPlaying = false;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip shot) => shots.Add(shot);

        internal void Report() {
            foreach (AudioClip shot in shots) Host.Print("♪ " + shot?.name);
            shots = new List<AudioClip>();
            if (isPlaying && playedFrame == Host.Frame) Host.Print("♪ " + clip?.name + (loop ? " (loop)" : ""));
        }
    }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
    }

    public class Light : Behaviour {
        public float intensity = 1f;
    }

    public class ParticleSystem : Component { }

    public class Rigidbody2D : Component {
        public Vector2 position => transform.position;

        /// <summary>Moves at once, then sends OnTriggerEnter2D to each trigger box that the move enters.</summary>
        public void MovePosition(Vector2 to) {
            Vector2 from = position;
            transform.position = new Vector3(to.x, to.y, transform.position.z);
            Collider2D mine = GetComponent<Collider2D>();
            if (mine == null) return;
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
                if (box.isTrigger && box.enabled && box.gameObject != gameObject && box.Contains(to) && !box.Contains(from))
                    foreach (Component c in box.gameObject.components.ToList()) Host.Send(c, "OnTriggerEnter2D", mine);
        }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = Vector2.one;

        internal bool Contains(Vector2 point) {
            Vector2 centre = (Vector2)transform.position + offset;
            return Mathf.Abs(point.x - centre.x) < size.x / 2 && Mathf.Abs(point.y - centre.y) < size.y / 2;
        }
    }
}
