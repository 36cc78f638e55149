/*
 * Drives the game's platform bridges from Lua and checks what comes back: SDK sign-in and payment
 * answers, Tapjoy ad and placement events, Firebase start and teardown, the Lua socket API,
 * asynchronous HTTP requests, and the 64-bit number and hashing helpers. Every test starts Lua
 * through GameLua.Start and moves frames with GameLua.Steps, because many answers reach Lua only
 * on a later frame. SDK answers are caught by a Lua recorder and read back with Log. Socket tests
 * pair the Lua client with a loopback TcpListener and poll with NextEvent. HTTP tests pair it with
 * a loopback HttpListener and poll with Reply, and the one test that sets the static
 * PlatformSdk.Success clears it again.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TapjoyUnity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlatformTests
    {
        // The object the platform SDK answers, with the game's PayCallBack on it, and Lua's LSdkCallback logging every call.
        static void StartWithPayCallBack()
        {
            // __index hands back a recorder for any missing key, so no callback name has to be
            // declared. Each entry is the key, a colon and the arguments joined by commas;
            // select('#') counts trailing nils, and tostring turns nil and userdata into text. A
            // test can replace one callback by plain assignment, which stores a real field that
            // __index then no longer reaches.
            GameLua.Start("log = {} LSdkCallback = setmetatable({}, {__index = function(t, k) return function(...) "
                + "local a = {...} for i = 1, select('#', ...) do a[i] = tostring(a[i]) end "
                + "log[#log + 1] = k .. ':' .. table.concat(a, ',') end end})");
            new GameObject(PlatformSdk.PayObject).AddComponent<PayCallBack>();
        }

        /// <summary>
        /// Gives all recorded entries joined by ';', or an empty string when nothing was recorded.
        /// </summary>
        static string Log()
        {
            return (string)GameLua.Run("return table.concat(log, ';')")[0];
        }

        [Fact]
        public void SignInAndPaymentFromLuaAreAnsweredFailedThroughPayCallBack()
        {
            StartWithPayCallBack();
            // Neither call answers at once, so the log stays empty until a frame has run.
            GameLua.Run("SdkWrapper.login('guest') SdkWrapper.pay('p1', 1, 'gem', 600, 'a', 'b', 'c')");
            Assert.Equal("", Log());
            // One step delivers both answers in call order; with PlatformSdk.Success left null,
            // each one becomes OnPayCallBack:fail.
            GameLua.Steps(1);
            Assert.Equal("OnPayCallBack:fail;OnPayCallBack:fail", Log());
        }

        [Fact]
        public void SuccessGivenByATestGoesToOnGooglePaySucAndTheLoginListener()
        {
            StartWithPayCallBack();
            // Success is a static hook: its string for the method and first argument becomes the
            // success answer, so googlePay with 'gem60' yields 'googlePay=gem60'.
            PlatformSdk.Success = (method, args) => method + "=" + args[0];
            try
            {
                // googlePay successes go to onGooglePaySuc, while login goes to the method named
                // by setLoginListener (here OnIosPayProving) instead of OnPayCallBack.
                GameLua.Run("SdkWrapper.googlePay('gem60', 'u1') SdkWrapper.setLoginListener('PayCallBack', 'OnIosPayProving') "
                    + "SdkWrapper.login('guest')");
                GameLua.Steps(1);
                Assert.Equal("onGooglePaySuc:googlePay=gem60;OnIosPayProving:login=guest", Log());
            }
            finally
            {
                // Cleared even when an assert throws, so later tests get the failing answers
                // again.
                PlatformSdk.Success = null;
            }
        }

        [Fact]
        public void AdRequestFromLuaIsAnsweredNoContentUntilTopjoyMgrIsDisabled()
        {
            StartWithPayCallBack();
            // While this component is enabled, content requests get a failure answer; the second
            // half of the test shows that disabling it stops further answers.
            var mgr = new GameObject("Tapjoy").AddComponent<TopjoyMgr>();
            GameLua.Steps(1);
            // The assignment replaces the recorder for PMRequestFailureResponse only, logging
            // 'name:error' so the placement's name can be checked.
            GameLua.Run("p = TapjoyUnity.TJPlacement.CreatePlacement('offerwall') p:RequestContent() "
                + "LSdkCallback.PMRequestFailureResponse = function(pl, e) log[#log + 1] = pl:GetName() .. ':' .. e end");
            GameLua.Steps(2);
            Assert.Equal("offerwall:no content", Log());
            mgr.enabled = false;
            GameLua.Run("p:RequestContent()");
            GameLua.Steps(2);
            // After disabling, the second request adds no entry within two steps, so the log still
            // holds only the first answer.
            Assert.Equal("offerwall:no content", Log());
        }

        [Fact]
        public void EveryTapjoyAndPlacementEventReachesLuaSdkCallback()
        {
            StartWithPayCallBack();
            new GameObject("Tapjoy").AddComponent<TopjoyMgr>();
            GameLua.Steps(1);
            // Created from C# so that handlers taking a TJPlacement can be given a real one.
            var placement = TJPlacement.CreatePlacement("offerwall");
            foreach (var type in new[] { typeof(Tapjoy), typeof(TJPlacement) })
            {
                // Each public event is read through a private static field of the same name, which
                // is expected to hold the subscribers forwarding to Lua; a field still null here
                // would fail on handler.Method.
                foreach (var ev in type.GetEvents())
                {
                    var handler = (Delegate)type.GetField(ev.Name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    // Arguments come from parameter types: string gets "x", int gets 7,
                    // TJPlacement gets the placement, and any other type gets a new
                    // TJActionRequest.
                    var args = Array.ConvertAll(handler.Method.GetParameters(), p => p.ParameterType == typeof(string) ? "x"
                        : p.ParameterType == typeof(int) ? 7 : p.ParameterType == typeof(TJPlacement) ? placement : (object)new TJActionRequest());
                    handler.DynamicInvoke(args);
                }
            }
            string log = Log();
            Assert.Equal(24, log.Split(';').Length);
            // A (string, int) event records as 'AwardCurrencyResponse:x,7', and the ';' after it
            // shows it is not the last entry; a TJPlacement argument prints as its type name.
            Assert.Contains("AwardCurrencyResponse:x,7;", log);
            Assert.Contains("PMRewardRequestResponse:TapjoyUnity.TJPlacement,x,7", log);
        }

        [Fact]
        public void FirebaseMessagingIsSetUpOnStartAndFreedOnDestroy()
        {
            GameLua.Start();
            var go = new GameObject("Firebase");
            go.AddComponent<FirebaseSdkMgr>();
            // One step lets the component start. Destroy is carried out only on the following
            // step.
            GameLua.Steps(1);
            UnityEngine.Object.Destroy(go);
            GameLua.Steps(1);
            // Unity's equality treats a destroyed object as null, so this holds once that step has
            // removed it.
            Assert.True(go == null);
        }

        // Polls CustomApi.socket_getevent from Lua until an event comes; gives back its decoded bytes.
        static byte[] NextEvent(int id)
        {
            // Makes up to 500 tries 10 ms apart, so it waits about five seconds or more before
            // TimeoutException. It does not step the game loop, because socket events are queued
            // from pool callbacks. Each non-empty answer takes one event, so successive calls see
            // successive events.
            for (int i = 0; i < 500; i++)
            {
                string e = (string)GameLua.Run("return CustomApi.socket_getevent(" + id + ")")[0];
                if (e != "")
                {
                    return Convert.FromBase64String(e);
                }
                Thread.Sleep(10);
            }
            throw new TimeoutException("no socket event");
        }

        // True when the server's end of a connection sees it closed (an end of stream or a reset).
        static bool Closed(Socket peer)
        {
            // A graceful close makes Receive return 0, and a reset throws ConnectionReset. Data
            // arriving, the 5-second timeout, or any other socket error all count as not closed.
            peer.ReceiveTimeout = 5000;
            try
            {
                return peer.Receive(new byte[4]) == 0;
            }
            catch (SocketException e)
            {
                return e.SocketErrorCode == SocketError.ConnectionReset;
            }
        }

        static int Connect(int port)
        {
            return Convert.ToInt32(GameLua.Run("local id = CustomApi.socket_create('127.0.0.1', " + port + ", 5) "
                + "CustomApi.socket_connect(id) return id")[0]);
        }

        [Fact]
        public void SocketFromLuaCarriesDataBothWaysAsBase64()
        {
            GameLua.Start();
            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                int id = Connect(((IPEndPoint)server.LocalEndpoint).Port);
                // AcceptSocket blocks until the Lua client's connect arrives, so Connect has to be
                // called first.
                using (var peer = server.AcceptSocket())
                {
                    // The first event after the connection is the single byte 2.
                    Assert.Equal(new byte[] { 2 }, NextEvent(id));
                    // socket_send takes base64 text, and the server must read exactly "hello".
                    GameLua.Run("CustomApi.socket_send(" + id + ", 'aGVsbG8=')");
                    var buf = new byte[16];
                    Assert.Equal("hello", Encoding.ASCII.GetString(buf, 0, peer.Receive(buf)));
                    peer.Send(Encoding.ASCII.GetBytes("hi"));
                    // Data from the server comes back as one event: the byte 4 followed by the
                    // bytes as received.
                    Assert.Equal(new byte[] { 4, (byte)'h', (byte)'i' }, NextEvent(id));
                    GameLua.Run("CustomApi.socket_close(" + id + ")");
                    Assert.True(Closed(peer));
                }
            }
            finally
            {
                // Stopped in finally so the port is released even when an assertion throws.
                server.Stop();
            }
        }

        [Fact]
        public void RefusedAndDroppedConnectionsComeBackAsEvents()
        {
            GameLua.Start();
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            try
            {
                int id = Connect(port);
                // The server closes its end at once, so the client sees the byte 2 and then the
                // byte 3.
                server.AcceptSocket().Close();
                Assert.Equal(new byte[] { 2 }, NextEvent(id));
                Assert.Equal(new byte[] { 3 }, NextEvent(id));
            }
            finally
            {
                // Stopping here frees the port, so the next connect to it is refused.
                server.Stop();
            }
            int refused = Connect(port);
            // The refused connect queues a disconnect and an error, from two pool callbacks in either order.
            var codes = new[] { NextEvent(refused)[0], NextEvent(refused)[0] };
            // Sorting removes the dependence on which of the two callbacks ran first.
            Array.Sort(codes);
            Assert.Equal(new byte[] { 1, 3 }, codes);
            // Releases every socket CustomApi still holds, the refused one included.
            GameLua.Run("CustomApi.close_all_socket()");
        }

        [Fact]
        public void CloseAllSocketClosesEveryOpenSocket()
        {
            GameLua.Start();
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                int port = ((IPEndPoint)server.LocalEndpoint).Port;
                int a = Connect(port), b = Connect(port);
                using (var pa = server.AcceptSocket())
                using (var pb = server.AcceptSocket())
                {
                    // Waiting for each client's first event makes sure both are connected before
                    // close_all_socket runs.
                    NextEvent(a);
                    NextEvent(b);
                    GameLua.Run("CustomApi.close_all_socket()");
                    // && checks pb only when pa has closed, so a failure on pa stops the check
                    // there.
                    Assert.True(Closed(pa) && Closed(pb));
                }
            }
            finally
            {
                // Repeated in finally so the sockets are released even when an assertion above
                // fails.
                GameLua.Run("CustomApi.close_all_socket()");
                server.Stop();
            }
        }

        // A local HTTP server that answers each request with its method, query, header X-Key and body.
        static HttpListener Serve(out string url)
        {
            // HttpListener needs a concrete port in its prefix, so a TcpListener on port 0 borrows
            // a free one and is stopped, and that port goes into url. The loop runs on the pool
            // until GetContextAsync throws after the caller's using closes the listener. The reply
            // is the method, query, X-Key, content type and body joined by single spaces, with
            // missing parts left empty; /missing gets 404.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var http = new HttpListener();
            http.Prefixes.Add(url);
            http.Start();
            Task.Run(async () =>
            {
                while (http.IsListening)
                {
                    HttpListenerContext c;
                    try { c = await http.GetContextAsync(); } catch { return; }
                    string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                    string text = c.Request.HttpMethod + " " + c.Request.Url.Query + " " + c.Request.Headers["X-Key"]
                        + " " + c.Request.ContentType + " " + body;
                    c.Response.StatusCode = c.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    c.Response.OutputStream.Write(data, 0, data.Length);
                    c.Response.Close();
                }
            });
            return http;
        }

        // Steps the loop until CustomApi.GetHttpResponse gives the request's reply.
        static string Reply(object id)
        {
            // Each try first steps one frame, so a reply handed to Lua on the loop can arrive,
            // then asks GetHttpResponse, which gives "" until the reply is in. The id is written
            // into the chunk through its ToString. After 500 tries it throws TimeoutException.
            for (int i = 0; i < 500; i++)
            {
                GameLua.Steps(1);
                string r = (string)GameLua.Run("return CustomApi.GetHttpResponse(" + id + ")")[0];
                if (r != "")
                {
                    return r;
                }
                Thread.Sleep(10);
            }
            throw new TimeoutException("no http reply");
        }

        [Fact]
        public void HttpGetFromLuaReturnsTheReplyOnceItHasArrived()
        {
            GameLua.Start();
            using (var http = Serve(out string url))
            {
                // The parameters are appended after '?&', so 'a=1&b=2' reaches the server as
                // '?&a=1&b=2'. The reply ends in three spaces for the missing key, content type
                // and body.
                var r = GameLua.Run("local id = CustomApi.AsyncHttpGet('" + url + "q', 'a=1&b=2', 5) "
                    + "return id, CustomApi.GetHttpResponse(id)");
                // Asked in the same chunk as the request, GetHttpResponse gives "" because nothing
                // has arrived yet.
                Assert.Equal("", r[1]);
                Assert.Equal("GET ?&a=1&b=2   ", Reply(r[0]));
            }
        }

        [Fact]
        public void HttpGetErrorGivesErrorText()
        {
            GameLua.Start();
            using (var http = Serve(out string url))
            {
                var id = GameLua.Run("return CustomApi.AsyncHttpGet('" + url + "missing', '', 5)")[0];
                Assert.Equal("www.error", Reply(id));
            }
        }

        [Fact]
        public void HttpByHeadersPostsTheBodyAsJsonWithTheGivenHeaders()
        {
            GameLua.Start();
            using (var http = Serve(out string url))
            {
                // The header table is read as name and value pairs, so X-Key gets k1, and the
                // trailing unpaired 'Odd' does not stop the request. The body is sent as
                // application/json with the given method.
                var id = GameLua.Run("return CustomApi.AsyncHttpGetByHeaders('" + url + "', {'X-Key', 'k1', 'Odd'}, 5, "
                    + "'POST', '{\"n\":1}')")[0];
                Assert.Equal("POST  k1 application/json {\"n\":1}", Reply(id));
            }
        }

        [Fact]
        public void HttpPostSendsTheFormAsThePostBody()
        {
            GameLua.Start();
            using (var http = Serve(out string url))
            {
                // Called straight from C#. The form goes as the POST body with
                // application/x-www-form-urlencoded, and the empty query and missing key leave two
                // empty fields.
                Assert.Equal("POST   application/x-www-form-urlencoded a=1&b=2", Reply(CustomApi.AsyncHttpPost(url, "a=1&b=2", 5)));
            }
        }

        [Fact]
        public void NumberServicesFromLuaMakeSplitCompareShiftCodeAndHash()
        {
            GameLua.Start();
            var r = GameLua.Run("return CustomApi.mkint64(1, 2), CustomApi.mkint64(4294967295, 4294967295), "
                + "CustomApi.high32('-1'), CustomApi.low32('8589934593'), CustomApi.cmpint64('9', '10'), "
                + "CustomApi.cmpuint64('18446744073709551615', '1'), CustomApi.bitShiftLeft(1, 33), CustomApi.bitShiftRight(-8, 1), "
                + "CustomApi.encode_uint64('300'), CustomApi.encode_int64('-1'), CustomApi.decode_int64(CustomApi.encode_int64('-1')), "
                + "CustomApi.decode_uint64('MAE='), CustomApi.decode_uint64('BQ=='), CustomApi.SHA256Encrypt('abc')");
            // mkint64 takes the low word first: 1 + 2 × 4294967296 = 8589934593. All 64 bits set
            // reads as signed -1.
            Assert.Equal("8589934593", r[0]);
            Assert.Equal("-1", r[1]);
            // high32 of -1 is all ones, 4294967295; low32 of 8589934593 is 1.
            Assert.Equal(4294967295.0, Convert.ToDouble(r[2]));
            Assert.Equal(1.0, Convert.ToDouble(r[3]));
            // cmpint64 compares by value, not as text, so 9 against 10 gives -1. cmpuint64 treats
            // the maximum as unsigned, so it is greater than 1.
            Assert.Equal(-1.0, Convert.ToDouble(r[4]));
            Assert.Equal(1.0, Convert.ToDouble(r[5]));
            // bitShiftLeft acts as a 32-bit shift here: 1 shifted by 33 gives 2, the same as a
            // shift by 1. bitShiftRight keeps the sign, so -8 by 1 gives -4.
            Assert.Equal("2", r[6]);
            Assert.Equal("-4", r[7]);
            // In both encodings the first byte's high nibble equals the count of little-endian
            // bytes after it. 300 = 0x012C gives 0x20 then 2C 01, and -1 gives 0x80 then eight
            // 0xFF bytes.
            Assert.Equal(new byte[] { 0x20, 0x2C, 0x01 }, Convert.FromBase64String((string)r[8]));
            Assert.Equal(new byte[] { 0x80, 255, 255, 255, 255, 255, 255, 255, 255 }, Convert.FromBase64String((string)r[9]));
            // Decoding that 9-byte encoding gives 1, then 9 (the number of bytes it took), then
            // the text "-1".
            Assert.Equal(new byte[] { 1, 9, (byte)'-', (byte)'1' }, Convert.FromBase64String((string)r[10]));
            Assert.Equal(new byte[] { 0, 2, (byte)'0' }, Convert.FromBase64String((string)r[11]));
            Assert.Equal(new byte[] { 1, 1, (byte)'5' }, Convert.FromBase64String((string)r[12]));
            // SHA256Encrypt returns the digest as lowercase hex.
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", r[13]);
        }
    }
}
