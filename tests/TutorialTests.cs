/*
 * Plays scripted scenes through Play and checks how TutorialManager behaves. A drag tutorial
 * pauses time and slides its indicator along the line from a clothing item to the basket, a mix
 * tutorial circles its target, and a text tutorial shows only its panel. Commands are strings
 * given to play.Do, and objects are found by their scene names.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        [Fact]
        public void ADragTutorialFreezesTimeAndLeadsTheIndicatorToItsTargetUntilPassed()
        {
            using (Play play = new Play(5))
            {
                play.Do("wait 0.1");
                TutorialManager tutorials = Play.Find("DirtyCleanManager").GetComponent<TutorialManager>();
                Vector3 from = Play.Find("corapD").transform.position, to = Play.Find("dirtyBasket").transform.position;
                Assert.Equal(0, Time.timeScale);
                Assert.True(tutorials.TutorialPanel.activeSelf);
                Assert.Equal("Dirty clothes go in the dirty basket", tutorials.TutorialText.text);
                Vector3[] seen = new Vector3[30];
                for (int i = 0; i < seen.Length; i++)
                {
                    play.Do("wait 0.1");
                    seen[i] = tutorials.tutorialIndicator.transform.position;
                }
                // The distances to both ends minus the segment length is zero only for points on
                // the segment, so every sampled position must lie between from and to, to three
                // decimals.
                Assert.All(seen, p => Assert.Equal(0, Vector3.Distance(p, from) + Vector3.Distance(p, to) - Vector3.Distance(from, to), 3));
                Assert.Contains(seen, p => p == to);
                // The indicator must reach the target exactly and must also be seen midway, more
                // than 0.5 units from both ends.
                Assert.Contains(seen, p => Vector3.Distance(p, from) > 0.5f && Vector3.Distance(p, to) > 0.5f);
                play.Do("drag corapD dirtyBasket");
                // The drag does not move the item while the tutorial is up.
                Assert.Equal(from, Play.Find("corapD").transform.position);
                play.Do("press PassTutorial");
                Assert.Equal(1, Time.timeScale);
                Assert.False(tutorials.TutorialPanel.activeSelf);
                Assert.False(tutorials.tutorialIndicator.activeSelf);
                play.Do("wait 1.1");
                // The item reaches the basket only after the tutorial is passed and over a second
                // of game time has run.
                Assert.Equal(to, Play.Find("corapD").transform.position);
            }
        }

        [Fact]
        public void AMixTutorialCirclesItsTargetAndATextOneShowsNoIndicator()
        {
            using (Play play = new Play(5))
            {
                play.Do("wait 0.1", "press PassTutorial", "press ShowTutorial 4");
                TutorialManager tutorials = Play.Find("DirtyCleanManager").GetComponent<TutorialManager>();
                Transform indicator = tutorials.tutorialIndicator.transform;
                Vector3 centre = tutorials.tutorials[4].Target.position;
                Vector3 start = indicator.position;
                // The indicator starts 1.5 units from the target, checked to two decimals.
                Assert.Equal(1.5f, Vector3.Distance(start, centre), 2);
                play.Do("wait 1");
                Assert.Equal(1.5f, Vector3.Distance(indicator.position, centre), 2);
                // It is still 1.5 units out but further left, so it moves around the circle rather
                // than standing still.
                Assert.True(indicator.position.x < start.x - 0.05f);

                play.Do("press PassTutorial", "press ShowTutorial 1");
                Assert.True(tutorials.TutorialPanel.activeSelf);
                // This tutorial shows its panel and pauses time but keeps the indicator hidden.
                Assert.False(indicator.gameObject.activeSelf);
                Assert.Equal(0, Time.timeScale);
            }
        }
    }
}
