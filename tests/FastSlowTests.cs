/*
 * Drives scene 7 through Play and checks the player's speed. The first test answers each new
 * "faster" cue by holding the gas and each new "slower" cue by releasing it, until the game
 * returns to the menu. The second test checks the needle angle, that a missed mission plays the
 * "wrong" sound, and that braking stops both the player and its wheel. A rise in the captured
 * count of a sound line is the only signal the tests react to.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FastSlowTests
    {

        [Fact]
        public void SpeedingUpAndSlowingDownWhenAskedUnlocksTheNextLevel()
        {
            using (Play play = new Play(7))
            {
                play.Do("press Gas true");
                // These count the cues already answered, so a cue is acted on once, when the
                // captured count first climbs past them.
                int faster = 0, slower = 0;
                // At most 1200 ticks of 0.1 s, which is 120 s of game time, and the loop ends as
                // soon as scene 7 is left.
                for (int i = 0; i < 1200 && Application.loadedLevel == 7; i++)
                {
                    play.Do("wait 0.1");
                    play.PassTutorial();
                    if (play.Count("sound 6-faster") > faster)
                    {
                        faster++;
                        play.Do("press Gas true");
                    }
                    if (play.Count("sound 7-slower") > slower)
                    {
                        slower++;
                        play.Do("press Gas false");
                    }
                }
                // Back in scene 1 with Level6Unlocked set, and eleven "right" sounds played.
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level6Unlocked"));
                Assert.Equal(11, play.Count("sound 27-right"));
            }
        }

        [Fact]
        public void TheNeedleFollowsTheSpeedAndAMissedMissionSoundsWrong()
        {
            using (Play play = new Play(7))
            {
                FastSlowManager manager = Play.Find("FastSlowManager").GetComponent<FastSlowManager>();
                Transform player = manager.playerGO.transform;
                play.Do("press Gas true", "wait 3");
                play.PassTutorial();
                play.Do("wait 0.5");
                // localEulerAngles reports z in the 0..360 range, so a needle turned to -210
                // degrees reads 150.
                Assert.Equal(360 - 210, manager.kmIndicator.transform.localEulerAngles.z, 1);
                // The gas stays held for up to 40 ticks (4 s) while the test waits for the first
                // "wrong" sound.
                for (int i = 0; i < 40 && play.Count("sound 26-wrong") == 0; i++)
                {
                    play.Do("wait 0.1");
                    play.PassTutorial();
                }
                Assert.Equal(1, play.Count("sound 26-wrong"));
                Assert.Equal("0", manager.counterTxt.text);

                // One second of braking with the gas released brings the needle to 30 degrees.
                play.Do("press Gas false", "press Brake true", "wait 1");
                Assert.Equal(30, manager.kmIndicator.transform.localEulerAngles.z, 1);
                float x = player.position.x;
                Transform wheel = player.GetChild(0).GetChild(0);
                float turned = wheel.localEulerAngles.z;
                play.Do("wait 1");
                // An unchanged x a second later shows the player has stopped.
                Assert.Equal(x, player.position.x);
                // The wheel's angle is compared only while its parent object is shown.
                if (player.GetChild(0).gameObject.activeSelf)
                {
                    Assert.Equal(turned, wheel.localEulerAngles.z);
                }
            }
        }
    }
}
