/*
 * Drives scene 3, where the player walks toward short and tall obstacles and the screen is tapped
 * to jump. Run is the full-run test: it answers tutorials, finds the next obstacle ahead and taps
 * once or twice as the obstacle's height needs, so the level ends with no "hit" sound and Level2
 * unlocked. The second test never jumps. After four hits it checks the energy bar and counter,
 * then waits for the fifth hit to reload the scene with nothing unlocked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TallOrShortTests
    {
        /// <summary>
        /// Jumps once before a short obstacle and twice before a tall one, as a player would.
        /// Returns how far ahead of the player the first tutorial shown points.
        /// </summary>
        static float Run(Play play, float seconds)
        {
            TallOrShortManager manager = Play.Find("TallOrShortManager").GetComponent<TallOrShortManager>();
            TutorialManager tutorials = manager.GetComponent<TutorialManager>();
            // NaN means not measured yet; only the first tick with an active tutorial sets it.
            float lead = float.NaN;
            Transform player = manager.player;
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            bool again = false;
            // seconds * 60 steps of 0.01 s each, so Run(play, 120) covers 7200 steps, which is 72
            // s of game time.
            for (int frame = 0; frame < seconds * 60 && Application.loadedLevel == 3; frame++)
            {
                play.Do("wait 0.01");
                if (Application.loadedLevel != 3)
                {
                    break;
                }
                if (float.IsNaN(lead) && tutorials.IsTutorialActive())
                {
                    lead = tutorials.tutorialIndicator.transform.position.x - player.position.x;
                }
                play.PassTutorial();
                // The nearest obstacle by x, from both parents, that is at most 0.3 units behind
                // the player.
                Transform next = Play.Children(manager.shortObstaclesParent).Concat(Play.Children(manager.longObstaclesParent))
                    .Where(o => o.position.x - player.position.x > -0.3f).OrderBy(o => o.position.x).FirstOrDefault();
                // The player counts as grounded when its vertical speed is exactly 0 and y is
                // under 0.6.
                bool grounded = body.velocity.y == 0 && player.position.y < 0.6f;
                bool tall = next != null && next.parent == manager.longObstaclesParent;
                // A tall obstacle triggers the first tap from 7 units away, a short one from 3.5;
                // after a tall one, again arms a second tap.
                if (next != null && grounded && next.position.x - player.position.x <= (tall ? 7 : 3.5f))
                {
                    play.Do("down 960 540", "up");
                    again = tall;
                }
                else if (again && body.velocity.y <= 0 && !grounded)
                {
                    play.Do("down 960 540", "up");
                    again = false;
                }
            }
            return lead;
        }

        [Fact]
        public void FifteenObstaclesClearedUnlockTheNextLevel()
        {
            using (Play play = new Play(3))
            {
                Assert.True(Run(play, 120) > 0);
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level2Unlocked"));
                Assert.Equal(0, play.Count("sound 19-hit"));
            }
        }

        [Fact]
        public void TheFifthHitReloadsTheLevel()
        {
            using (Play play = new Play(3))
            {
                PlayerWalk walk = Play.Find("player").GetComponent<PlayerWalk>();
                for (int i = 0; i < 400 && play.Count("sound 19-hit") < 4; i++)
                {
                    play.Do("wait 0.1");
                    play.PassTutorial();
                }
                // After four hits the bar is at 0.2, compared to three decimals, and the counter
                // still shows 0.
                Assert.Equal(0.2f, walk.energyBar.fillAmount, 3);
                Assert.Equal("0", Play.Find("counter").GetComponent<UnityEngine.UI.Text>().text);
                // This waits up to 10 s more for a second "scene 3 TallOrShort" line, which marks
                // the reload.
                for (int i = 0; i < 100 && play.Count("scene 3 TallOrShort") < 2; i++)
                {
                    play.Do("wait 0.1");
                    play.PassTutorial();
                }
                Assert.Equal(2, play.Count("scene 3 TallOrShort"));
                Assert.Equal(0, PlayerPrefs.GetInt("Level2Unlocked"));
            }
        }
    }
}
