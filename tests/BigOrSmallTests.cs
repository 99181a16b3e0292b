/*
 * Drives the BigOrSmall level, scene 2, through Play commands that drag sliding items into bigBox
 * or smallBox. The tests check that a full run unlocks Level1 and returns to the map, that a wrong
 * box sends a big item back and drops a small one, and that a third miss reloads the scene without
 * unlocking anything.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BigOrSmallTests
    {
        /// <summary>
        /// The manager is looked up again on every access rather than cached, so each call gets
        /// whatever manager the current scene holds.
        /// </summary>
        static BigOrSmallManager Manager
        {
            get { return Play.Find("BigOrSmallManager").GetComponent<BigOrSmallManager>(); }
        }


        [Fact]
        public void EveryPairSortedIntoItsBoxUnlocksTheNextLevel()
        {
            using (Play play = new Play(2))
            {
                // The loop runs at most 400 steps of 0.25 seconds, 100 seconds in all. It stops as
                // soon as the scene changes, and each pass drags every item that Sort finds ready.
                for (int i = 0; i < 400; i++)
                {
                    play.Do("wait 0.25");
                    if (Application.loadedLevel != 2)
                    {
                        break;
                    }
                    play.PassTutorial();
                    BigOrSmallManager manager = Manager;
                    foreach (Transform item in manager.bigObjects)
                    {
                        Sort(play, item, "bigBox");
                    }
                    foreach (Transform item in manager.smallObjects)
                    {
                        Sort(play, item, "smallBox");
                    }
                }
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level1Unlocked"));
                play.Do("wait 0");
                Assert.True(Play.Find("MapManager").GetComponent<MapManager>().mapsPanel.activeSelf);
                // Count includes the first load, so subtracting one shows the level was never
                // reloaded by a miss.
                Assert.Equal(0, play.Count("scene 2 BigOrSmall") - 1);
            }
        }

        static void Sort(Play play, Transform item, string box)
        {
            // Skips items whose collider is off, whose scale is 0.5 or less, or that lie outside x
            // -9 to 6. It does nothing once the scene has left level 2 partway through a pass.
            if (Application.loadedLevel == 2 && item.GetComponent<Collider2D>().enabled && item.localScale.x > 0.5f && item.position.x > -9 && item.position.x < 6)
            {
                play.Do("drag " + item.name + " " + box);
            }
        }

        [Fact]
        public void TheWrongBoxSendsTheItemBackAndItSlidesOn()
        {
            using (Play play = new Play(2))
            {
                Transform big = Manager.bigObjects[0];
                // Waits until both first items are at x -5.5 or beyond, passing any tutorial on
                // the way.
                while (big.position.x < -5.5f || Manager.smallObjects[0].position.x < -5.5f)
                {
                    play.Do("wait 0.1");
                    play.PassTutorial();
                }
                Vector3 picked = big.position;
                play.Do("drag big0 smallBox", "wait 1");
                // Precision 0 compares the values rounded to whole numbers. One second after the
                // wrong drop, the item must be back within about half a unit of where it was
                // picked up, and it must have moved over a unit right a second after that.
                Assert.Equal(picked.x, big.position.x, 0);
                Assert.Equal(2, big.localScale.x);
                play.Do("wait 1");
                Assert.True(big.position.x > picked.x + 1);
                Assert.Equal(2, Application.loadedLevel);
            }
        }

        [Fact]
        public void AnItemGoingBackIsNotLeftHalfwayByTheNextOne()
        {
            using (Play play = new Play(2, ("BigOrSmall0", 0), ("BigOrSmall1", 0)))
            {
                Transform big = Manager.bigObjects[0];
                while (Manager.bigObjects[1].position.x < -9)
                {
                    play.Do("wait 0.1");
                }
                // big1 is dropped while big0 is still going back from its wrong drop. One second
                // later big0 must have its collider on again and stand at y -2.
                play.Do("drag big0 smallBox", "drag big1 bigBox", "wait 1");
                Assert.True(big.GetComponent<Collider2D>().enabled);
                Assert.Equal(-2, big.position.y);
            }
        }

        [Fact]
        public void ASmallItemInTheWrongBoxFallsOffAndTheNextPairComes()
        {
            using (Play play = new Play(2, ("BigOrSmall0", 0), ("BigOrSmall1", 0)))
            {
                Transform small = Manager.smallObjects[0];
                while (Manager.bigObjects[0].position.x < -9 || small.position.x < -9)
                {
                    play.Do("wait 0.1");
                }
                // The small item is dropped into bigBox 1.1 seconds after big0 is sorted. Ten
                // seconds on, it must be below y -5 with its collider off, and the next pair must
                // stand at y -2.
                play.Do("drag big0 bigBox", "wait 1.1", "drag small0 bigBox", "wait 10");
                Assert.False(small.GetComponent<Collider2D>().enabled);
                Assert.True(small.position.y < -5);
                Assert.Equal(-2, Manager.bigObjects[1].position.y);
                Assert.Equal(-2, Manager.smallObjects[1].position.y);
            }
        }

        [Fact]
        public void TheThirdMissReloadsTheLevel()
        {
            using (Play play = new Play(2))
            {
                Transform first = Manager.bigObjects[0];
                for (int i = 0; i < 100 && play.Count("scene 2 BigOrSmall") < 2; i++)
                {
                    // first is set to null after its single check, so Assert.Null below proves a
                    // missed item was seen falling: over 0.1 units in 0.2 seconds once past x 6
                    // with its collider off.
                    if (first && !first.GetComponent<Collider2D>().enabled && first.position.x > 6)
                    {
                        float y = first.position.y;
                        play.Do("wait 0.2");
                        Assert.True(first.position.y < y - 0.1f);
                        first = null;
                    }
                    play.Do("wait 0.5");
                    play.PassTutorial();
                }
                Assert.Null(first);
                Assert.Equal(2, play.Count("scene 2 BigOrSmall"));
                Assert.Equal(0, PlayerPrefs.GetInt("Level1Unlocked"));
                // The reload must leave time at normal speed, and six seconds in, the new
                // manager's tutorial must not be showing.
                Assert.Equal(1, Time.timeScale);
                play.Do("wait 6");
                Assert.False(Play.Find("BigOrSmallManager").GetComponent<TutorialManager>().IsTutorialActive());
            }
        }
    }
}
