/*
 * Builds scene 1 for MapManager and fills in its fields. It makes two cameras of orthographic size
 * 12, the canvas, the mask and the loading screen. It adds the main panel with the play and
 * setting buttons and the car, the settings panel with the music and sound bars, and the maps
 * panel. The settings panel, maps panel and back button start inactive, so the main panel shows
 * first. Each level button carries the tag Button and a TypeHolder holding its index, and the
 * roads between the buttons are stored in levels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Scene 1: the title with its play and settings buttons, the settings panel, and the map of
        /// ten level buttons joined by nine waypoint sets.
        /// </summary>
        static void Menu()
        {
            GameObject manager = Make.Object("MapManager");
            MapManager map = manager.AddComponent<MapManager>();
            map.orthoZoomSpeed = 1;

            Camera main = Make.Camera();
            main.orthographicSize = 12;
            map.mainCam = main.gameObject;
            map.secondCam = Make.Object("secondCam", null, 0, 0);
            // Make.Object placed it at z 0, so it is moved to z -10 like the main camera.
            map.secondCam.transform.position = new Vector3(0, 0, -10);
            map.secondCam.AddComponent<Camera>().orthographicSize = 12;
            map.mainCanvas = Make.Object("mainCanvas").AddComponent<Canvas>();
            map.mask2 = Make.Sprite("mask2", null, 0, 0).gameObject;
            map.loadingPanel = Make.Loading();

            map.mainPanel = Make.Object("mainPanel");
            map.playButton = Make.Sprite("playButton", map.mainPanel.transform, -16, -4).gameObject;
            map.playButton.tag = "MainButton";
            // The play button's box starts disabled. Its Animator and a ScalePingPong with LastPos
            // 1.5 are added after the box.
            Make.Box(map.playButton, 4, 2).enabled = false;
            map.playButton.AddComponent<Animator>();
            map.playButton.AddComponent<ScalePingPong>().LastPos = new Vector3(1.5f, 1.5f, 1);
            map.settingButton = Make.Sprite("settingButton", map.mainPanel.transform, 10, 5).gameObject;
            map.araba = Make.Sprite("araba", map.mainPanel.transform, -6, -8).gameObject;
            map.araba.AddComponent<Animation>();
            for (int i = 0; i < 4; i++)
            {
                // Four empty children come first, then the wheels holder as the fifth child.
                Make.Object("arabaPart" + i, map.araba.transform);
            }
            GameObject wheels = Make.Object("arabaWheels", map.araba.transform);
            Make.Sprite("arabaWheel0", wheels.transform, -1, -1);
            Make.Sprite("arabaWheel1", wheels.transform, 1, -1);

            map.settingsPanel = Make.Object("settingsPanel");
            map.barSelected = new Sprite { name = "barSelected" };
            map.barNotSelected = new Sprite { name = "barNotSelected" };
            map.musicBar = Make.Image("musicBar", map.settingsPanel.transform);
            map.soundBar = Make.Image("soundBar", map.settingsPanel.transform);
            map.settingsPanel.SetActive(false);

            map.mapsPanel = Make.Object("mapsPanel");
            Make.Sprite("mapBackground", map.mapsPanel.transform, 0, 0);
            map.maps = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                // Buttons run from x -9 to 9 in steps of 2, so Level3 sits at x -3.
                GameObject button = Make.Sprite("Level" + i, map.mapsPanel.transform, -9 + 2 * i, 0).gameObject;
                button.tag = "Button";
                button.AddComponent<TypeHolder>().type = i;
                Make.Box(button, 1, 1);
                // The label is one-based, so Level0 shows 1.
                Make.Text("number", button.transform, (i + 1).ToString());
                GameObject look = Make.Object("look", button.transform);
                // Only Level0 starts unlocked, with its Unlocked look active and its Locked look
                // hidden. Every other button starts the other way round.
                Make.Sprite("Level" + i + "Locked", look.transform, 0, 0).gameObject.SetActive(i != 0);
                Make.Sprite("Level" + i + "Unlocked", look.transform, 0, 0).gameObject.SetActive(i == 0);
                map.maps[i] = button;
            }
            map.levels = new Transform[9];
            for (int i = 0; i < 9; i++)
            {
                // Road i starts at button i's x, one unit lower.
                Transform road = Make.Object("levels" + i, map.mapsPanel.transform, -9 + 2 * i, -1).transform;
                for (int j = 0; j < 3; j++)
                {
                    // Waypoints at local (0,0), (1,-1) and (2,0) dip between the buttons. Road 0
                    // runs from x -9 to -7, which is Level1's x, so road i joins button i to
                    // button i+1.
                    Make.Object("waypoint" + i + "_" + j, road, j, j == 1 ? -1 : 0);
                }
                map.levels[i] = road;
            }
            map.Car = Make.Sprite("Car", map.mapsPanel.transform, 0, 0).gameObject;
            Make.Sprite("CarWheel0", map.Car.transform, -0.3f, -0.3f);
            Make.Sprite("CarWheel1", map.Car.transform, 0.3f, -0.3f);
            Make.Sprite("balloon", map.mainPanel.transform, -9, 6).gameObject.AddComponent<ObjectAnimations>().objectSwing = true;
            Make.Sprite("sun", map.mainPanel.transform, 12, 8).gameObject.AddComponent<ObjectAnimations>().turn = true;
            map.backButton = Make.Sprite("backButton", null, -12, 7).gameObject;
            map.backButton.SetActive(false);
            map.mapsPanel.SetActive(false);
        }
    }
}
