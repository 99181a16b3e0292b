/*
 * At 2.25 s the splash scene is still up, the analytics session line has been printed and three
 * bubble sounds have played; by 2.35 s the menu is loaded.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SplashTests
    {
        [Fact]
        public void StartsTheSessionPlaysTheBubbleThriceAndOpensTheMenuAfterTwoPointThreeSeconds()
        {
            using (Play play = new Play(0))
            {
                play.Do("wait 2.25");
                Assert.Equal(0, Application.loadedLevel);
                Assert.Contains("analytics: session started", play.Output);
                Assert.Equal(3, play.Count("sound bubble"));
                play.Do("wait 0.1");
                Assert.Equal(1, Application.loadedLevel);
            }
        }
    }
}
