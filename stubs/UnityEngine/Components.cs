// Stand-in for the engine's built-in components and assets. Art, sound and effects only keep state;
// 2D physics moves bodies by their velocity (see Runtime) and answers raycasts, with no gravity and
// no contact detection: the host delivers contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width = 100, height = 100;
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public float pixelsPerUnit = 100;
        public Sprite() { }
        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            texture = new Texture2D((int)(width * pixelsPerUnit), (int)(height * pixelsPerUnit));
        }
        public Bounds bounds { get { return new Bounds(new Vector3(0, 0, 0), new Vector3(texture.width / pixelsPerUnit, texture.height / pixelsPerUnit, 0)); } }
    }

    public class Font : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera on an object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        float WorldPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        /// <summary>
        /// Treats the camera as orthographic and unrotated, unlike Unity, which also applies
        /// perspective projection and the camera's rotation; the result's z is the camera's z plus
        /// p.z.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * WorldPerPixel, c.y + (p.y - Screen.height / 2f) * WorldPerPixel, c.z + p.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, new Vector3(0, 0, 0)); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>
        /// Scales by localScale alone and ignores rotation and parent scale, unlike Unity, whose
        /// renderer bounds enclose the rotated sprite in world space.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? new Vector3(0, 0, 0) : sprite.bounds.size;
                return new Bounds(transform.position, new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, 0));
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Plays nothing: remembers what it was told to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        public int PlayCount;
        public AudioClip LastPlayed;

        /// <summary>
        /// Stays true until Stop is called, unlike Unity, where it turns false by itself when a
        /// non-looping clip ends.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; PlayCount++; LastPlayed = clip; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip oneShot) { PlayCount++; LastPlayed = oneShot; }
    }

    /// <summary>Remembers the state it was told to play.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string CurrentState = "";
        public void Play(string stateName) { CurrentState = stateName; }
    }

    public class Animation : Behaviour { }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool enableEmission = true;
        /// <summary>
        /// Stays true until Stop is called, whereas in Unity a non-looping system stops playing by
        /// itself once its duration has run out.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        protected virtual Vector2 Size { get { return new Vector2(1, 1); } }
        /// <summary>
        /// An axis-aligned box of Size times localScale, centred on the object's position. Collider
        /// offset and rotation are ignored, and a PolygonCollider2D uses its size field rather than
        /// its points, unlike Unity.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector2 s = Size;
                return new Bounds(transform.position, new Vector3(s.x * transform.localScale.x, s.y * transform.localScale.y, 0));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        protected override Vector2 Size { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        protected override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        protected override Vector2 Size { get { return size; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float inertia;
        /// <summary>A force applied over one fixed step, to a body of mass 1.</summary>
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor, connectedAnchor;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>A contact as one side sees it: the other object, its collider and the contact points.</summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody2D rigidbody { get { return gameObject.GetComponent<Rigidbody2D>(); } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Vector2 point;
    }

    public static class Physics2D
    {
        /// <summary>The nearest active collider whose bounds the ray crosses; one the ray starts in is passed over.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            direction = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled))
            {
                Bounds b = c.bounds;
                // Skips colliders that contain the origin, unlike Unity, where a ray that starts
                // inside a collider hits it by default. Hits are tested against the bounds, not
                // the collider's true shape.
                if (origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y) continue;
                if (Slab(origin.x, direction.x, b.min.x, b.max.x, out float x0, out float x1) && Slab(origin.y, direction.y, b.min.y, b.max.y, out float y0, out float y1))
                {
                    float enter = Math.Max(x0, y0), exit = Math.Min(x1, y1);
                    if (enter <= exit && enter >= 0 && enter <= distance && enter < bestT)
                    {
                        bestT = enter;
                        best = new RaycastHit2D { collider = c, distance = enter, point = origin + direction * enter };
                    }
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, out float t0, out float t1)
        {
            if (Math.Abs(d) < 1e-6f)
            {
                t0 = float.MinValue; t1 = float.MaxValue;
                return o >= min && o <= max;
            }
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Math.Min(a, b); t1 = Math.Max(a, b);
            return true;
        }
    }

    public static class GeometryUtility
    {
        /// <summary>The four side planes of the camera's view, facing inwards.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            // Returns four planes, with no near or far plane, unlike Unity's six. It also assumes
            // an orthographic camera with no rotation.
            Vector3 c = camera.transform.position;
            float halfHeight = camera.orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
            return new[]
            {
                new Plane(new Vector3(1, 0, 0), -(c.x - halfWidth)), new Plane(new Vector3(-1, 0, 0), c.x + halfWidth),
                new Plane(new Vector3(0, 1, 0), -(c.y - halfHeight)), new Plane(new Vector3(0, -1, 0), c.y + halfHeight)
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 far = new Vector3(p.normal.x >= 0 ? bounds.max.x : bounds.min.x, p.normal.y >= 0 ? bounds.max.y : bounds.min.y, p.normal.z >= 0 ? bounds.max.z : bounds.min.z);
                if (p.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen-space UI: the rect's world position is in pixels.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
        {
            // Assumes a centred pivot and no rotation, unlike Unity, which tests the rect's actual
            // corners.
            Vector3 p = rect.position;
            return Math.Abs(screenPoint.x - p.x) <= rect.rect.width * rect.localScale.x / 2 && Math.Abs(screenPoint.y - p.y) <= rect.rect.height * rect.localScale.y / 2;
        }
    }
}
