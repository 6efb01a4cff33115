// Helpers the scene builders use to make objects with their components, as a scene file would hold them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameHost
{
    static class Kit
    {
        /// <summary>
        /// Makes a bare object at its parent's origin. The parent is attached with
        /// worldPositionStays false, so the new object keeps its local values under that parent.
        /// When tag is null the tag is left untouched rather than cleared.
        /// </summary>
        public static GameObject Node(string name, GameObject parent = null, string tag = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (tag != null) go.tag = tag;
            return go;
        }

        /// <summary>
        /// The position is set after parenting, so x and y are local to the parent and z is always
        /// 0. For example, Node("Wall", platforms, 22, 1) sits 22 right of and 1 above Platforms.
        /// </summary>
        public static GameObject Node(string name, GameObject parent, float x, float y, string tag = null)
        {
            GameObject go = Node(name, parent, tag);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// The rect is centred on the object: the default 200 by 100 gives a rect from (-100, -50)
        /// to (100, 50).
        /// </summary>
        public static GameObject UI(string name, GameObject parent, float width = 200, float height = 100)
        {
            var go = new GameObject(name, typeof(RectTransform));
            ((RectTransform)go.transform).rect = new Rect(-width / 2, -height / 2, width, height);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// This is an extension method, so builders can chain calls such as
        /// UI(...).Add&lt;Text&gt;() and get the new component back.
        /// </summary>
        public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

        public static Text Label(string name, GameObject parent, string text = "", bool enabled = true)
        {
            Text t = UI(name, parent).Add<Text>();
            t.text = text;
            t.enabled = enabled;
            return t;
        }

        public static Image Picture(string name, GameObject parent, Sprite sprite = null, bool enabled = true)
        {
            Image i = UI(name, parent).Add<Image>();
            i.sprite = sprite;
            i.enabled = enabled;
            return i;
        }

        /// <summary>An image with a button, wired to the handler the scene would call.</summary>
        public static Button Press(string name, GameObject parent, UnityAction onClick, bool enabled = true)
        {
            // The sprite takes the button's own name. The enabled flag is applied to both the
            // image and the button, so a disabled end-panel button neither draws nor takes clicks.
            Image image = Picture(name, parent, Art(name), enabled);
            Button b = image.gameObject.Add<Button>();
            b.enabled = enabled;
            // A null handler lets a caller add its listener afterwards, when that listener needs
            // the returned button or a component added to it.
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        /// <summary>
        /// Unlike Hidden, this leaves the object active. A hidden group only has alpha 0 and blocks
        /// neither interaction nor raycasts.
        /// </summary>
        public static CanvasGroup Group(GameObject go, bool visible)
        {
            CanvasGroup g = go.Add<CanvasGroup>();
            g.alpha = visible ? 1 : 0;
            g.interactable = visible;
            g.blocksRaycasts = visible;
            return g;
        }

        public static Sprite Art(string name, float width = 1, float height = 1) { return new Sprite(name, width, height); }

        /// <summary>
        /// Each call adds another AudioSource, so one object can carry several clips. The clip
        /// carries only a name.
        /// </summary>
        public static AudioSource Sound(GameObject go, string clip)
        {
            AudioSource s = go.Add<AudioSource>();
            s.clip = new AudioClip { name = clip };
            return s;
        }

        public static ParticleSystem Effect(string name, GameObject parent = null)
        {
            return Node(name, parent).Add<ParticleSystem>();
        }

        /// <summary>
        /// Returns the same object so a builder can deactivate it inline, for example in an
        /// assignment.
        /// </summary>
        public static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }
    }
}
