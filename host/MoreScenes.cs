/*
 * Builds scenes 10, 11 and 12. ParcaButun lays out a row of cells with walls, a player, four parts
 * and an exit. HotCold makes a runner on six ground pieces, with obstacles and pickups along x.
 * TekCift makes eight slots of hidden items and four characters. Wall and Looks build the repeated
 * pieces, and each scene ends by attaching its tutorial to the manager's object.
 */
using UnityEngine;
using Kind = TutorialTypes.TutorialType;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Scene 10: a row of cells on a 3-unit grid between walls; four parts lie in random cells,
        /// and the exit above the start opens once all four are collected.
        /// </summary>
        static void ParcaButun()
        {
            // Size 7 shows 14 units of height, more than the default 10.8.
            Make.Camera().orthographicSize = 7;
            GameObject go = Make.Object("ParcaButunManager");
            ParcaButunManager manager = go.AddComponent<ParcaButunManager>();
            manager.loadingScreen = Make.Loading();
            // The player starts at x -9, one 3-unit step left of cell0.
            manager.Player = Make.Sprite("Player", null, -9, -3).gameObject;
            manager.Player.AddComponent<Animator>();
            manager.puzzlePositions = new Transform[6];
            for (int i = 0; i < 6; i++)
            {
                // Cells sit at x -6, -3, 0, 3, 6 and 9 on y -3, so cell5 is at -6 + 15 = 9.
                manager.puzzlePositions[i] = Make.Object("cell" + i, null, -6 + 3 * i, -3).transform;
            }
            manager.puzzleParts = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // Parts are built at y 20, out of view.
                manager.puzzleParts[i] = Make.Sprite("part" + i, null, 0, 20).gameObject;
                manager.puzzleParts[i].tag = "Puzzle";
                Make.Box(manager.puzzleParts[i], 2, 2);
            }
            // The side walls at x -12 and 12 are one 3-unit step beyond the player's start and
            // beyond cell5.
            Wall("wallTop", 1.5f, 0, 18, 2);
            Wall("wallBottom", 0, -6, 26, 2);
            Wall("wallLeft", -12, -3, 2, 2);
            Wall("wallRight", 12, -3, 2, 2);
            // The exit sits 3 units above the player's start.
            GameObject exit = Make.Sprite("exit", null, -9, 0).gameObject;
            exit.tag = "Exit";
            Make.Box(exit, 2, 2);
            Make.Tutorials(go, Make.Tutorial("ParcaButun0", Kind.Drag, "Swipe to walk and collect the parts", manager.Player.transform, manager.puzzlePositions[0]));
        }

        static void Wall(string name, float x, float y, float width, float height)
        {
            GameObject wall = Make.Sprite(name, null, x, y).gameObject;
            wall.tag = "Wall";
            Make.Box(wall, width, height);
        }

        /// <summary>
        /// Scene 11: a runner on pooled ground; obstacles cool the player, pickups in the air warm
        /// it up.
        /// </summary>
        static void HotCold()
        {
            GameObject go = Make.Object("HotColdManager");
            HotColdManager manager = go.AddComponent<HotColdManager>();
            manager.loadingScreen = Make.Loading();
            manager.speed = 4;
            manager.jumpforce = 350;
            manager.hotBar = Make.Image("hotBar", null, 300, 40);
            // The camera starts at (4, 2).
            manager.mainCam = Make.Camera(4, 2).transform;
            GameObject player = Make.Sprite("player", null, 0, 0.5f).gameObject;
            player.tag = "Player";
            manager.playerRigidbody = player.AddComponent<Rigidbody2D>();
            Make.Box(player, 1, 1);
            player.AddComponent<Animator>();
            player.AddComponent<PlayerHotCold>().manager = manager;

            manager.backgroundParent = Make.Object("backgrounds").transform;
            for (int i = 0; i < 6; i++)
            {
                // A background every 20 units, from x 0 to 100.
                Transform background = Make.Sprite("background" + i, manager.backgroundParent, 20 * i, 0).transform;
                // end marks the right edge at local x 20, which is where the next background
                // starts.
                Make.Object("end", background, 20, 0);
                GameObject ground = Make.Object("ground", background, 10, -1);
                ground.tag = "Ground";
                // The ground is centred at local (10, -1) with a height of 2, so its top is at y
                // 0. That is where the player's 1-unit box, centred at y 0.5, rests.
                Make.Box(ground, 20, 2);
                // Each background's bgTrigger gets a HotColdPooling bound to the same manager.
                Trigger(background, 10, "bgTrigger").AddComponent<HotColdPooling>().manager = manager;
            }
            for (int i = 0; i < 10; i++)
            {
                // Obstacles run from x 15 to 105, one every 10. At y 0.75 with a height of 1.5,
                // their base is on the ground's top.
                GameObject obstacle = Make.Sprite("obstacle" + i, null, 15 + 10 * i, 0.75f).gameObject;
                obstacle.tag = "Obstacle";
                Make.Box(obstacle, 0.5f, 1.5f, true);
            }
            for (int i = 0; i < 5; i++)
            {
                // Pickups run from x 20 to 100, one every 20, at y 3 above the player.
                GameObject micro = Make.Sprite("micro" + i, null, 20 + 20 * i, 3).gameObject;
                micro.tag = "Micro";
                Make.Box(micro, 1, 1, true);
            }
            Make.Tutorials(go, Make.Tutorial("HotCold0", Kind.Click, "Jump over the ice, catch the warm ones", player.transform));
        }

        /// <summary>
        /// Scene 12: four characters each want a shoe and a glove; the matching items wait in eight
        /// slots.
        /// </summary>
        static void TekCift()
        {
            Make.Camera();
            GameObject go = Make.Object("TekCiftManager");
            TekCiftManager manager = go.AddComponent<TekCiftManager>();
            manager.loadingScreen = Make.Loading();
            manager.positions = new Transform[8];
            for (int i = 0; i < 8; i++)
            {
                // Slots run from x -8.4 to 8.4 in steps of 2.4, so slot7 is at -8.4 + 16.8.
                Transform slot = Make.Object("slot" + i, null, -8.4f + 2.4f * i, -4).transform;
                Looks(slot, "shoes", "shoe", true);
                Looks(slot, "gloves", "glove", true);
                manager.positions[i] = slot;
            }
            for (int i = 0; i < 4; i++)
            {
                // Characters sit at x -6, -2, 2 and 6.
                GameObject character = Make.Sprite("Character" + i, null, -6 + 4 * i, 1.5f).gameObject;
                character.tag = "Player";
                Make.Box(character, 3, 4);
                character.AddComponent<TekCiftCharacter>().manager = manager;
                // These four holders' looks get no tag or box.
                Looks(character.transform, "wantShoes", "wantShoe", false);
                Looks(character.transform, "wantGloves", "wantGlove", false);
                Looks(character.transform, "wornShoes", "wornShoe", false);
                Looks(character.transform, "wornGloves", "wornGlove", false);
            }
            // Character0 is found by name. GameObject.Find needs it to be active, which it is at
            // this point.
            Make.Tutorials(go, Make.Tutorial("TekCift0", Kind.Drag, "Give each one the shoe it wants", manager.positions[0], GameObject.Find("Character0").transform));
        }

        /// <summary>
        /// A holder of three looks, all hidden; in a slot they are the items to drag.
        /// </summary>
        static void Looks(Transform parent, string holder, string look, bool items)
        {
            Transform held = Make.Object(holder, parent).transform;
            for (int i = 0; i < 3; i++)
            {
                GameObject item = Make.Sprite(look + i, held, 0, 0).gameObject;
                if (items)
                {
                    // Only slot items get the Dress tag and a box.
                    item.tag = "Dress";
                    Make.Box(item, 1.5f, 1.5f);
                }
                // Every look starts inactive, both in the slots and on the characters.
                item.SetActive(false);
            }
        }
    }
}
