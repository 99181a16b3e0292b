/*
 * Starts the game at a given scene. It clears the engine, registers the scene builders, and gives
 * Engine.Build the setup for the objects that survive scene loads: the analytics object and the
 * sound and music managers. It then loads the requested scene, so those objects are set up before
 * LoadScene runs.
 */
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Registers the scene builders by build index and makes the objects the first scene holds in
    /// the game: the analytics object and the sound and music managers.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Each clip is named by its index and role, so repeated roles stay distinct: index 8 gives
        /// 8-win and index 9 gives 9-win. Select keeps order, so a role's position here is its
        /// clip's position in the sounds array.
        /// </summary>
        static readonly string[] soundRoles =
        {
            "sound", "wash", "hang", "place", "start", "sound", "faster", "slower", "win", "win", "win", "light",
            "heavy", "done", "cold", "warm", "win", "run", "jump", "hit", "win", "dress", "dress", "dress",
            "click", "error", "wrong", "right"
        };

        public static void Start(int scene)
        {
            Engine.Clear();
            Scenes.Register();
            Engine.Build(() =>
            {
                GameObject analytics = Make.Object("GAv3");
                analytics.AddComponent<GoogleAnalyticsV3>();
                Object.DontDestroyOnLoad(analytics);

                GameObject soundAndMusic = Make.Object("SoundAndMusic");
                // isPersistant is set on the parent of the three managers.
                soundAndMusic.AddComponent<SoundAndMusic>().isPersistant = true;
                SoundManager sounds = Make.Object("SoundManager", soundAndMusic.transform).AddComponent<SoundManager>();
                sounds.sounds = soundRoles.Select((role, i) => Make.Clip(i + "-" + role)).ToArray();
                sounds.gameObject.AddComponent<AudioSource>();
                MusicManager music = Make.Object("MusicManager", soundAndMusic.transform).AddComponent<MusicManager>();
                music.musics = new[] { Make.Clip("music") };
                music.gameObject.AddComponent<AudioSource>();
                OtherSounds other = Make.Object("OtherSoundManager", soundAndMusic.transform).AddComponent<OtherSounds>();
                other.sounds = new[] { Make.Clip("0-engine"), Make.Clip("1-belt") };
                other.gameObject.AddComponent<AudioSource>();
            });
            Engine.LoadScene(scene);
        }
    }
}
