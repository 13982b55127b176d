/*
 * Runs NetworkManager_V3's request queue against a local HTTP server, pumping engine frames by
 * hand. The constructor points Base_URL at that server and installs a new manager as the
 * singleton; Dispose undoes both. The test fails the first of two queued get_gp requests with
 * result 3300. It then clears the error and restarts the queue, checking that the queue drains in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using GameServer;
using PrilaLio;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.Protocol
{
    /// <summary>
    /// The V3 queue: one request at a time; a failed one stays queued for the error popup's retry.
    /// </summary>
    public class NetworkManagerV3Tests : IDisposable
    {
        private readonly StandInServer m_server = StandInServer.Start(0);
        private readonly string m_baseUrl = GameConnectDef.Base_URL;
        private readonly NetworkManager_V3 m_manager;

        public NetworkManagerV3Tests()
        {
            EngineHost.Reset();
            GameConnectDef.Base_URL = m_server.BaseUrl;
            m_manager = new GameObject("NetworkManager").AddComponent<NetworkManager_V3>();
            NetworkManager_V3.Instance = m_manager;
        }

        public void Dispose()
        {
            NetworkManager_V3.Instance = null;
            EngineHost.Reset();
            GameConnectDef.Base_URL = m_baseUrl;
            m_server.Dispose();
        }

        /// <summary>
        /// Both callbacks append to one shared list, which records the order of the outcomes.
        /// </summary>
        private NetworkThreadObject GpThread(List<string> done, string name)
        {
            return new NetworkThreadObject(() => new get_gp_Q(),
                m_manager.createSuccessCall(r => done.Add(name)),
                m_manager.createErrorCall(() => done.Add(name + " error")));
        }

        /// <summary>
        /// Pumps one frame at a time with a 2 ms pause and fails after 10 seconds.
        /// </summary>
        private void RunUntil(Func<bool> condition)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.ElapsedMilliseconds < 10000, "queue did not finish");
                EngineHost.RunFrames(1);
                Thread.Sleep(2);
            }
        }

        [Fact]
        public void FailedRequestStaysQueuedUntilSentAgain()
        {
            List<string> done = new List<string>();
            m_manager.networkThreadObjectList.Add(GpThread(done, "first"));
            // The null entry yields no request and no callback, yet the queue still passes it.
            m_manager.networkThreadObjectList.Add(null);
            m_manager.networkThreadObjectList.Add(GpThread(done, "second"));
            m_server.ResultCode = 3300;

            m_manager.StartConnet();
            RunUntil(() => m_manager.isError);
            // The two extra frames give the queue a chance to move on; the asserts show it stayed
            // on the failed entry with all three entries still listed.
            EngineHost.RunFrames(2);

            Assert.Equal(new[] { "first error" }, done);
            Assert.Equal(3, m_manager.networkThreadObjectList.Count);
            Assert.Contains("3300", m_manager.errorMessage);

            m_server.ResultCode = 0;
            // Clearing isError and calling StartConnet again retries the failed head first, then
            // continues down the queue.
            m_manager.isError = false;
            m_manager.StartConnet();
            RunUntil(() => m_manager.networkThreadObjectList.Count == 0);

            Assert.Equal(new[] { "first error", "first", "second" }, done);
            // Three hits: the failed first attempt, its retry and the second request; the null
            // entry sent nothing.
            Assert.Equal(new[] { "get_gp", "get_gp", "get_gp" }, m_server.Requests);
        }
    }
}
