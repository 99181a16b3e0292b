using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// One builder per scene: only the objects that the scene's scripts find, read, hit or move.
    /// </summary>
    public static partial class Scenes
    {
        public static void Register()
        {
            string[] names =
            {
                "Splash", "Menu", "BigOrSmall", "TallOrShort", "HeavyOrLight", "DirtyClean", "GeceGunduz",
                "FastSlow", "FullEmpty", "Puzzle", "ParcaButun", "HotCold", "TekCift"
            };
            Action[] builders = { Splash, Menu, BigOrSmall, TallOrShort, HeavyOrLight, DirtyClean, GeceGunduz, FastSlow, FullEmpty, Puzzle, ParcaButun, HotCold, TekCift };
            for (int i = 0; i < names.Length; i++)
            {
                Engine.AddScene(i, names[i], i < builders.Length ? builders[i] : null);
            }
        }

        static void Splash()
        {
            Make.Camera();
            GameObject splash = Make.Sprite("splash", null, 0, 0).gameObject;
            AudioClip bubble = Make.Clip("bubble");
            splash.AddComponent<Splash>().Bubble = bubble;
            splash.AddComponent<Animator>();
            splash.AddComponent<AudioSource>().clip = bubble;
        }
    }
}
