/*
 * Checks each level scene from 2 to 12: the BackToMaps button plays a click, switches to scene 1
 * after a delay, opens the maps panel, and leaves Level0Unlocked as the only key ending in
 * Unlocked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BackToMapsTests
    {
        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(9)]
        [InlineData(10)]
        [InlineData(11)]
        [InlineData(12)]
        public void BackToMapsOpensTheMapThroughTheLoadingScreenAndUnlocksNothing(int scene)
        {
            using (Play play = new Play(scene))
            {
                play.Do("wait 0.5", "press BackToMaps", "wait 1.9");
                Assert.Equal(scene, Application.loadedLevel);
                Assert.Contains("sound 24-click", play.Output);
                // The scene is still loaded 1.9 seconds after the press and has switched by 2.2,
                // so the delay ends between those two checks.
                play.Do("wait 0.2", "wait 0.1");
                Assert.Equal(1, Application.loadedLevel);
                Assert.True(Play.Find("MapManager").GetComponent<MapManager>().mapsPanel.activeSelf);
                Assert.Equal(new[] { "Level0Unlocked" }, PlayerPrefs.All.Select(p => p.Key).Where(k => k.EndsWith("Unlocked")));
            }
        }
    }
}
