/*
 * Drives scene 4, where the player moves along while items pass by, and taps items by their
 * distance ahead of the player. The first test taps every active light item between 0 and 4 units
 * ahead and expects the counter to follow the "light" sounds until the level returns to the menu.
 * The second test taps a light item 5.5 to 8.5 units ahead and a near heavy item. It expects
 * neither to vanish and only the heavy sound to play. It then checks that holding left moves the
 * player back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class HeavyOrLightTests
    {
        [Fact]
        public void PickingEveryLightItemAndWalkingPastTheHeavyOnesUnlocksTheNextLevel()
        {
            using (Play play = new Play(4))
            {
                // Nine rolls drawn first give an order where the light list is spent, then the heavy
                // one, with no roll of light in between.
                for (int i = 0; i < 9; i++)
                {
                    // The value is thrown away; only advancing the shared UnityEngine.Random state
                    // matters here.
                    Random.Range(0, 2);
                }
                HeavyOrLightGameController player = Play.Find("player").GetComponent<HeavyOrLightGameController>();
                for (int i = 0; i < 600 && Application.loadedLevel == 4; i++)
                {
                    play.Do("wait 0.1");
                    // The wait may already have loaded the menu, so the loop stops before touching
                    // the old scene's objects.
                    if (Application.loadedLevel != 4)
                    {
                        break;
                    }
                    play.PassTutorial();
                    foreach (GameObject item in player.lightObjects)
                    {
                        // Horizontal gap from the player to the item, for example 12 - 9 = 3 for
                        // an item at x 12 and the player at x 9, which falls inside the 0 to 4 tap
                        // window.
                        float ahead = item.transform.position.x - player.transform.position.x;
                        if (item.activeSelf && ahead > 0 && ahead < 4)
                        {
                            play.Do("tap " + item.name);
                            Assert.False(item.activeSelf);
                            // Each accepted tap adds one both to the shown count and to the
                            // "light" sound lines, so the two must stay equal.
                            Assert.Equal(play.Count("sound 11-light").ToString(), player.countText.text);
                        }
                    }
                }
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level3Unlocked"));
            }
        }

        [Fact]
        public void AHeavyItemOnlySoundsAndAFarItemCannotBeTapped()
        {
            using (Play play = new Play(4))
            {
                HeavyOrLightGameController player = Play.Find("player").GetComponent<HeavyOrLightGameController>();
                GameObject far = null, heavy = null;
                // Up to 300 ticks (30 s) to find and tap one far light item and one near heavy
                // item.
                for (int i = 0; i < 300 && (far == null || heavy == null); i++)
                {
                    play.Do("wait 0.1");
                    play.PassTutorial();
                    foreach (GameObject item in player.lightObjects)
                    {
                        float ahead = item.transform.position.x - player.transform.position.x;
                        // 5.5 to 8.5 units ahead lies beyond the 0 to 4 reach that the first test
                        // taps within.
                        if (far == null && ahead > 5.5f && ahead < 8.5f)
                        {
                            far = item;
                            play.Do("tap " + item.name);
                        }
                    }
                    foreach (GameObject item in player.heavyObjects)
                    {
                        float ahead = item.transform.position.x - player.transform.position.x;
                        if (heavy == null && ahead > 0 && ahead < 4)
                        {
                            heavy = item;
                            play.Do("tap " + item.name);
                        }
                    }
                }
                // Both objects remain active, so neither tap removed anything.
                Assert.True(far.activeSelf);
                Assert.True(heavy.activeSelf);
                Assert.Equal(1, play.Count("sound 12-heavy"));
                Assert.Equal(0, play.Count("sound 11-light"));
                Assert.Equal("0", player.countText.text);
                play.Do("press RightButtonUp");
                float x = player.transform.position.x;
                play.Do("press LeftButtonDown", "wait 1");
                // After one second of LeftButtonDown, the player must have moved more than 2 units
                // left of x.
                Assert.True(player.transform.position.x < x - 2);
            }
        }
    }
}
