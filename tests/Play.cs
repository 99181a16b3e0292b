/*
 * Sets up one game for a test and drives it. The constructor sends Console output into a buffer,
 * clears PlayerPrefs, applies the given prefs, starts the scene and runs a zero wait. Tests then
 * issue host commands through Do and read the captured lines through Output and Count. Dispose
 * restores the console and fails the test if any line starts with "exception:". Test
 * parallelization is turned off for the assembly, since Console.Out is redirected per test.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh game in a scene, with its printed lines captured, driven through the host's commands.
    /// </summary>
    public sealed class Play : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can put the original writer back.
        /// </summary>
        readonly TextWriter console = Console.Out;
        readonly StringWriter output = new StringWriter();

        public Play(int scene, params (string key, int value)[] prefs)
        {
            Console.SetOut(output);
            PlayerPrefs.DeleteAll();
            foreach (var pref in prefs)
            {
                PlayerPrefs.SetInt(pref.key, pref.value);
            }
            Game.Start(scene);
            Do("wait 0");
        }

        public string Output
        {
            get { return output.ToString(); }
        }

        public int Count(string line)
        {
            // TrimEnd removes a trailing '\r', so "sound 6-faster\r" still counts as "sound
            // 6-faster".
            return Output.Split('\n').Count(l => l.TrimEnd() == line);
        }

        public void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Commands.Run(command);
            }
        }

        /// <summary>
        /// Passes the tutorial on show, if there is one.
        /// </summary>
        public void PassTutorial()
        {
            // The press goes out only when some object's TutorialManager reports an active
            // tutorial, so calling this with none showing sends nothing.
            if (Engine.Objects.Select(o => o.GetComponent<TutorialManager>()).Any(t => t != null && t.IsTutorialActive()))
            {
                Do("press PassTutorial");
            }
        }

        public static GameObject Find(string name)
        {
            return GameObject.Find(name);
        }

        public static Transform[] Children(Transform parent)
        {
            // Returns a copy in index order, so children that later leave the parent stay in the
            // array.
            return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
        }

        public void Dispose()
        {
            // The console is restored before the assert, so a failing assert does not leave output
            // redirected.
            Console.SetOut(console);
            Assert.DoesNotContain(Output.Split('\n'), l => l.StartsWith("exception:"));
        }
    }
}
