/*
 * Drives an ObjectManager with three probe objects and a null entry, counting each probe's updates
 * and recording the order of draws, to pin down how the manager treats an object held by
 * update_wait, one whose isEnd turns true, and one whose isFirst holds. Probe answers every
 * BattleObject query from its public fields, so each case is set per object. All probes share one
 * list that collects their names as they are drawn.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests.Battle
{
    /// <summary>
    /// Battle objects: one held by its start animation waits, ended ones leave after the update,
    /// and those marked first are drawn under the units, the rest over them.
    /// </summary>
    public class ObjectManagerTests
    {
        private class Probe : BattleObject
        {
            public bool waiting;
            public bool first;
            /// <summary>
            /// The default end point can never be reached in a test run, so a probe left at it
            /// stays in the manager.
            /// </summary>
            public int endAfter = int.MaxValue;
            public int updates;
            public List<string> drawn;
            public string name;

            public void draw() { drawn.Add(name); }
            public void update() { updates++; }
            public bool isEnd() { return updates >= endAfter; }
            public BattleUnit getUnit() { return null; }
            public void setLink(BattleObject obj) { }
            public bool isFirst() { return first; }
            public bool update_wait() { return waiting; }
        }

        [Fact]
        public void WaitingObjectsHoldEndedOnesLeaveAndFirstOnesDrawUnder()
        {
            List<string> drawn = new List<string>();
            Probe waiting = new Probe { waiting = true, drawn = drawn, name = "waiting" };
            // Trace: the first update brings updates to 1, and the second brings it to 2, where
            // isEnd holds. The third update no longer reaches it, which is why its count is 2 and
            // not 3.
            Probe shot = new Probe { endAfter = 2, drawn = drawn, name = "shot" };
            Probe under = new Probe { first = true, drawn = drawn, name = "under" };
            ObjectManager manager = new ObjectManager();
            manager.add(waiting);
            manager.add(shot);
            manager.add(under);
            // The null entry stays in the list, and the updates and draws below must go through
            // with it there.
            manager.add(null);

            manager.update();
            manager.update();
            manager.update();

            // update_wait answers true every round, so the manager never calls this probe's
            // update.
            Assert.Equal(0, waiting.updates);
            Assert.Equal(2, shot.updates);
            Assert.Equal(3, under.updates);

            manager.drawFirst();
            // drawFirst draws only the probe whose isFirst holds. draw then covers the rest still
            // held: shot has already left, so only waiting remains.
            Assert.Equal(new[] { "under" }, drawn);
            drawn.Clear();
            manager.draw();
            Assert.Equal(new[] { "waiting" }, drawn);

            // After clear, one more update reaches no object, so under's count stays at 3.
            manager.clear();
            manager.update();
            Assert.Equal(3, under.updates);
        }
    }
}
