using UnityEngine;

namespace Host
{
    /// <summary>
    /// Shared helpers of the scene builders. Art and sound are blank placeholders named after
    /// their role.
    /// </summary>
    public static class Make
    {
        public static GameObject Object(string name, Transform parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static SpriteRenderer Sprite(string name, Transform parent, float x, float y)
        {
            SpriteRenderer renderer = Object(name, parent, x, y).AddComponent<SpriteRenderer>();
            renderer.sprite = new Sprite { name = name };
            return renderer;
        }

        public static AudioClip Clip(string name)
        {
            return new AudioClip { name = name };
        }

        /// <summary>
        /// 100 pixels to a world unit at the default screen.
        /// </summary>
        public static Camera Camera(float x = 0, float y = 0)
        {
            GameObject go = Object("Main Camera", null, x, y);
            go.transform.position = new Vector3(x, y, -10);
            go.tag = "MainCamera";
            Camera camera = go.AddComponent<Camera>();
            camera.orthographicSize = 5.4f;
            return camera;
        }
    }
}
