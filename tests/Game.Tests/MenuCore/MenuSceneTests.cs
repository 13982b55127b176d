/*
 * Drives MenuScene frame by frame to check when its screen stack changes and how its request queue
 * runs. Probe screens log each lifecycle call and the answers to their startConnect and
 * returnConnect into a shared list. They also count their main calls, so the tests can assert the
 * exact order of calls. Changes requested on the stack only take effect once frames run.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests.MenuCore
{
    /// <summary>
    /// MenuScene's stack of screens and its queue of requests.
    /// </summary>
    public class MenuSceneTests
    {
        /// <summary>MenuScene loads its FrameWork animations from Resources, where the host puts them.</summary>
        public MenuSceneTests()
        {
            Host.BlankAnimations.Add();
        }

        /// <summary>
        /// Shares one log list with the other probes, so the log keeps the order of calls across
        /// all screens.
        /// </summary>
        private class Probe : MenuScene.MenuSubScene
        {
            private readonly string m_name;
            private readonly List<string> m_log;
            public int mains;

            public Probe(string name, List<string> log)
            {
                m_name = name;
                m_log = log;
            }

            public override void init() { m_log.Add(m_name + ".init"); }
            public override void main(IResInput input) { mains++; }
            public override void nextScene() { m_log.Add(m_name + ".nextScene"); }
            public override void restart() { m_log.Add(m_name + ".restart"); }
            public override void popFunc() { m_log.Add(m_name + ".popFunc"); }
            public override void exit() { m_log.Add(m_name + ".exit"); }
            public override NetworkThreadObject[] startConnect() { return answer(); }
            public override NetworkThreadObject[] returnConnect() { return answer(); }

            /// <summary>A request that answers at once and logs its answer.</summary>
            private NetworkThreadObject[] answer()
            {
                return new NetworkThreadObject[] { new NetworkThreadObject(() => null, r => m_log.Add(m_name + ".answer"), null, true, 0) };
            }
        }

        /// <summary>
        /// Each call is one frame, given a fresh input.
        /// </summary>
        private static void frames(MenuScene menu, int n)
        {
            for (int i = 0; i < n; i++)
            {
                menu.main(new IResInput());
            }
        }

        /// <summary>
        /// A new screen's init follows the answers of its startConnect (the next frame here), a
        /// screen on top again restarts after the answers of its returnConnect (the same frame).
        /// </summary>
        [Fact]
        public void AddPopAndClearChangeTheStackAtTheNextFrameInOrder()
        {
            List<string> log = new List<string>();
            MenuScene menu = new MenuScene();
            Probe a = new Probe("a", log);
            Probe b = new Probe("b", log);

            menu.clearAddScene(a);
            frames(menu, 2);
            menu.addSubScene(b);
            // addSubScene has not changed the stack yet; b becomes top only once frames run.
            Assert.Same(a, menu.getTopScene());
            frames(menu, 2);
            Assert.Same(b, menu.getTopScene());
            menu.popScene();
            frames(menu, 1);
            menu.clearAddScene(new Probe("c", log));
            frames(menu, 2);

            // When c replaces the stack, the cleared screen a gets popFunc before exit, the same
            // order the popped b got.
            Assert.Equal(new string[] { "a.answer", "a.init", "a.nextScene", "b.answer", "b.init", "b.popFunc", "b.exit", "a.answer", "a.restart", "a.popFunc", "a.exit", "c.answer", "c.init" }, log);
            // Seven frames run in all, and a's main is called on only two of them.
            Assert.Equal(2, a.mains);
        }

        [Fact]
        public void RequestsRunInTurnAndAnErrorEndsTheQueueWithACaution()
        {
            MenuScene menu = new MenuScene();
            Probe screen = new Probe("s", new List<string>());
            menu.clearAddScene(screen);
            frames(menu, 2);
            List<string> calls = new List<string>();

            // The null entry does not stop the queue. The object built with the extra 3101
            // argument ends in its error call. The object after it never runs, so the first error
            // ends the queue.
            menu.connectStart(
                new NetworkThreadObject(() => null, menu.createSuccessCall(r => calls.Add("ok")), menu.createErrorCall(() => calls.Add("error1")), true, 0),
                null,
                new NetworkThreadObject(() => null, menu.createSuccessCall(r => calls.Add("ok2")), menu.createErrorCall(() => calls.Add("error2")), true, 0, 3101),
                new NetworkThreadObject(() => null, menu.createSuccessCall(r => calls.Add("ok3")), menu.createErrorCall(() => calls.Add("error3")), true, 0));
            // The cap of 1000 frames ends the loop even if the queue never empties.
            for (int i = 0; i < 1000 && menu.ntObjects.Count > 0; i++)
            {
                frames(menu, 1);
            }

            Assert.Equal(new string[] { "ok", "error2" }, calls);
            // Over the setup frames and every queue frame, the screen's main is called once in
            // all.
            Assert.Equal(1, screen.mains);
            // The error left a caution object on the menu.
            Assert.NotNull(menu.m_cautionObject);
        }

        /// <summary>
        /// After matchup_start the coliseum's confirmation clears every object as it ends; the
        /// screen change goes on and the battle is on top.
        /// </summary>
        [Fact]
        public void ScreenChangeGoesOnWhenAnObjectClearsTheListAsItEnds()
        {
            MenuScene menu = new MenuScene();
            menu.clearAddScene(new MenuScene.MenuSubScene());
            frames(menu, 2);
            menu.addGGeneObject(new ColiseumConform(menu, null) { cleanallobj = true });
            MenuScene.MenuSubScene battle = new MenuScene.MenuSubScene();

            menu.clearAddScene(battle);
            // Only one frame runs, so the screen change must go through in the same frame in which
            // the object clears the list.
            frames(menu, 1);

            Assert.Same(battle, menu.getTopScene());
        }
    }
}
