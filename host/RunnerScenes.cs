/*
 * Builds three scenes in which the player travels along strips that are reused as it moves: a
 * runner that jumps short and tall obstacles, a walk where light and heavy items come up, and a
 * drive with speed triggers. Each builder first makes the script that runs the scene and gives it
 * the loading screen, texts and player. It then lays out strips whose "end" child sits one
 * strip-length along, so strip i ends where strip i + 1 begins. Pooling, Obstacle, Weight and
 * Trigger build the repeated parts, and Trigger gives every pooling and speed trigger the same
 * tall box. Tutorials are added last, once the objects they point at exist.
 */
using UnityEngine;
using UnityEngine.UI;
using Kind = TutorialTypes.TutorialType;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Scene 3: a runner on pooled platforms and backgrounds; short obstacles take one jump, tall
        /// ones two.
        /// </summary>
        static void TallOrShort()
        {
            // One loading screen object is shared: it goes to the manager here and to the player's
            // walk script below.
            GameObject loading = Make.Loading();
            GameObject go = Make.Object("TallOrShortManager");
            TallOrShortManager manager = go.AddComponent<TallOrShortManager>();
            manager.loadingScreen = loading;
            manager.counterTxt = Make.Text("counter", null, "0");

            // The player starts at (2, 0.5), half a unit above the platforms' top at y 0. Unlike
            // the players of the other two scenes, its body keeps its default type and is not made
            // kinematic.
            GameObject player = Make.Sprite("player", null, 2, 0.5f).gameObject;
            player.tag = "Player";
            player.AddComponent<Rigidbody2D>();
            Make.Box(player, 1, 1);
            player.AddComponent<Animator>();
            // The walk script and the manager point at each other (walk.manager here,
            // manager.player below). Both links can be set before either script wakes, because
            // Engine.Build holds Awake back until this builder returns.
            PlayerWalk walk = player.AddComponent<PlayerWalk>();
            walk.maxSpeed = 5;
            walk.jumpForce = 350;
            walk.speedIncrease = 0.1f;
            walk.energyBar = Make.Image("energyBar", null, 300, 40);
            walk.loadingScreen = loading;
            walk.manager = manager;
            manager.player = player.transform;

            Camera camera = Make.Camera(6, 2);
            // The follow script is given the walk script itself, not the player's transform.
            CameraFollow follow = camera.gameObject.AddComponent<CameraFollow>();
            follow.playerScript = walk;
            // As a child of the camera, mostLeft stays 9 units left of it wherever the camera
            // goes.
            Make.Object("mostLeft", camera.transform, -9, 0);
            // A kinematic body is moved only when its position is set, never by gravity or forces.
            camera.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

            manager.platformsParent = Make.Object("platforms").transform;
            for (int i = 0; i < 3; i++)
            {
                // The three platforms start at x 0, 40 and 80. Each one's end child is 40 units
                // on, at the next platform's start, so the row runs unbroken from 0 to 120.
                GameObject platform = Make.Sprite("platform" + i, manager.platformsParent, 40 * i, 0).gameObject;
                platform.tag = "Ground";
                // A 40 by 2 box shifted by (20, -1) covers local x 0 to 40 and y -2 to 0. The
                // ground's top is therefore at the platform's own height, and the player at y 0.5
                // starts half a unit above it.
                Make.Box(platform, 40, 2).offset = new Vector2(20, -1);
                Make.Object("end", platform.transform, 40, 0);
                // Each platform gets two pool triggers that differ only in the flag: the one at
                // local x 10 with shouldPoolPlatform set, the one at x 30 without it.
                Pooling(platform.transform, 10, manager, true);
                Pooling(platform.transform, 30, manager, false);
            }
            manager.backgroundParent = Make.Object("backgrounds").transform;
            // The two backgrounds start at x 0 and 40 and are 40 units long. Each has one
            // bgTrigger halfway along, at local x 20.
            for (int i = 0; i < 2; i++)
            {
                Transform background = Make.Sprite("background" + i, manager.backgroundParent, 40 * i, 0).transform;
                Make.Object("end", background, 40, 0);
                Trigger(background, 20, "bgTrigger").AddComponent<TriggerBGPooling>().manager = manager;
            }
            manager.shortObstaclesParent = Make.Object("shortObstacles").transform;
            manager.longObstaclesParent = Make.Object("tallObstacles").transform;
            Transform firstShort = null, firstTall = null;
            for (int i = 0; i < 10; i++)
            {
                // On the first pass both references are null, so ?? makes short0 and tall0 and
                // keeps them. On later passes ?? returns the kept one without calling Obstacle,
                // and the if below makes that pass's pair. That gives ten short and ten tall
                // obstacles in all.
                firstShort = firstShort ?? Obstacle("short" + i, manager.shortObstaclesParent, 2, manager);
                firstTall = firstTall ?? Obstacle("tall" + i, manager.longObstaclesParent, 4, manager);
                if (i > 0)
                {
                    Obstacle("short" + i, manager.shortObstaclesParent, 2, manager);
                    Obstacle("tall" + i, manager.longObstaclesParent, 4, manager);
                }
            }
            // The two tutorials target the first short and the first tall obstacle, which are
            // still at their parked spot while the scene is built.
            Make.Tutorials(go,
                Make.Tutorial("TallOrShort0", Kind.Click, "Tap once to jump over the short one", firstShort),
                Make.Tutorial("TallOrShort1", Kind.Click, "Tap twice to jump over the tall one", firstTall));
        }

        /// <summary>
        /// Adds one poolTrigger to a platform and sets whether it is the platform-pooling one; the
        /// trigger's manager is the scene's manager.
        /// </summary>
        static void Pooling(Transform platform, float x, TallOrShortManager manager, bool pool)
        {
            TriggerControlPooling pooling = Trigger(platform, x, "poolTrigger").AddComponent<TriggerControlPooling>();
            pooling.manager = manager;
            pooling.shouldPoolPlatform = pool;
        }

        /// <summary>
        /// Parked out of view; its foot stands one unit below where the manager places it, with a
        /// counter just past it.
        /// </summary>
        static Transform Obstacle(string name, Transform parent, float height, TallOrShortManager manager)
        {
            GameObject obstacle = Make.Sprite(name, parent, -50, -50).gameObject;
            obstacle.tag = "Obstacle";
            // The offset height / 2 - 1 keeps the box's foot at -1 for any height. Short (2) gives
            // offset 0 and a box from -1 to 1; tall (4) gives offset 1 and a box from -1 to 3.
            Make.Box(obstacle, 0.5f, height, true).offset = new Vector2(0, height / 2 - 1);
            // The counter is a 0.5 by 20 trigger box placed 1.5 units after the obstacle, so it
            // reaches far above and below the obstacle itself.
            GameObject counter = Make.Object("counter", obstacle.transform, 1.5f, 0);
            Make.Box(counter, 0.5f, 20, true);
            // Every counter of every obstacle is given the same manager.
            counter.AddComponent<Counter>().manager = manager;
            return obstacle.transform;
        }

        /// <summary>
        /// Scene 4: the player walks on mirrored, pooled backgrounds; light and heavy items come up
        /// ahead of it in turn.
        /// </summary>
        static void HeavyOrLight()
        {
            GameObject loading = Make.Loading();
            // The player starts at the origin with a kinematic body, so gravity and forces never
            // move it. The speed of 3 is handed to the controller below.
            GameObject player = Make.Sprite("player", null, 0, 0).gameObject;
            player.tag = "Player";
            player.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            Make.Box(player, 1, 1);
            player.AddComponent<Animator>();
            HeavyOrLightGameController controller = player.AddComponent<HeavyOrLightGameController>();
            controller.loadingScreen = loading;
            controller.speed = 3;
            controller.spawnThreshold = 120;
            // The spawn point is a child 8 units ahead of the player, so it keeps that lead as the
            // player moves.
            controller.spawnPoint = Make.Object("spawnPoint", player.transform, 8, 0);
            controller.leftButton = Make.Image("leftButton", null).gameObject;
            controller.rightButton = Make.Image("rightButton", null).gameObject;
            controller.countText = Make.Text("count", null, "0");
            Camera camera = Make.Camera();
            // Parenting the camera to the player at local (3, 2, -10) makes the view follow
            // without any follow script. The player sits 3 units left of and 2 units below the
            // view's centre, and the camera is 10 units back from the sprites at z 0.
            camera.transform.SetParent(player.transform, false);
            camera.transform.localPosition = new Vector3(3, 2, -10);

            // Both lists are created new here because the loop below only adds to them.
            controller.lightObjects = new System.Collections.Generic.List<GameObject>();
            controller.heavyObjects = new System.Collections.Generic.List<GameObject>();
            // The items are made in pairs: four light ones (type 0) and four heavy ones (type 1),
            // all parked at (-50, -50).
            for (int i = 0; i < 4; i++)
            {
                controller.lightObjects.Add(Weight("light" + i, 0));
                controller.heavyObjects.Add(Weight("heavy" + i, 1));
            }
            controller.backgroundParent = Make.Object("backgrounds").transform;
            for (int i = 0; i < 2; i++)
            {
                // The two backgrounds start at x 0 and 20 and are 20 units wide. Each has an end
                // child 20 units right and a mirroredEnd 20 units left, and its bgTrigger sits at
                // local x 0, the background's own origin.
                Transform background = Make.Sprite("background" + i, controller.backgroundParent, 20 * i, 0).transform;
                Make.Object("end", background, 20, 0);
                Make.Object("mirroredEnd", background, -20, 0);
                Trigger(background, 0, "bgTrigger").AddComponent<HeavyLightPooling>().manager = controller;
            }
            // The tutorial targets lightObjects[0], which is still parked at (-50, -50) while the
            // scene is built.
            Make.Tutorials(player, Make.Tutorial("HeavyOrLight0", Kind.Click, "Tap the light one to pick it up", controller.lightObjects[0].transform));
        }

        /// <summary>
        /// Makes one item with no parent, a 1 by 1 box and a TypeScript type, parked at (-50, -50).
        /// The callers above pass 0 for light items and 1 for heavy ones.
        /// </summary>
        static GameObject Weight(string name, int type)
        {
            GameObject item = Make.Sprite(name, null, -50, -50).gameObject;
            Make.Box(item, 1, 1);
            item.AddComponent<TypeScript>().type = type;
            return item;
        }

        /// <summary>
        /// Scene 7: the car or the moped drives on pooled backgrounds whose triggers ask for a faster
        /// or a slower speed.
        /// </summary>
        static void FastSlow()
        {
            GameObject go = Make.Object("FastSlowManager");
            FastSlowManager manager = go.AddComponent<FastSlowManager>();
            manager.loadingScreen = Make.Loading();
            manager.kmText = Make.Text("km", null);
            manager.missionInfo = Make.Text("mission", null);
            manager.counterTxt = Make.Text("counter", null, "0");
            manager.kmIndicator = Make.Sprite("kmIndicator", null, 0, 0).gameObject;
            manager.kmIndicator.transform.localEulerAngles = new Vector3(0, 0, 30);

            // The player is a plain object at (0, -2) that holds the 3 by 1.5 box and the
            // kinematic body. The car and moped are only sprites beneath it, so either can be
            // shown while the same collider stays in place.
            GameObject player = Make.Object("player", null, 0, -2);
            player.tag = "Player";
            Make.Box(player, 3, 1.5f);
            player.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            GameObject car = Make.Sprite("car", player.transform, 0, 0).gameObject;
            for (int i = 0; i < 2; i++)
            {
                // The wheels sit at local x -1 and 1, 0.6 below the car's origin, and each one
                // gets its own wheelScript.
                Make.Sprite("wheel" + i, car.transform, i == 0 ? -1 : 1, -0.6f).gameObject.AddComponent<wheelScript>();
            }
            // Both vehicles start inactive, and nothing in this builder turns either on. Because
            // Engine.Activate skips inactive children, the scripts under them are not woken when
            // the scene is built.
            car.SetActive(false);
            GameObject moped = Make.Sprite("moped", player.transform, 0, 0).gameObject;
            moped.AddComponent<Animator>();
            moped.SetActive(false);
            manager.playerGO = player;
            Camera camera = Make.Camera();
            camera.transform.SetParent(player.transform, false);
            camera.transform.localPosition = new Vector3(4, 2, -10);

            // The traffic light stands at (6, 1). Its three lamp sprites all sit at its origin,
            // and only the red one starts active.
            GameObject lights = Make.Object("trafficLight", null, 6, 1);
            lights.AddComponent<TrafikLambasi>();
            foreach (string lamp in new[] { "red", "yellow", "green" })
            {
                Make.Sprite(lamp, lights.transform, 0, 0).gameObject.SetActive(lamp == "red");
            }

            manager.backgroundParent = Make.Object("backgrounds").transform;
            for (int i = 0; i < 3; i++)
            {
                // The three roads start at x 0, 60 and 120 and are 60 units long, with end at
                // local x 60, so each road ends where the next begins.
                Transform background = Make.Sprite("road" + i, manager.backgroundParent, 60 * i, 0).transform;
                Make.Object("end", background, 60, 0);
                // Along each road, in local x order: the slower trigger at 10, the pool trigger at
                // 30 and the faster trigger at 40. isFaster keeps its default of false on the
                // slower one.
                Trigger(background, 30, "poolTrigger").AddComponent<fastSlowPool>().manager = manager;
                fastSlowTrigger slower = Trigger(background, 10, "slowerTrigger").AddComponent<fastSlowTrigger>();
                slower.manager = manager;
                fastSlowTrigger faster = Trigger(background, 40, "fasterTrigger").AddComponent<fastSlowTrigger>();
                faster.manager = manager;
                faster.isFaster = true;
            }
            Make.Tutorials(go,
                Make.Tutorial("FastSlow0", Kind.Click, "Slow down: let go of the gas or brake", manager.kmIndicator.transform),
                Make.Tutorial("FastSlow1", Kind.Click, "Speed up: press the gas", manager.kmIndicator.transform));
        }

        /// <summary>
        /// A tall trigger across the way that the player passes through, behind the other boxes.
        /// </summary>
        static GameObject Trigger(Transform parent, float x, string name)
        {
            GameObject trigger = Make.Object(name, parent, x, 0);
            // Setting the world position keeps the x that came from the parent and the offset, but
            // pins y to 0 and z to 1 whatever the parent's height. Every trigger therefore sits on
            // the same row.
            trigger.transform.position = new Vector3(trigger.transform.position.x, 0, 1);
            Make.Box(trigger, 0.5f, 20, true);
            return trigger;
        }
    }
}
