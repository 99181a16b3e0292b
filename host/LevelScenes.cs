/*
 * Builds scene 2 for BigOrSmallManager. It makes start points at x -10, an end trigger tagged end
 * at x 8, four big and four small belt items under their own parents, and a big and a small box.
 * Two DragDropBigOrSmall objects each pair an item tag with a box tag. A trigger at x -6 carries
 * the check that holds the tutorial manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Kind = TutorialTypes.TutorialType;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Scene 2: pairs of big and small items slide along a belt towards the end; each is dragged
        /// into its box.
        /// </summary>
        static void BigOrSmall()
        {
            Make.Camera();
            GameObject loading = Make.Loading();
            GameObject go = Make.Object("BigOrSmallManager");
            BigOrSmallManager manager = go.AddComponent<BigOrSmallManager>();
            manager.loadingScreen = loading;
            manager.startPos = Make.Object("startPos", null, -10, -2).transform;
            // Both start points are at (-10, -2).
            manager.startPosSmall = Make.Object("startPosSmall", null, -10, -2).transform;
            manager.endPos = Make.Object("endPos", null, 8, -2).transform;
            manager.endPos.gameObject.tag = "end";
            Make.Box(manager.endPos.gameObject, 1, 4, true);
            // Make.Object sets z to 0. The end point, and the tutorial trigger below, are moved to
            // z 1 with x and y kept.
            manager.endPos.position = new Vector3(8, -2, 1);
            manager.BigObjectParent = Make.Object("BigObjectParent").transform;
            manager.SmallObjectParent = Make.Object("SmallObjectParent").transform;
            for (int i = 0; i < 4; i++)
            {
                // Big items are scaled by 2 and small ones by 1, so the same 1 by 1 box covers 2
                // by 2 or 1 by 1 world units.
                BeltItem("big" + i, manager.BigObjectParent, "BigObject", 2).AddComponent<BigObjectTake>();
                BeltItem("small" + i, manager.SmallObjectParent, "SmallObject", 1).AddComponent<SmallObjectTake>();
            }
            GameObject bigBox = Make.Sprite("bigBox", null, -4, 3).gameObject;
            bigBox.tag = "BigBox";
            Make.Box(bigBox, 3, 2.5f);
            bigBox.AddComponent<Animator>();
            GameObject smallBox = Make.Sprite("smallBox", null, 4, 3).gameObject;
            smallBox.tag = "SmallBox";
            Make.Box(smallBox, 3, 2.5f);
            smallBox.AddComponent<Animator>();
            DragDrop("bigDragDrop", manager, "BigObject", "BigBox");
            DragDrop("smallDragDrop", manager, "SmallObject", "SmallBox");

            // The tutorials point at the first item under each parent.
            TutorialManager tutorials = Make.Tutorials(go,
                Make.Tutorial("BigOrSmall0", Kind.Drag, "Put the big one in the big box", manager.BigObjectParent.GetChild(0), bigBox.transform),
                Make.Tutorial("BigOrSmall1", Kind.Drag, "Put the small one in the small box", manager.SmallObjectParent.GetChild(0), smallBox.transform));
            GameObject check = Make.Object("tutorialTrigger", null, -6, -2);
            check.transform.position = new Vector3(-6, -2, 1);
            Make.Box(check, 0.5f, 4, true);
            check.AddComponent<TutorialTriggerCheckBS>().manager = tutorials;
        }

        /// <summary>
        /// An item parked out of view until the manager puts it on the belt.
        /// </summary>
        static GameObject BeltItem(string name, Transform parent, string tag, float size)
        {
            GameObject item = Make.Sprite(name, parent, -20, -20).gameObject;
            item.tag = tag;
            item.transform.localScale = new Vector3(size, size, 1);
            // Kinematic, so the body moves only when its position is set, not through gravity or
            // collisions.
            item.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            // The box starts disabled.
            Make.Box(item, 1, 1).enabled = false;
            return item;
        }

        static void DragDrop(string name, BigOrSmallManager manager, string take, string target)
        {
            DragDropBigOrSmall dragDrop = Make.Object(name).AddComponent<DragDropBigOrSmall>();
            dragDrop.manager = manager;
            dragDrop.ObjectToTakeTag = take;
            dragDrop.TargetObjectTag = target;
            dragDrop.dropOrDrag = true;
        }
    }
}
