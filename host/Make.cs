/*
 * Shared constructors for scene objects. Object makes a named object under a parent at a local
 * point. Sprite, Image and Text each add one component to such an object, with a blank Sprite or
 * string named after it. Camera, Box, Loading and Tutorials build the camera, colliders, loading
 * screen and tutorial set each scene needs, and Tutorial fills in one tutorial's fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
            // With worldPositionStays false the object is placed relative to its parent. The local
            // point is then set, so x and y are offsets from the parent.
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static SpriteRenderer Sprite(string name, Transform parent, float x, float y)
        {
            SpriteRenderer renderer = Object(name, parent, x, y).AddComponent<SpriteRenderer>();
            // The sprite is named after the object, so the name Look prints identifies it.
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
            // z -10 puts the camera in front of objects at z 0 while keeping x and y.
            go.transform.position = new Vector3(x, y, -10);
            go.tag = "MainCamera";
            Camera camera = go.AddComponent<Camera>();
            // Half the view height in world units: 5.4 up and 5.4 down make 10.8 units, which is
            // 1080 pixels at 100 pixels to a unit.
            camera.orthographicSize = 5.4f;
            return camera;
        }

        public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            // Size is in local units, and the object's scale multiplies it.
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            return box;
        }

        public static Image Image(string name, Transform parent, float width = 100, float height = 100)
        {
            GameObject go = Object(name, parent);
            Image image = go.AddComponent<Image>();
            image.sprite = new Sprite { name = name };
            // The rect is set directly from the origin to the given width and height.
            image.rectTransform.rect = new Rect(0, 0, width, height);
            return image;
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            Text t = Object(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>
        /// The loading screen every scene has: inactive until a scene is opened through it.
        /// </summary>
        public static GameObject Loading()
        {
            GameObject panel = Object("loadingPanel");
            LoadingScreen loading = panel.AddComponent<LoadingScreen>();
            // An 800 by 40 bar and a 60 by 60 cursor, both under the panel.
            loading.filledImage = Image("loadingBar", panel.transform, 800, 40);
            loading.loadingCursor = Image("loadingCursor", panel.transform, 60, 60).gameObject;
            panel.SetActive(false);
            return panel;
        }

        /// <summary>
        /// A tutorial manager on the object the scene's script reads it from, one tutorial for each
        /// index the scene shows, with its panel, text and indicator.
        /// </summary>
        public static TutorialManager Tutorials(GameObject on, params TutorialFragment[] tutorials)
        {
            TutorialManager manager = on.AddComponent<TutorialManager>();
            // List order gives each tutorial its index.
            manager.tutorials = new List<TutorialFragment>(tutorials);
            // Every manager gets a lerpingTime of 2. The panel and the indicator made below start
            // inactive.
            manager.lerpingTime = 2;
            manager.TutorialPanel = Object("tutorialPanel");
            manager.TutorialText = Text("tutorialText", manager.TutorialPanel.transform);
            manager.TutorialPanel.SetActive(false);
            manager.tutorialIndicator = Sprite("tutorialIndicator", null, 0, 0).gameObject;
            manager.tutorialIndicator.SetActive(false);
            return manager;
        }

        public static TutorialFragment Tutorial(string path, TutorialTypes.TutorialType type, string message, Transform target, Transform dragTarget = null)
        {
            // Every tutorial gets a radius of 1.5. dragTarget stays null unless it is given.
            return new TutorialFragment { LocalPath = path, tutorialType = type, Message = message, Target = target, DragTarget = dragTarget, Radius = 1.5f };
        }
    }
}
