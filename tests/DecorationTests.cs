/*
 * Checks the decorative animations by stepping play time with wait commands and sampling
 * transforms, renderers and colours in between. Covered are the menu balloon, sun and play button,
 * ObjectAnimations modes on sprites built in the test, the twinkling star, the traffic light and
 * car wheels, and the particle-effect helpers.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DecorationTests
    {
        /// <summary>
        /// Builds a sprite at the origin with the given uniform scale and alpha, adds
        /// ObjectAnimations, and lets the caller switch one mode on in the same build step.
        /// </summary>
        static ObjectAnimations Animated(string name, System.Action<ObjectAnimations> mode, float scale = 1, float alpha = 1)
        {
            ObjectAnimations animation = null;
            Engine.Build(() =>
            {
                GameObject go = Make.Sprite(name, null, 0, 0).gameObject;
                go.transform.localScale = new Vector3(scale, scale, 1);
                go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                animation = go.AddComponent<ObjectAnimations>();
                mode(animation);
            });
            return animation;
        }

        [Fact]
        public void TheMenuBalloonSwingsWithinItsBoundsAndTheSunTurns()
        {
            using (Play play = new Play(1))
            {
                Transform balloon = Play.Find("balloon").transform, sun = Play.Find("sun").transform;
                float low = 0, high = 0;
                for (int i = 0; i < 60; i++)
                {
                    play.Do("wait 0.1");
                    low = Mathf.Min(low, balloon.rotation.z);
                    high = Mathf.Max(high, balloon.rotation.z);
                }
                // rotation.z is a quaternion component equal to the sine of half the angle. So
                // 0.02 to 0.027 means the swing peaks between about 2.3 and 3.1 degrees each way.
                Assert.InRange(high, 0.02f, 0.027f);
                Assert.InRange(low, -0.027f, -0.02f);
                // (361 * 5) % 360 is 5, so the sun must end at 5 degrees, compared in whole
                // degrees.
                Assert.Equal((361 * 5) % 360, sun.eulerAngles.z, 0);
            }
        }

        [Fact]
        public void TheOtherModesFadeShrinkGrowAndEnd()
        {
            using (Play play = new Play(1))
            {
                ObjectAnimations fade = Animated("fade", a => a.changeAlpha = true);
                ObjectAnimations shrink = Animated("shrink", a => a.smaller = true);
                ObjectAnimations grow = Animated("grow", a => a.bigger = true, 0.5f);
                ObjectAnimations shrinkFade = Animated("shrinkFade", a => a.smaller_changeAlpha = true);
                ObjectAnimations growFade = Animated("growFade", a => a.bigger_changeAlpha = true, 0.5f, 0);
                ObjectAnimations turnShrink = Animated("turnShrink", a => a.turn_smaller = true);
                ObjectAnimations turnShrinkFade = Animated("turnShrinkFade", a => a.turn_smaller_changeAlpha = true);
                play.Do("wait 0.2");
                // Starting from 0.5, grow reaches 0.7 to 0.8 after 0.2 seconds and exactly 1 by
                // one second.
                Assert.InRange(grow.transform.localScale.x, 0.7f, 0.8f);
                play.Do("wait 0.3");
                // With precision 1 the check is to one decimal: fade has lost about half its alpha
                // by 0.5 seconds.
                Assert.Equal(0.5f, fade.GetComponent<SpriteRenderer>().color.a, 1);
                play.Do("wait 0.5");
                Assert.Equal(1, grow.transform.localScale.x);
                // growFade started at alpha 0 and passes 1 by one second, so that mode does not
                // cap alpha at 1.
                Assert.True(growFade.GetComponent<SpriteRenderer>().color.a > 1);
                Assert.Equal(1, growFade.transform.localScale.x);
                // Unity objects test false once destroyed, so by one second both shrinking modes
                // have destroyed their component or its object.
                Assert.False(shrink);
                Assert.False(shrinkFade);
                play.Do("wait 1");
                Assert.False(turnShrink);
                // turnShrinkFade instead survives to two seconds, switched off with its renderer
                // hidden and its scale and alpha put back to 1.
                Assert.True(turnShrinkFade);
                Assert.False(turnShrinkFade.enabled);
                Assert.False(turnShrinkFade.GetComponent<SpriteRenderer>().enabled);
                Assert.Equal(1, turnShrinkFade.transform.localScale.x);
                Assert.Equal(1, turnShrinkFade.GetComponent<SpriteRenderer>().color.a);
                // fade keeps going below zero alpha. RestartAnim puts alpha back to 1 at once, and
                // the fade then resumes at the same rate, reaching 0.75 after a quarter second.
                Assert.True(fade.GetComponent<SpriteRenderer>().color.a < 0);

                fade.RestartAnim();
                Assert.Equal(1, fade.GetComponent<SpriteRenderer>().color.a);
                play.Do("wait 0.25");
                Assert.Equal(0.75f, fade.GetComponent<SpriteRenderer>().color.a, 1);
            }
        }

        [Fact]
        public void ThePlayButtonPulsesToItsLastScaleAndBack()
        {
            using (Play play = new Play(1))
            {
                Transform button = Play.Find("playButton").transform;
                float most = 0;
                for (int i = 0; i < 40; i++)
                {
                    play.Do("wait 0.1");
                    most = Mathf.Max(most, button.localScale.x);
                }
                // Sampled every 0.1 seconds for four seconds, the peak scale lands between 1.28
                // and 1.3, and the last sample is below that peak.
                Assert.InRange(most, 1.28f, 1.3f);
                Assert.True(button.localScale.x < most);
            }
        }

        [Fact]
        public void TheStarTwinklesEverySecond()
        {
            using (Play play = new Play(6))
            {
                SpriteRenderer star = Play.Find("twinkle").GetComponent<SpriteRenderer>();
                // The star must be lit at 0.9 seconds, dark at 1.1 and lit again at 2.1.
                play.Do("press PassTutorial", "wait 0.9");
                Assert.True(star.enabled);
                play.Do("wait 0.2");
                Assert.False(star.enabled);
                play.Do("wait 1");
                Assert.True(star.enabled);
            }
        }

        [Fact]
        public void TheTrafficLightLightsItsLampsInTurnAndTheCarsWheelsTurnWhileItMoves()
        {
            using (Play play = new Play(7))
            {
                Transform lights = Play.Find("trafficLight").transform;
                // Joins the names of the active lamps with commas, so a single name means only
                // that lamp is lit.
                string Lit() => string.Join(",", Play.Children(lights).Where(l => l.gameObject.activeSelf).Select(l => l.name));
                Assert.Equal("red", Lit());
                play.Do("wait 1.05");
                Assert.Equal("yellow", Lit());
                play.Do("wait 1");
                Assert.Equal("green", Lit());
                play.Do("wait 1");
                Assert.Equal("red", Lit());

                Transform car = Play.Find("FastSlowManager").GetComponent<FastSlowManager>().playerGO.transform.GetChild(0);
                if (car.gameObject.activeSelf)
                {
                    play.Do("press Gas true", "wait 0.1", "press Gas false");
                    float angle = car.GetChild(0).localEulerAngles.z;
                    play.Do("wait 0.1");
                    // Compares wheel 1 now with wheel 0 a tenth of a second earlier. Both wheels
                    // must therefore share an angle and have turned 60 degrees back in that tenth:
                    // a wheel at 30 earlier must now read 330.
                    Assert.Equal((angle + 360 - 60) % 360, car.GetChild(1).localEulerAngles.z, 0);
                }
            }
        }

        [Fact]
        public void TheSplashEffectPlaysAfterAFrameMovesItsPartsAndGoesWhenSpent()
        {
            using (Play play = new Play(0))
            {
                ParticleSystem effect = Play.Find("cfxEffect").GetComponent<ParticleSystem>();
                // The effect already in scene 0 is emitting and alive, while one built with
                // CFX_ShurikenThreadFix stays off until a frame has run.
                Assert.True(effect.enableEmission);
                Assert.True(effect.IsAlive(true));
                Transform camera = Camera.main.transform;
                Vector3 glow = Play.Find("cfxGlow").transform.position, ring = Play.Find("cfxRing").transform.position;
                ParticleSystem another = null;
                Engine.Build(() => another = Make.Object("another").AddComponent<ParticleSystem>().gameObject.AddComponent<CFX_ShurikenThreadFix>().GetComponent<ParticleSystem>());
                Assert.False(another.enableEmission);
                Assert.False(another.IsAlive(true));
                play.Do("wait 0");
                Assert.True(another.enableEmission);
                Assert.True(another.IsAlive(true));
                float spin = Play.Find("cfxSparks").transform.eulerAngles.y;
                Assert.InRange(spin, 0, 360);
                play.Do("wait 0.5");
                Assert.NotEqual(glow, Play.Find("cfxGlow").transform.position);
                // After half a second the glow has moved, and the ring has travelled 14.5 to 16
                // units. The camera stays 10 units from the origin but is off x 0.
                Assert.InRange(Vector3.Distance(ring, Play.Find("cfxRing").transform.position), 14.5f, 16);
                Assert.Equal(10, camera.position.magnitude, 3);
                Assert.NotEqual(0, camera.position.x);
                play.Do("wait 1");
                Assert.False(Play.Find("cfxEffect"));
            }
        }

        [Fact]
        public void AnEffectThatOnlyDeactivatesIsKeptHidden()
        {
            using (Play play = new Play(1))
            {
                GameObject effect = null;
                Engine.Build(() =>
                {
                    effect = Make.Object("effect");
                    effect.AddComponent<ParticleSystem>();
                    effect.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
                });
                play.Do("wait 0.6");
                // With OnlyDeactivate set, the object is switched off by 0.6 seconds but not
                // destroyed.
                Assert.False(effect.activeSelf);
                Assert.True(effect);
            }
        }
    }
}
