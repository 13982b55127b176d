/*
 * Sends one get_gp_Q through NetworkThreadObject to a local HTTP server and checks three outcomes:
 * a decoded reply, an error reply routed to the error callback, and dummy mode, which sends
 * nothing. Send starts the object and polls update() until it reports done. The callbacks copy
 * what they receive into fields, which the asserts read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using GameServer;
using PrilaLio;
using PrilaLio.GameConnect;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.Protocol
{
    /// <summary>
    /// A request sent through the client's own classes to the server stand-in.
    /// </summary>
    public class RequestTests : IDisposable
    {
        private readonly StandInServer m_server = StandInServer.Start(0);
        private readonly string m_baseUrl = GameConnectDef.Base_URL;

        /// <summary>
        /// xUnit builds a new instance for each test, so these start as null or 0 and hold only the
        /// current request's callbacks.
        /// </summary>
        private GssProtocolBase m_response;
        private int m_errorNumber;
        private string m_errorMessage;
        private string m_errorProtocol;
        private NetworkThreadObject m_errorState;

        public RequestTests()
        {
            GameConnectDef.Base_URL = m_server.BaseUrl + "proto/if/";
        }

        public void Dispose()
        {
            GameConnectDef.Base_URL = m_baseUrl;
            m_server.Dispose();
        }

        /// <summary>
        /// The success callback stores the reply, and the error callback stores the number,
        /// message, protocol name and object it was given.
        /// </summary>
        private NetworkThreadObject Send(bool dummy = false, int dummycode = 0)
        {
            NetworkThreadObject obj = new NetworkThreadObject(
                () => new get_gp_Q { user_id = 12, term_id = "term" },
                r => m_response = r,
                (type, message, number, connect_string, state) =>
                {
                    m_errorNumber = number;
                    m_errorMessage = message;
                    m_errorProtocol = connect_string;
                    m_errorState = state;
                }, dummy, 10, dummycode);
            // With 3300 listed here, an error with that code sets m_isSkip, yet the error callback
            // still runs.
            obj.m_skipErrorNumber = new List<int> { 3300 };
            obj.start();
            Stopwatch clock = Stopwatch.StartNew();
            // update() returns true once the request has finished; it is polled every 5 ms, with a
            // 10-second limit.
            while (!obj.update())
            {
                Assert.True(clock.ElapsedMilliseconds < 10000, "no answer");
                Thread.Sleep(5);
            }
            return obj;
        }

        [Fact]
        public void AnswerIsDecodedIntoTheResponseClass()
        {
            // The server's default answer has result code 0, which decodes as success 1, gp 0 and
            // _error SUCCESS.
            Send();

            get_gp_R r = Assert.IsType<get_gp_R>(m_response);
            Assert.Equal(1, r.success);
            Assert.Equal(0, r.gp);
            Assert.Equal(GameConnectError.SUCCESS, r._error);
            Assert.Equal(new[] { "get_gp" }, m_server.Requests);
            // A null m_errorState shows the error callback never ran.
            Assert.Null(m_errorState);
        }

        [Fact]
        public void ErrorAnswerReachesConnectError()
        {
            m_server.ResultCode = 3300;
            m_server.Message = "通信エラー";

            NetworkThreadObject obj = Send();

            Assert.Null(m_response);
            Assert.Same(obj, m_errorState);
            Assert.Equal(3300, m_errorNumber);
            Assert.Equal("通信エラー", m_errorMessage);
            // The server's message arrives unchanged, and connect_string carries the protocol name
            // rather than a URL.
            Assert.Equal("get_gp", m_errorProtocol);
            Assert.Equal(3300, obj.error_code);
            Assert.True(obj.m_isSkip);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(5)]
        public void DummyConnectSendsNothingAndAnswersItsCode(int dummycode)
        {
            // Dummy mode makes no HTTP request, and the success callback never runs.
            NetworkThreadObject obj = Send(true, dummycode);

            Assert.Empty(m_server.Requests);
            Assert.Null(m_response);
            Assert.Equal(dummycode, m_errorNumber);
            // With code 5 the error callback gets 5 and the object itself; with code 0 it never
            // receives the object, and the number stays 0.
            Assert.Equal(dummycode != 0, m_errorState == obj);
        }
    }
}
