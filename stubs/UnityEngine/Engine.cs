// Stand-in for Unity (UnityEngine), not the engine: cameras, mouse input, 2D boxes and point raycasts,
// sound, animator triggers, sprites and the editor attributes, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        // a screen pixel is a world unit; the screen's (0, 0) lies at the camera
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int mouseButtonDown = -1; // set by the host for one frame

        public static bool GetMouseButtonDown(int button) => button == mouseButtonDown;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics2D
    {
        // the first active collider on a layer of the mask whose box holds the point
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>()
                .FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.OverlapPoint(origin));
            return new RaycastHit2D { collider = hit };
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        public bool OverlapPoint(Vector2 point) =>
            Math.Abs(point.x - transform.position.x) * 2 <= size.x && Math.Abs(point.y - transform.position.y) * 2 <= size.y;

        public bool IsTouching(Collider2D other) =>
            Math.Abs(other.transform.position.x - transform.position.x) * 2 <= size.x + other.size.x &&
            Math.Abs(other.transform.position.y - transform.position.y) * 2 <= size.y + other.size.y;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float time;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animator : Component
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        public void SetTrigger(string name) => triggers.Add(name);
        public bool GetBool(string name) => triggers.Contains(name);
    }

    public class Sprite : Object { }

    public class SerializeField : Attribute { }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }
}
