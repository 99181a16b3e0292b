/*
 * Registers the thirteen scene builders with the engine and builds the splash scene. The index
 * each builder gets is its scene number: Engine.LoadScene looks the pair up by that number, prints
 * the name and runs the builder inside Engine.Build.
 */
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
            // names and builders are parallel arrays in which entry i of each belongs to scene i.
            // A scene must be inserted into both at the same place, or every later scene gets the
            // wrong name or builder.
            string[] names =
            {
                "Splash", "Menu", "BigOrSmall", "TallOrShort", "HeavyOrLight", "DirtyClean", "GeceGunduz",
                "FastSlow", "FullEmpty", "Puzzle", "ParcaButun", "HotCold", "TekCift"
            };
            Action[] builders = { Splash, Menu, BigOrSmall, TallOrShort, HeavyOrLight, DirtyClean, GeceGunduz, FastSlow, FullEmpty, Puzzle, ParcaButun, HotCold, TekCift };
            for (int i = 0; i < names.Length; i++)
            {
                Engine.AddScene(i, names[i], builders[i]);
            }
        }

        static void Splash()
        {
            Camera camera = Make.Camera();
            // The rotation centre is a plain object at the origin.
            CFX_Demo_RotateCamera rotate = camera.gameObject.AddComponent<CFX_Demo_RotateCamera>();
            rotate.rotationCenter = Make.Object("rotationCenter").transform;
            GameObject effect = Make.Sprite("cfxEffect", null, 0, -2).gameObject;
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<CFX_ShurikenThreadFix>();
            effect.AddComponent<CFX_AutoDestructShuriken>();
            effect.AddComponent<CFX_InspectorHelp>().Title = "Bubbles";
            GameObject sparks = Make.Sprite("cfxSparks", effect.transform, 0, 0).gameObject;
            sparks.AddComponent<ParticleSystem>();
            sparks.AddComponent<CFX_Demo_RandomDir>();
            Make.Sprite("cfxGlow", effect.transform, 0, 0).gameObject.AddComponent<CFX_Demo_RandomDirectionTranslate>();
            Make.Sprite("cfxRing", effect.transform, 0, 0).gameObject.AddComponent<CFX_Demo_Translate>();
            GameObject splash = Make.Sprite("splash", null, 0, 0).gameObject;
            AudioClip bubble = Make.Clip("bubble");
            // One AudioClip object serves as both the Splash script's Bubble and the AudioSource's
            // clip.
            splash.AddComponent<Splash>().Bubble = bubble;
            splash.AddComponent<Animator>();
            splash.AddComponent<AudioSource>().clip = bubble;
        }
    }
}
