// Stand-in for the Unity engine: camera, renderers, animation, audio and particles. Nothing is
// drawn or heard; a sound that plays prints a line.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Orthographic: orthographicSize is half the screen height in world units.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        float Unit
        {
            get { return orthographicSize * 2 / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x - Screen.width / 2f) * Unit, c.y + (point.y - Screen.height / 2f) * Unit, c.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3((point.x - c.x) / Unit + Screen.width / 2f, (point.y - c.y) / Unit + Screen.height / 2f, point.z - c.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class RectTransform : Component
    {
        public Rect rect = new Rect(0, 0, 100, 100);
        public Vector2 anchoredPosition;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Empty, so no state machine runs and triggers and bools have no effect here, unlike
        /// Unity's Animator.
        /// </summary>
        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }

    public class Animation : Behaviour
    {
        public void Play()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop is called, unlike Unity, where it turns false when a
            // clip ends.
            isPlaying = true;
            Console.WriteLine("sound " + (clip == null ? "" : clip.name));
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// Alive for a second of scaled time after Play.
    /// </summary>
    public class ParticleSystem : Component
    {
        const float duration = 1;
        public bool enableEmission = true;
        double aliveUntil;

        public void Play(bool withChildren = true)
        {
            // withChildren is ignored and only this system starts, whereas Unity's Play(true) also
            // plays the child systems.
            aliveUntil = Engine.time + duration;
        }

        public bool IsAlive(bool withChildren)
        {
            if (Engine.time < aliveUntil)
            {
                return true;
            }
            foreach (ParticleSystem child in withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[0])
            {
                if (child != this && Engine.time < child.aliveUntil)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
