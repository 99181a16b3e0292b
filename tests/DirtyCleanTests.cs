/*
 * Plays the laundry level, scene 5, through Play commands. Garments are dragged into dirtyBasket
 * or cleanBasket, then the basket and detergent go to the machine, a back-and-forth pointer stroke
 * starts the wash, and clean items are hung on the wire. Manager.phase is checked after each
 * stage, and wrong drops must send items back without counting.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DirtyCleanTests
    {
        static DirtyCleanManager Manager
        {
            get { return Play.Find("DirtyCleanManager").GetComponent<DirtyCleanManager>(); }
        }

        /// <summary>
        /// Object names used in drag commands: the first list belongs in dirtyBasket, the second in
        /// cleanBasket.
        /// </summary>
        static readonly string[] dirty = { "corapD", "etekD", "gomlekD", "pantD" };
        static readonly string[] clean = { "corapT", "etekT", "gomlekT", "pantT" };

        /// <summary>
        /// Runs a command, then passes any tutorial it brought up.
        /// </summary>
        static void Do(Play play, params string[] commands)
        {
            // The tutorial is passed after each command, not only after the last, so one that
            // appears partway through is cleared before the next command runs.
            foreach (string command in commands)
            {
                play.Do(command);
                play.PassTutorial();
            }
        }

        /// <summary>
        /// Sorts every garment into its basket, which brings the machine up.
        /// </summary>
        static void Sort(Play play)
        {
            Do(play, "wait 0.1");
            foreach (string garment in dirty)
            {
                Do(play, "drag " + garment + " dirtyBasket", "wait 1.1");
            }
            foreach (string garment in clean)
            {
                Do(play, "drag " + garment + " cleanBasket", "wait 1.1");
            }
            // Each drop gets 1.1 seconds and a final 1.1 follows, after which the tests expect
            // phase 2.
            Do(play, "wait 1.1");
        }

        [Fact]
        public void SortWashAndHangTheLaundryToUnlockTheNextLevel()
        {
            using (Play play = new Play(5))
            {
                Sort(play);
                Assert.Equal(2, Manager.phase);
                Assert.Equal(0, Manager.dirtyBasket.transform.position.x);
                for (int i = 0; i < 4; i++)
                {
                    // Four basket drops plus the detergent bring phase 3.
                    Do(play, "drag dirtyBasket machineCollider", "wait 1.1");
                }
                Do(play, "drag detergent machineCollider", "wait 1.1", "wait 1.1");
                Assert.Equal(3, Manager.phase);

                // Presses at x 1460, moves 16 times between 1580 and 1340 (120 either side), then
                // releases. That stroke takes phase 3 to 4 and plays the wash sound.
                Do(play, "down 1460 590");
                for (int i = 0; i < 16; i++)
                {
                    Do(play, "move " + (i % 2 == 0 ? 1580 : 1340) + " 590");
                }
                Do(play, "up");
                Assert.Equal(4, Manager.phase);
                Assert.Contains("sound 1-wash", play.Output);
                // Phase 5 follows after 6.6 seconds and phase 6 after 3.1 more.
                Do(play, "wait 6.6");
                Assert.Equal(5, Manager.phase);
                Do(play, "wait 3.1");
                Assert.Equal(6, Manager.phase);
                for (int i = 0; i < 4; i++)
                {
                    Do(play, "drag cleanBasket wire", "wait 1.1");
                }
                Do(play, "wait 2.1");
                Assert.Equal(1, Application.loadedLevel);
                Assert.Equal(1, PlayerPrefs.GetInt("Level4Unlocked"));
                // Expects one hang sound per basket drop onto the wire.
                Assert.Equal(4, play.Count("sound 2-hang"));
            }
        }

        [Fact]
        public void AWrongBasketOrAnEmptySpotSendsTheItemBack()
        {
            using (Play play = new Play(5))
            {
                Do(play, "wait 0.1");
                Vector3 slot = Play.Find("corapD").transform.position;
                Do(play, "drag corapD cleanBasket", "wait 1.1");
                Assert.Equal(slot, Play.Find("corapD").transform.position);
                // corapT dropped on the wire during phase 1 stays out at scale 1. corapD, put in
                // its right basket, is shrunk to zero and becomes the only DirtyList entry.
                Do(play, "drag corapT wire", "wait 1.1", "drag corapD dirtyBasket", "wait 1.1");
                Assert.Equal(Vector3.zero, Play.Find("corapD").transform.localScale);
                Assert.Equal(Vector3.one, Play.Find("corapT").transform.localScale);
                Assert.Single(Manager.DirtyList);
                Assert.Equal(1, Manager.phase);
            }
        }

        [Fact]
        public void ASoftenerOnTheMachineOrSoapOffItGoesBackAndIsNotCounted()
        {
            using (Play play = new Play(5))
            {
                Sort(play);
                Vector3 home = Manager.softener1.transform.position;
                Do(play, "drag softener1 machineCollider", "wait 1.1", "drag detergent firstBG", "wait 1.1");
                Assert.Equal(home, Manager.softener1.transform.position);
                Assert.Equal(Vector3.one, Play.Find("detergent").transform.localScale);
                Do(play, "drag detergent machineCollider", "wait 1.1");
                // The softener drop did not count: detergent plus three basket drops still leave
                // phase 2, and only the fourth brings phase 3.
                for (int i = 0; i < 3; i++)
                {
                    Do(play, "drag dirtyBasket machineCollider", "wait 1.1");
                }
                Do(play, "wait 1.1");
                Assert.Equal(2, Manager.phase);
                Do(play, "drag dirtyBasket machineCollider", "wait 1.1", "wait 1.1");
                Assert.Equal(3, Manager.phase);
            }
        }
    }
}
