/*
 * Builds scene 5 for DirtyCleanManager. It creates the camera, loading screen, backgrounds,
 * baskets, eight garments, machine, bottles and line, and assigns each one to a manager field.
 * Objects the scene's play meets by collision carry tags such as Dirty, Clean, Machine,
 * SoftenerPos and Wire. Parts used later start hidden by zero alpha, an inactive object or a
 * disabled box. Six tutorials are attached to the manager's object in the order they are shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Kind = TutorialTypes.TutorialType;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Scene 5: sort the laundry into the baskets, load the machine, rub it to start the wash,
        /// then hang the washed clothes on the line.
        /// </summary>
        static void DirtyClean()
        {
            Make.Camera();
            GameObject go = Make.Object("DirtyCleanManager");
            DirtyCleanManager manager = go.AddComponent<DirtyCleanManager>();
            manager.dropOrDrag = true;
            manager.loadingScreen = Make.Loading();
            manager.firstBG = Make.Sprite("firstBG", null, 0, 0).gameObject;
            manager.secondBG = Make.Sprite("secondBG", null, 0, 0).gameObject;
            manager.secondBG2 = Make.Sprite("secondBG2", null, 0, 0).gameObject;
            manager.camasirGorsel = Make.Sprite("camasirGorsel", null, 5, 0.5f).gameObject;
            manager.kapak = Make.Sprite("kapak", null, 5, 0.5f).gameObject.AddComponent<Animator>();
            // Twelve blank sprites, garment0 to garment11, all built in code.
            manager.sprites = Enumerable.Range(0, 12).Select(i => new Sprite { name = "garment" + i }).ToArray();

            manager.positionsParent = Make.Object("positions").transform;
            for (int i = 0; i < 8; i++)
            {
                // Eight slots in two rows of four, with x at -6, -2, 2 and 6. Slots 0 to 3 sit at
                // y 3 and slots 4 to 7 at y 0.5, so slot5 is at (-2, 0.5).
                Make.Object("slot" + i, manager.positionsParent, -6 + 4 * (i % 4), i < 4 ? 3 : 0.5f);
            }
            manager.dirtyBasket = Basket("dirtyBasket", "DirtyBasket", -4);
            manager.cleanBasket = Basket("cleanBasket", "CleanBasket", 5);
            // Each garment is built at y -20, out of view. The D ones are tagged Dirty and the T
            // ones Clean.
            manager.corapD = Garment("corapD", "Dirty");
            manager.etekD = Garment("etekD", "Dirty");
            manager.gomlekD = Garment("gomlekD", "Dirty");
            manager.pantD = Garment("pantD", "Dirty");
            manager.corapT = Garment("corapT", "Clean");
            manager.etekT = Garment("etekT", "Clean");
            manager.gomlekT = Garment("gomlekT", "Clean");
            manager.pantT = Garment("pantT", "Clean");

            manager.machineCollider = Make.Object("machineCollider", null, 5, 0.5f);
            manager.machineCollider.tag = "Machine";
            Make.Box(manager.machineCollider, 4, 4);
            // The machine's box exists from the start, but its object is inactive, as is
            // softenerPos below.
            manager.machineCollider.SetActive(false);
            manager.softenerPos = Make.Object("softenerPos", null, 5, 3.8f);
            manager.softenerPos.tag = "SoftenerPos";
            Make.Box(manager.softenerPos, 1.5f, 1);
            manager.softenerPos.SetActive(false);
            // The softeners' boxes start disabled, so the softeners cannot be hit until the boxes
            // are enabled. The detergent's box starts enabled.
            manager.softener1 = Bottle("softener1", "Softener", -6.5f, false);
            manager.softener2 = Bottle("softener2", "Softener", -8.5f, false);
            GameObject detergent = Bottle("detergent", "Detergent", -7.5f, true);
            // Bottle places bottles at y -3.5, so the detergent is moved up to y 3.5 afterwards.
            detergent.transform.position = new Vector3(-7.5f, 3.5f, 0);
            manager.wire = Make.Sprite("wire", null, 0, 4).gameObject;
            manager.wire.tag = "Wire";
            // The wire's box is created disabled.
            Make.Box(manager.wire, 16, 0.8f).enabled = false;
            manager.cleanPositions = new List<Transform>();
            for (int i = 0; i < 4; i++)
            {
                // Four hanging points at y 4 share the slots' x values, -6 to 6 in steps of 4.
                manager.cleanPositions.Add(Make.Object("linePosition" + i, null, -6 + 4 * i, 4).transform);
            }

            // Alpha 0 makes these invisible while their objects stay active.
            foreach (GameObject faded in new[] { manager.secondBG, manager.secondBG2, manager.softener1, manager.softener2, manager.wire, manager.camasirGorsel })
            {
                faded.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
            // List order sets each tutorial's index, DirtyClean0 to DirtyClean5. The drag steps
            // give both a target and a drop point.
            Make.Tutorials(go,
                Make.Tutorial("DirtyClean0", Kind.Drag, "Dirty clothes go in the dirty basket", manager.corapD.transform, manager.dirtyBasket.transform),
                Make.Tutorial("DirtyClean1", Kind.Text, "Now sort the rest", null),
                Make.Tutorial("DirtyClean2", Kind.Click, "Put in the soap too", detergent.transform),
                Make.Tutorial("DirtyClean3", Kind.Drag, "Load the dirty clothes", manager.dirtyBasket.transform, manager.machineCollider.transform),
                Make.Tutorial("DirtyClean4", Kind.Mix, "Rub the machine to start it", manager.machineCollider.transform),
                Make.Tutorial("DirtyClean5", Kind.Drag, "Hang the clean clothes on the line", manager.cleanBasket.transform, manager.wire.transform));
        }

        static GameObject Basket(string name, string tag, float x)
        {
            // Baskets sit at y -3.5 with a 3 by 2 box.
            GameObject basket = Make.Sprite(name, null, x, -3.5f).gameObject;
            basket.tag = tag;
            Make.Box(basket, 3, 2);
            // The Empty sprite sits at the basket's centre as its first child.
            Make.Sprite(name + "Empty", basket.transform, 0, 0);
            return basket;
        }

        /// <summary>
        /// Child 0 its folded look, child 1 the point it hangs from, 2 and 3 its hung look.
        /// </summary>
        static SpriteRenderer Garment(string name, string tag)
        {
            // Built at y -20, below the view.
            SpriteRenderer garment = Make.Sprite(name, null, 0, -20);
            garment.gameObject.tag = tag;
            Make.Box(garment.gameObject, 1.5f, 1.5f);
            // Creation order sets the child indices, so these four calls must stay in this order.
            Make.Sprite(name + "Folded", garment.transform, 0, 0);
            Make.Object(name + "Hook", garment.transform, 0, 0.6f);
            // Both pegs start inactive.
            Make.Sprite(name + "Peg0", garment.transform, -0.5f, 0.6f).gameObject.SetActive(false);
            Make.Sprite(name + "Peg1", garment.transform, 0.5f, 0.6f).gameObject.SetActive(false);
            return garment;
        }

        static GameObject Bottle(string name, string tag, float x, bool on)
        {
            GameObject bottle = Make.Sprite(name, null, x, -3.5f).gameObject;
            bottle.tag = tag;
            // The box is always added, and on decides whether it starts enabled.
            Make.Box(bottle, 1, 1.5f).enabled = on;
            return bottle;
        }
    }
}
