/*
 * Drives the menu scene, its map and the splash-to-menu hand-off through Play. Tests seeded with
 * main set to 1 act on the map 2.1 s in without pressing play. The others go through the timed
 * play button first. The tests cover settings that persist in PlayerPrefs across a Game.Start
 * reload, level locks, map dragging and pinch zoom, the Back reload, and where the car returns
 * after levels 8 and 9. The last test checks that only one SoundAndMusic survives a scene change.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Looked up on every read, so after Game.Start or a reload the test reaches the new
        /// scene's MapManager.
        /// </summary>
        static MapManager Map
        {
            get { return Play.Find("MapManager").GetComponent<MapManager>(); }
        }

        [Fact]
        public void PlayButtonSlidesInForFiveSecondsThenLeavesForTheMapWithTheCameraFlyIn()
        {
            using (Play play = new Play(1))
            {
                // A tap at 4.5 s plays no start sound, while one at 5.1 s does, so the button
                // responds only after about five seconds.
                play.Do("wait 4.5", "tap playButton");
                Assert.DoesNotContain("sound 4-start", play.Output);
                play.Do("wait 0.6", "tap playButton");
                Assert.Contains("sound 4-start", play.Output);
                // Right after the tap the button is still at x 0; 2.1 s later it has slid to x 16.
                Assert.Equal(0, Map.playButton.transform.position.x, 2);
                play.Do("wait 2.1");
                Assert.Equal(16, Map.playButton.transform.position.x, 2);
                // The maps panel is still off 3.8 s after the tap and on at 4.1 s, when the main
                // panel is off.
                play.Do("wait 1.7");
                Assert.False(Map.mapsPanel.activeSelf);
                play.Do("wait 0.3");
                Assert.True(Map.mapsPanel.activeSelf);
                Assert.False(Map.mainPanel.activeSelf);
                play.Do("wait 2.1");
                // About 6.2 s after the tap, the camera is zoomed to orthographic size 7.68 and
                // lined up with the car's x.
                Assert.Equal(7.68f, Map.mainCam.GetComponent<Camera>().orthographicSize, 2);
                Assert.Equal(Map.Car.transform.position.x, Map.mainCam.transform.position.x, 2);
            }
        }

        [Fact]
        public void SettingsOpenBeforePlayAndSwitchMusicAndSoundForGood()
        {
            using (Play play = new Play(1))
            {
                play.Do("wait 0.1", "press OpenSettings");
                Assert.True(Map.settingsPanel.activeSelf);
                Assert.False(Map.playButton.activeSelf);
                AudioSource music = Play.Find("MusicManager").GetComponent<AudioSource>();
                Assert.True(music.isPlaying);
                // Switching both off clears both managers' flags, stores 0 under Music and Sound,
                // and shows the unselected bar sprite.
                play.Do("press ChangeMusic", "press ChangeSound");
                Assert.False(music.isPlaying);
                Assert.False(Play.Find("SoundManager").GetComponent<SoundManager>().isSoundActive);
                Assert.False(Play.Find("OtherSoundManager").GetComponent<OtherSounds>().isSoundActive);
                Assert.Equal(0, PlayerPrefs.GetInt("Music"));
                Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
                Assert.Same(Map.barNotSelected, Map.musicBar.sprite);
                play.Do("press CloseSettings");
                Assert.False(Map.settingsPanel.activeSelf);
                Assert.True(Map.playButton.activeSelf);

                // Play clears PlayerPrefs only in its constructor, so this reload keeps the stored
                // 0s, and music must stay silent.
                Game.Start(1);
                play.Do("wait 0.1");
                Assert.False(Play.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
                Assert.Same(Map.barNotSelected, Map.soundBar.sprite);
                // A second ChangeMusic turns the music back on, stores 1 and shows the selected
                // sprite.
                play.Do("press OpenSettings", "press ChangeMusic");
                Assert.True(Play.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
                Assert.Equal(1, PlayerPrefs.GetInt("Music"));
                Assert.Same(Map.barSelected, Map.musicBar.sprite);
            }
        }

        [Fact]
        public void SettingsDoNotOpenOncePlayIsPressed()
        {
            using (Play play = new Play(1))
            {
                // Once play has been tapped at 5.1 s, OpenSettings leaves the panel closed.
                play.Do("wait 5.1", "tap playButton", "press OpenSettings");
                Assert.False(Map.settingsPanel.activeSelf);
            }
        }

        [Fact]
        public void OnlyUnlockedLevelsShowAndPlayThroughTheCarAndTheLoadingScreen()
        {
            using (Play play = new Play(1, ("main", 1), ("Level3Unlocked", 1)))
            {
                play.Do("wait 2.1");
                // Grandchild (1,1) of a map entry is shown for map 3, whose level is unlocked, and
                // hidden for map 2, whose level is not.
                Assert.True(Map.maps[3].transform.GetChild(1).GetChild(1).gameObject.activeSelf);
                Assert.False(Map.maps[3].transform.GetChild(1).GetChild(0).gameObject.activeSelf);
                Assert.False(Map.maps[2].transform.GetChild(1).GetChild(1).gameObject.activeSelf);
                // A tap on locked Level2 plays no click and loads nothing in 3 s.
                play.Do("tap Level2", "wait 3");
                Assert.Equal(0, play.Count("sound 24-click"));
                Assert.Equal(1, Application.loadedLevel);

                Vector3 start = Map.Car.transform.position;
                // Level3 moves the car within a second, and 10 s after the tap scene 5 is loaded
                // with currentLevel stored as 3.
                play.Do("tap Level3", "wait 1");
                Assert.NotEqual(start, Map.Car.transform.position);
                play.Do("wait 9");
                Assert.Equal(5, Application.loadedLevel);
                Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
            }
        }

        [Fact]
        public void DragPansTheMapWithoutTappingAndPinchZoomsWithinSixToTen()
        {
            using (Play play = new Play(1, ("main", 1)))
            {
                play.Do("wait 2.1");
                Camera camera = Map.mainCam.GetComponent<Camera>();
                float x = camera.transform.position.x;
                // A 340 px drag to the right moves the camera left by 340 / 250 = 1.36 units, so
                // one unit per 250 px. The drag also loads no level and plays no click.
                play.Do("down 960 540", "move 1100 540", "move 1300 540", "up", "wait 3");
                Assert.Equal(x - 340 / 250f, camera.transform.position.x, 2);
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(0, play.Count("sound 24-click"));

                // Starting from 7.68, pinch 100 zooms in, pinch 2000 stops at the lower bound 6,
                // and pinch -3000 stops at the upper bound 10.
                play.Do("pinch 100");
                Assert.True(camera.orthographicSize < 7.68f);
                play.Do("pinch 2000");
                Assert.Equal(6, camera.orthographicSize);
                play.Do("pinch -3000");
                Assert.Equal(10, camera.orthographicSize);
            }
        }

        [Fact]
        public void BackReloadsTheMenu()
        {
            using (Play play = new Play(1, ("main", 1)))
            {
                play.Do("wait 2.1", "press Back", "wait 2.1");
                // The "scene 1 Menu" line shows once for the start and once for the reload.
                Assert.Equal(2, play.Count("scene 1 Menu"));
            }
        }

        [Fact]
        public void LevelsEightAndNineStoreTheCarsPlaceForTheirReturn()
        {
            using (Play play = new Play(1, ("main", 1), ("currentLevel", 7), ("Level8Unlocked", 1), ("Level9Unlocked", 1)))
            {
                // Level8 loads scene 11 and stores currentLevel 8.
                play.Do("wait 2.1", "tap Level8", "wait 6");
                Assert.Equal(11, Application.loadedLevel);
                Assert.Equal(8, PlayerPrefs.GetInt("currentLevel"));

                // main is set again before each restart, so the new menu opens on the map as in
                // the other seeded tests.
                PlayerPrefs.SetInt("main", 1);
                Game.Start(1);
                play.Do("wait 2.1");
                // levels is zero-based, so levels[7] is level 8, and its child 2 is where the car
                // comes back.
                Assert.Equal(Map.levels[7].GetChild(2).position, Map.Car.transform.position);
                play.Do("tap Level9", "wait 6");
                // Level9 loads scene 12 but stores currentLevel 10.
                Assert.Equal(12, Application.loadedLevel);
                Assert.Equal(10, PlayerPrefs.GetInt("currentLevel"));

                PlayerPrefs.SetInt("main", 1);
                Game.Start(1);
                play.Do("wait 2.1");
                Vector3 place = Map.levels[8].GetChild(2).position;
                Assert.Equal(place, Map.Car.transform.position);
                // The car already stands at level 9's spot, so the tap leaves it in place and the
                // scene still loads within 2.5 s.
                play.Do("tap Level9", "wait 0.5");
                Assert.Equal(place, Map.Car.transform.position);
                play.Do("wait 2");
                Assert.Equal(12, Application.loadedLevel);
            }
        }

        [Fact]
        public void SoundAndMusicAreKeptOnceAcrossScenes()
        {
            using (Play play = new Play(0))
            {
                SoundManager sounds = Play.Find("SoundManager").GetComponent<SoundManager>();
                play.Do("wait 2.4");
                Assert.Equal(1, Application.loadedLevel);
                // A second persistent SoundAndMusic is built after the menu has loaded; 0.1 s
                // later only one object of that name is left.
                Engine.Build(() => Make.Object("SoundAndMusic").AddComponent<SoundAndMusic>().isPersistant = true);
                play.Do("wait 0.1");
                Assert.Single(Engine.Objects, o => o.name == "SoundAndMusic");
                // The SoundManager is the one from the splash scene, and its parent holds
                // SoundAndMusic.instance.
                Assert.Same(sounds, Play.Find("SoundManager").GetComponent<SoundManager>());
                Assert.Same(sounds.transform.parent.GetComponent<SoundAndMusic>(), SoundAndMusic.instance);
            }
        }
    }
}
