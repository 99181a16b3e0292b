/*
 * Drives three sorting scenes through Play. Scene 6 has day and night items dropped on their half
 * of a wheel. In scene 8 each arriving thing is tapped into its barrel. Scene 9 has shapes dragged
 * into sockets. Correct drops must snap into place, count up and finally unlock the next level,
 * while wrong drops, empty space or stray taps leave things where they were.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SortingTests
    {

        [Fact]
        public void EveryItemOnItsHalfOfTheWheelUnlocksTheNextLevel()
        {
            using (Play play = new Play(6))
            {
                GeceGunduzManager manager = Play.Find("GeceGunduzManager").GetComponent<GeceGunduzManager>();
                // Taken before any drag, because a placed item leaves the shelf (its parent
                // becomes null).
                Transform[] items = Play.Children(Play.Find("shelf").transform);
                for (int i = 0; i < items.Length; i++)
                {
                    play.PassTutorial();
                    // Items tagged NightObject go to Night, and all others to Day.
                    play.Do("drag " + items[i].name + (items[i].tag == "NightObject" ? " Night" : " Day"), "wait 1.1");
                    if (i < items.Length - 1)
                    {
                        Assert.Null(items[i].parent);
                        // The i-th item placed lands on positions[i] at x scale 1.471; this is
                        // checked for every item but the last.
                        Assert.Equal(manager.positions[i].position, items[i].position);
                        Assert.Equal(1.471f, items[i].localScale.x, 3);
                    }
                }
                // 2.1 s after the last drop the menu is loaded with Level5Unlocked set.
                play.Do("wait 2.1");
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level5Unlocked"));
            }
        }

        [Fact]
        public void AnItemOnTheOtherHalfOrInEmptySpaceGoesBackToTheShelf()
        {
            using (Play play = new Play(6))
            {
                play.PassTutorial();
                Transform owl = Play.Find("owl").transform;
                Vector3 shelf = owl.position;
                // The owl dropped on Day returns to its shelf position.
                play.Do("drag owl Day", "wait 1.1");
                Assert.Equal(shelf, owl.position);
                // Drops on startPos or on another item also send it back, still parented, at scale
                // 1.
                play.Do("drag owl startPos", "drag owl bird", "wait 1.1");
                Assert.Equal(shelf, owl.position);
                Assert.NotNull(owl.parent);
                Assert.Equal(1, owl.localScale.x);
            }
        }

        [Fact]
        public void ATapWhileAnItemGoesToItsPlaceIsNotAnotherDrop()
        {
            using (Play play = new Play(6, ("GeceGunduz0", 0), ("GeceGunduz1", 0)))
            {
                GeceGunduzManager manager = Play.Find("GeceGunduzManager").GetComponent<GeceGunduzManager>();
                Transform owl = Play.Find("owl").transform, bird = Play.Find("bird").transform;
                // A tap on Day during the owl's move, and a bare press at (960, 300) during the
                // bird's, must not count as drops; the owl ends on slot 0 and the bird on slot 1.
                play.Do("drag owl Night", "tap Day", "wait 1.1", "drag bird Day", "down 960 300", "up", "wait 1.1");
                Assert.Equal(manager.positions[0].position, owl.position);
                Assert.Equal(1.471f, owl.localScale.x, 3);
                Assert.Equal(manager.positions[1].position, bird.position);
                Assert.Equal(1.471f, bird.localScale.x, 3);
            }
        }

        [Fact]
        public void EachThingTappedIntoItsBarrelUnlocksTheNextLevel()
        {
            using (Play play = new Play(8))
            {
                FullEmptyManager manager = Play.Find("FullEmptyManager").GetComponent<FullEmptyManager>();
                int answered = 0;
                // Up to 300 ticks (30 s); a barrel is tapped only once the thing has reached
                // endPos.
                for (int i = 0; i < 300 && Application.loadedLevel == 8; i++)
                {
                    play.Do("wait 0.1");
                    play.PassTutorial();
                    if (Application.loadedLevel == 8 && manager.objectToSpawn != null && manager.objectToSpawn.transform.position == manager.endPos.position)
                    {
                        play.Do("wait 0.1");
                        play.PassTutorial();
                        // objectInHand 1 is answered with emptyBarrel and any other value with
                        // fullBarrel, then 2.1 s pass before the counter is read.
                        play.Do("tap " + (manager.objectInHand == 1 ? "emptyBarrel" : "fullBarrel"), "wait 2.1");
                        Assert.Equal((++answered).ToString(), manager.counterText.text);
                    }
                }
                // Six answers end the level with no error sound.
                Assert.Equal(6, answered);
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level7Unlocked"));
                Assert.Equal(0, play.Count("sound 25-error"));
            }
        }

        [Fact]
        public void TheOtherBarrelSoundsTheErrorAndKeepsTheThing()
        {
            using (Play play = new Play(8))
            {
                FullEmptyManager manager = Play.Find("FullEmptyManager").GetComponent<FullEmptyManager>();
                play.Do("wait 3.1");
                play.PassTutorial();
                GameObject thing = manager.objectToSpawn;
                // The barrel chosen here is the opposite of the one the first test taps for the
                // same objectInHand.
                play.Do("tap " + (manager.objectInHand == 1 ? "fullBarrel" : "emptyBarrel"), "wait 2.1");
                Assert.Equal(1, play.Count("sound 25-error"));
                // The same thing stays at endPos and the counter stays 0.
                Assert.Same(thing, manager.objectToSpawn);
                Assert.Equal(manager.endPos.position, thing.transform.position);
                Assert.Equal("0", manager.counterText.text);
            }
        }

        [Fact]
        public void EveryShapeInItsSocketUnlocksTheNextLevel()
        {
            using (Play play = new Play(9))
            {
                play.PassTutorial();
                foreach (string shape in new[] { "circle", "square", "triangle", "star" })
                {
                    play.Do("drag " + shape + " " + shape + "Socket", "wait 1.1");
                    // Each shape snaps to its socket's position with z rotation 0.
                    Assert.Equal(Play.Find(shape + "Socket").transform.position, Play.Find(shape).transform.position);
                    Assert.Equal(0, Play.Find(shape).transform.localEulerAngles.z, 3);
                }
                // At 1.8 s after the last drop the scene is still 9; 2.3 s later the menu is
                // loaded with Level8Unlocked set.
                play.Do("wait 1.8");
                Assert.Equal(9, Application.loadedLevel);
                play.Do("wait 2.3");
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level8Unlocked"));
            }
        }

        [Fact]
        public void AShapeOnAnotherSocketOrInEmptySpaceGoesBack()
        {
            using (Play play = new Play(9))
            {
                play.PassTutorial();
                Transform circle = Play.Find("circle").transform;
                Vector3 place = circle.position;
                // The circle starts on one of PuzzleManager's positions.
                Assert.Contains(Play.Find("PuzzleManager").GetComponent<PuzzleManager>().positions, p => p.position == place);
                play.Do("drag circle squareSocket", "wait 1.1");
                Assert.Equal(place, circle.position);
                // A press on empty screen at (960, 1000), then a drop on tutorialPanel, still
                // leaves the circle at its place, and no "place" sound plays.
                play.Do("down 960 1000", "up", "drag circle tutorialPanel", "wait 1.1");
                Assert.Equal(place, circle.position);
                Assert.Equal(0, play.Count("sound 3-place"));
            }
        }
    }
}
