/*
 * Builds the three sorting scenes: night or day items dragged onto a turning wheel, empty or full
 * things sent to barrels, and shapes dragged into sockets. Each builder makes a camera and a
 * manager object with the loading screen, then the tagged, boxed sprites the manager works on.
 * Draggable sprites go on layer 8, and the two drag managers get the mask for that layer.
 * Tutorials are added to the manager object last, once their targets exist.
 */
using System.Collections.Generic;
using UnityEngine;
using Kind = TutorialTypes.TutorialType;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// This is the layer index for everything that can be picked up. Its mask, 1 &lt;&lt; 8, is
        /// 256, with only that layer's bit set.
        /// </summary>
        const int pickLayer = 8;

        /// <summary>
        /// Scene 6: items on a shelf are dragged onto the night or the day half of a turning wheel.
        /// </summary>
        static void GeceGunduz()
        {
            Make.Camera();
            GameObject go = Make.Object("GeceGunduzManager");
            GeceGunduzManager manager = go.AddComponent<GeceGunduzManager>();
            manager.loadingScreen = Make.Loading();
            manager.RotationSpeed = 10;
            manager.layer = 1 << pickLayer;
            manager.wheel = Make.Sprite("wheel", null, 0, 0.5f).gameObject;
            // Night and Day are children of the wheel at x -1.75 and 1.75, so they turn with it.
            // Each has a 3 by 5 box, and its tag names its half.
            GameObject night = Make.Sprite("Night", manager.wheel.transform, -1.75f, 0).gameObject;
            night.tag = "Night";
            Make.Box(night, 3, 5);
            GameObject day = Make.Sprite("Day", manager.wheel.transform, 1.75f, 0).gameObject;
            day.tag = "Day";
            Make.Box(day, 3, 5);

            string[] items = { "owl", "bird", "sun", "star", "lightOff", "lightOn", "rooster", "catSleep", "cat", "hilal", "cloud" };
            // items and atNight are parallel arrays, both 11 long, and entry i's flag picks that
            // item's tag. The owl (true) becomes a NightObject and the bird (false) a DayObject.
            bool[] atNight = { true, false, false, true, false, true, false, true, false, true, false };
            Transform shelf = Make.Object("shelf", null, 0, -4.5f).transform;
            manager.positions = new Transform[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                // The items are spaced 1.7 apart, from x -8.5 for the owl to 8.5 for the cloud.
                // Each item's place marker has the same x but sits at y 4.5, in the same order.
                GameObject item = Make.Sprite(items[i], shelf, -8.5f + 1.7f * i, 0).gameObject;
                item.tag = atNight[i] ? "NightObject" : "DayObject";
                // Only the shelf items go on the pick layer; the wheel halves stay off it.
                item.layer = pickLayer;
                Make.Box(item, 1.2f, 1.2f);
                manager.positions[i] = Make.Object(items[i] + "Place", null, -8.5f + 1.7f * i, 4.5f).transform;
            }
            Make.Sprite("twinkle", null, -7, 4).gameObject.AddComponent<LightOnOff>();
            // shelf.GetChild(0) is the first item made, the owl, and the drag tutorial leads it to
            // the night half.
            Make.Tutorials(go,
                Make.Tutorial("GeceGunduz0", Kind.Text, "Well done! Now the others", null),
                Make.Tutorial("GeceGunduz1", Kind.Drag, "The owl belongs to the night", shelf.GetChild(0), night.transform));
        }

        /// <summary>
        /// Scene 8: empty and full things come in one by one; tapping the right barrel sends each there.
        /// </summary>
        static void FullEmpty()
        {
            Make.Camera();
            GameObject go = Make.Object("FullEmptyManager");
            FullEmptyManager manager = go.AddComponent<FullEmptyManager>();
            manager.loadingScreen = Make.Loading();
            manager.counterText = Make.Text("counter", null, "0");
            // startPos (0, 6) and endPos (0, 1) lie on the centre line. emptyPos and fullPos are
            // placed on the barrels themselves, at (-5, -3) and (5, -3).
            manager.startPos = Make.Object("startPos", null, 0, 6).transform;
            manager.endPos = Make.Object("endPos", null, 0, 1).transform;
            manager.emptyPos = Make.Object("emptyPos", null, -5, -3).transform;
            manager.fullPos = Make.Object("fullPos", null, 5, -3).transform;
            manager.emptyBarrel = Make.Sprite("emptyBarrel", null, -5, -3).gameObject;
            manager.emptyBarrel.tag = "EmptyBasket";
            Make.Box(manager.emptyBarrel, 3, 3);
            manager.fullBarrel = Make.Sprite("fullBarrel", null, 5, -3).gameObject;
            manager.fullBarrel.tag = "FullBasket";
            Make.Box(manager.fullBarrel, 3, 3);
            manager.emptyObjects = new List<GameObject>();
            manager.fullObjects = new List<GameObject>();
            string[] things = { "glass", "basket", "box" };
            foreach (string thing in things)
            {
                // Each name is built with a capital letter, so glass gives emptyGlass and
                // fullGlass. Both lists keep the order glass, basket, box, and every object starts
                // high up at y 20.
                manager.emptyObjects.Add(Make.Sprite("empty" + char.ToUpper(thing[0]) + thing.Substring(1), null, 0, 20).gameObject);
                manager.fullObjects.Add(Make.Sprite("full" + char.ToUpper(thing[0]) + thing.Substring(1), null, 0, 20).gameObject);
            }
            Make.Tutorials(go,
                Make.Tutorial("FullEmpty0", Kind.Click, "This one is empty", manager.emptyBarrel.transform),
                Make.Tutorial("FullEmpty1", Kind.Click, "This one is full", manager.fullBarrel.transform));
        }

        /// <summary>
        /// Scene 9: four shapes start in random places and are dragged into the sockets of their type.
        /// </summary>
        static void Puzzle()
        {
            Make.Camera();
            GameObject go = Make.Object("PuzzleManager");
            PuzzleManager manager = go.AddComponent<PuzzleManager>();
            manager.loadingScreen = Make.Loading();
            manager.layer = 1 << pickLayer;
            string[] shapes = { "circle", "square", "triangle", "star" };
            Transform[] pieces = new Transform[4], sockets = new Transform[4];
            manager.positions = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                // The places sit at x -6, -2, 2 and 6 on y -3 and are turned 0, 15, 30 and 45
                // degrees. The sockets stand above them at the same x values, at y 2.5.
                manager.positions[i] = Make.Object("place" + i, null, -6 + 4 * i, -3).transform;
                manager.positions[i].localEulerAngles = new Vector3(0, 0, 15 * i);
                GameObject socket = Make.Sprite(shapes[i] + "Socket", null, -6 + 4 * i, 2.5f).gameObject;
                socket.tag = "Socket";
                // A socket and a piece with the same index share a TypeHolder type, so circle (0)
                // matches circleSocket (0).
                socket.AddComponent<TypeHolder>().type = i;
                Make.Box(socket, 2, 2);
                sockets[i] = socket.transform;
            }
            for (int i = 0; i < 4; i++)
            {
                GameObject piece = Make.Sprite(shapes[i], null, 0, -20).gameObject;
                piece.tag = "Puzzle";
                // Only pieces go on the pick layer, so the manager's mask covers the pieces and
                // not the sockets.
                piece.layer = pickLayer;
                piece.AddComponent<TypeHolder>().type = i;
                Make.Box(piece, 1.5f, 1.5f);
                pieces[i] = piece.transform;
            }
            // obj1 to obj4 are the pieces in shapes order: circle, square, triangle, star.
            manager.obj1 = pieces[0];
            manager.obj2 = pieces[1];
            manager.obj3 = pieces[2];
            manager.obj4 = pieces[3];
            Make.Tutorials(go, Make.Tutorial("Puzzle0", Kind.Drag, "Put each shape in its place", pieces[0], sockets[0]));
        }
    }
}
