using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests.MenuCore
{
    public class ScratchTests : IDisposable
    {
        private readonly StandInServer m_server = StandInServer.Start(0);
        private readonly ITestOutputHelper m_out;
        public ScratchTests(ITestOutputHelper o) { m_out = o; m_server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers"); }
        public void Dispose() { EngineHost.Reset(); m_server.Dispose(); }

        string objs()
        {
            FieldInfo list = typeof(GGeneObjectManager).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            var l = (List<GGeneObjectInterface>)list.GetValue(MenuScene.m_instance.m_ggeneObjManager);
            return string.Join(",", l.Select(o => o.GetType().Name + (o.isEnd() ? "(end)" : "") + "[io" + o._isInOutAnimetionEnd() + " skip" + o.isSkipInput() + " " + string.Join(" ", o.GetType().GetFields(BindingFlags.NonPublic|BindingFlags.Instance).Where(f => f.Name == "report" || f.Name == "m_connect").Select(f => f.Name + "=" + f.GetValue(o))) + "]"));
        }

        [Fact]
        public void Scratch()
        {
            EngineHost.Reset();
            StringWriter log = new StringWriter();
            EngineHost.Log = log;
            Host.Program.Start(Path.Combine(Path.GetTempPath(), "scratch-" + Guid.NewGuid().ToString("N")), m_server.BaseUrl);
            var steps = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "register.txt")).ToList();
            steps.AddRange(File.ReadAllLines("/tmp/stackscratch/steps.txt"));
            foreach (string line in steps)
            {
                int n = m_server.Requests.Length;
                bool ok = Host.Program.Step(line.Trim());
                if (line.StartsWith("#") || line.Trim().Length == 0) continue;
                var c = MenuScene.m_instance.m_cautionObject;
                m_out.WriteLine(line + " -> " + ok + " top " + Host.Program.TopScreen() + " on_menu " + MenuScene.m_instance.on_menu + " gmenu " + MenuScene.m_instance.g_menu.isMainWindow() + MenuScene.m_instance.g_menu.isMenuObject() + MenuScene.m_instance.g_menu.isWaitInput() + " objs " + objs() + " req " + string.Join(",", m_server.Requests.Skip(n)) + (c == null ? "" : " CAUTION " + string.Join("", c.Text.Select(t => t.str))));
            }
            m_out.WriteLine(string.Join("\n", log.ToString().Split('\n').Where(s => s.StartsWith("Exception")).Take(10)));
        }
    }
}
