/*
 * Drives scenes 10, 11 and 12 through Play. In scene 10, screen swipes move the player between
 * fixed spots, and four parts placed open the exit to scene 11. In scene 11 a runner jumps over
 * obstacles spaced 10 units apart. Each hit cools the hot bar, a warm pickup adds to it, and an
 * empty bar reloads the level. In scene 12, shoes and gloves are dragged onto characters who each
 * want one of each. An item given to the wrong character goes back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MoreTests
    {

        /// <summary>
        /// Presses at screen centre (960, 540), moves by dx, dy and releases, then waits 1.1 s so
        /// the move ends before the next step.
        /// </summary>
        static void Swipe(Play play, int dx, int dy)
        {
            play.Do("down 960 540", "move " + (960 + dx) + " " + (540 + dy), "up", "wait 1.1");
        }

        [Fact]
        public void FourPartsOpenTheExitToTheNextScene()
        {
            using (Play play = new Play(10))
            {
                play.PassTutorial();
                Transform player = Play.Find("Player").transform;
                Swipe(play, 0, 200);
                // The player starts at (-9, -3, 0) and is still there after the up swipe.
                Assert.Equal(new Vector3(-9, -3, 0), player.position);
                // Seven right swipes with a slight upward drift take x from -9 to 9, and four
                // "place" sounds play on the way.
                for (int i = 0; i < 7; i++)
                {
                    Swipe(play, 200, 30);
                }
                Assert.Equal(new Vector3(9, -3, 0), player.position);
                // localScale.x is 0.4 while facing right and -0.4 after swiping left.
                Assert.Equal(-0.4f, -player.localScale.x);
                Assert.Equal(4, play.Count("sound 3-place"));
                for (int i = 0; i < 6; i++)
                {
                    Swipe(play, -200, 0);
                }
                Assert.Equal(-0.4f, player.localScale.x);
                // A mostly downward swipe with 10 px of drift counts as down and returns the
                // player to the start.
                Swipe(play, 10, -200);
                Assert.Equal(new Vector3(-9, -3, 0), player.position);
                Swipe(play, 0, 200);
                play.Do("wait 1");
                // An up swipe at the start, once all four parts are placed, leads to scene 11
                // within 2.1 s.
                Assert.Equal(11, Application.loadedLevel);
            }
        }

        [Fact]
        public void AShortSwipeDoesNotMoveAndTheExitStaysShutBeforeFourParts()
        {
            using (Play play = new Play(10))
            {
                play.PassTutorial();
                Transform player = Play.Find("Player").transform;
                // A 90 px swipe leaves the player where it was.
                Swipe(play, 90, 0);
                Assert.Equal(new Vector3(-9, -3, 0), player.position);
                Swipe(play, 200, 0);
                Swipe(play, -200, 0);
                Swipe(play, 0, 200);
                play.Do("wait 2.5");
                // With no parts placed the up swipe loads nothing, even after 2.5 s more.
                Assert.Equal(10, Application.loadedLevel);
                Assert.Equal(new Vector3(-9, -3, 0), player.position);
            }
        }

        /// <summary>
        /// Runs in 0.05 s ticks for up to 3000 ticks (150 s) while scene 11 is loaded and the level
        /// has not yet reloaded. A second "scene 11 HotCold" line marks a reload.
        /// </summary>
        static void Run(Play play, bool jump)
        {
            HotColdManager manager = Play.Find("HotColdManager").GetComponent<HotColdManager>();
            Transform player = manager.playerRigidbody.transform;
            for (int i = 0; i < 3000 && Application.loadedLevel == 11 && play.Count("scene 11 HotCold") == 1; i++)
            {
                play.Do("wait 0.05");
                play.PassTutorial();
                // Obstacles sit at x = 15 + 10n for n 0..9; a player at x 12.5 is 2.5 short of x
                // 15, inside the 2.2 to 2.8 window, so Jump is pressed.
                if (jump && Application.loadedLevel == 11 && Enumerable.Range(0, 10).Select(n => 15 + 10 * n - player.position.x).Any(d => d > 2.2f && d < 2.8f))
                {
                    play.Do("press Jump");
                }
            }
        }

        [Fact]
        public void JumpingEveryObstacleToTheEndUnlocksTheNextLevel()
        {
            using (Play play = new Play(11))
            {
                Run(play, true);
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level9Unlocked"));
                // No "cold" sound means no obstacle was hit, and exactly one "win" sound plays.
                Assert.Equal(0, play.Count("sound 14-cold"));
                Assert.Equal(1, play.Count("sound 16-win"));
            }
        }

        [Fact]
        public void EveryObstacleCoolsThePlayerAndAnEmptyBarReloadsTheLevel()
        {
            using (Play play = new Play(11))
            {
                HotColdManager manager = Play.Find("HotColdManager").GetComponent<HotColdManager>();
                // The tutorial is passed without checking it, then the player runs into the first
                // obstacle.
                play.Do("press PassTutorial", "wait 4");
                Assert.Equal(1, play.Count("sound 14-cold"));
                // The expected fill is 0.9 - 0.02 = 0.88, compared to two decimals.
                Assert.Equal(0.9f - 0.0001f * 200, manager.hotBar.fillAmount, 2);
                Run(play, false);
                // Without jumping, at least nine hits play, the level reloads once, and nothing is
                // unlocked.
                Assert.True(play.Count("sound 14-cold") >= 9);
                Assert.Equal(2, play.Count("scene 11 HotCold"));
                Assert.Equal(0, PlayerPrefs.GetInt("Level9Unlocked"));
            }
        }

        [Fact]
        public void AWarmPickupAddsWarmthAndAJumpNeedsTheGround()
        {
            using (Play play = new Play(11))
            {
                HotColdManager manager = Play.Find("HotColdManager").GetComponent<HotColdManager>();
                Transform player = manager.playerRigidbody.transform;
                play.Do("press PassTutorial");
                // The player walks until it is within 2.8 units of the pickup at x 20.
                while (20 - player.position.x > 2.8f)
                {
                    play.Do("wait 0.05");
                }
                float warmth = manager.hotBar.fillAmount;
                // The second Jump comes 0.2 s after the first, while the player is in the air.
                play.Do("press Jump", "wait 0.2", "press Jump", "wait 1.2");
                // Assert.False on a GameObject uses Unity's bool conversion, so micro0 must no
                // longer be found.
                Assert.False(Play.Find("micro0"));
                // The fill rises by 0.1 and drops by 0.007, compared to two decimals.
                Assert.Equal(warmth + 0.1f - 0.0001f * 70, manager.hotBar.fillAmount, 2);
                Assert.Equal(1, play.Count("sound 15-warm"));
                // The player stays below y 2.6, so the airborne Jump added no height.
                Assert.True(player.position.y < 2.6f);
            }
        }

        [Fact]
        public void EveryCharacterDressedAsWantedUnlocksTheNextLevel()
        {
            using (Play play = new Play(12))
            {
                play.PassTutorial();
                for (int i = 0; i < 4; i++)
                {
                    TekCiftCharacter character = Play.Find("Character" + i).GetComponent<TekCiftCharacter>();
                    // The names follow the wanted index; for example shoeChosen 2 and gloveChosen
                    // 1 drag "a2" and "e1".
                    play.Do("drag a" + character.shoeChosen + " Character" + i, "drag e" + character.gloveChosen + " Character" + i);
                    // Child 2 holds the shoes and child 3 the gloves; the one at the wanted index
                    // must now be shown.
                    Assert.True(character.transform.GetChild(2).GetChild(character.shoeChosen).gameObject.activeSelf);
                    Assert.True(character.transform.GetChild(3).GetChild(character.gloveChosen).gameObject.activeSelf);
                }
                // This keeps sound lines numbered 20 to 29 or 13 and drops 24, then reads the
                // number before the dash. The order 21, 22, 23, 13 must occur twice.
                Assert.Equal(new[] { 21, 22, 23, 13, 21, 22, 23, 13 }, play.Output.Split('\n').Where(l => l.StartsWith("sound 2") || l.StartsWith("sound 13"))
                    .Where(l => !l.StartsWith("sound 24")).Select(l => int.Parse(l.Split(' ', '-')[1])));
                // Once everyone is dressed, no entry in positions has a Collider2D left among its
                // children.
                Assert.DoesNotContain(Play.Find("TekCiftManager").GetComponent<TekCiftManager>().positions, p => p.GetComponentsInChildren<Collider2D>().Any());
                // At 0.9 s the scene is still 12; 3.2 s after the last drag the menu is loaded
                // with Level10Unlocked set.
                play.Do("wait 0.9");
                Assert.Equal(12, Application.loadedLevel);
                play.Do("wait 2.3");
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level10Unlocked"));
            }
        }

        [Fact]
        public void AnItemGivenToSomeoneWhoDoesNotWantItGoesBack()
        {
            using (Play play = new Play(12))
            {
                play.PassTutorial();
                TekCiftCharacter first = Play.Find("Character0").GetComponent<TekCiftCharacter>();
                string item = "a" + first.shoeChosen;
                // This takes the first of Character1..3 who wants a different shoe than
                // Character0, or "slot0" if all want the same.
                string other = Enumerable.Range(1, 3).Select(i => Play.Find("Character" + i).GetComponent<TekCiftCharacter>())
                    .FirstOrDefault(c => c.shoeChosen != first.shoeChosen)?.name ?? "slot0";
                GameObject shoe = Play.Find(item);
                Vector3 place = shoe.transform.position;
                play.Do("drag " + item + " " + other, "wait 1.1");
                // After 1.1 s the shoe is back where it started and still shown.
                Assert.Equal(place, shoe.transform.position);
                Assert.True(shoe.activeSelf);
                // After a drop on slot7, giving the shoe to Character0 hides it, and GetShoe then
                // reads -5.
                play.Do("drag " + item + " slot7", "wait 1.1", "drag " + item + " Character0");
                Assert.False(shoe.activeSelf);
                Assert.Equal(-5, first.GetShoe());
            }
        }
    }
}
