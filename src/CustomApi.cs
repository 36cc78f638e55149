/*
 * Static helpers that give callers integer handles and plain strings instead of objects. Sockets
 * and HTTP requests are known by ids, binary data crosses the boundary as Base64, and 64-bit
 * integers travel as decimal strings. socket_create registers a TcpClient under a new id.
 * socket_connect, socket_send and socket_close act on that client, and socket_getevent polls the
 * events its background callbacks queue. HTTP calls hand a request to LuaManager and return an id,
 * and GetHttpResponse later reads the response text for that id from s_http_reponses. The
 * encode/decode helpers pack integers into a compact length-prefixed byte form.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System;
using System.Threading;
using System.IO;
using System.Net;
using LuaFramework;
public class CustomApi
{
    /// <summary>
    /// Last socket id handed out. It is pre-incremented, so the first socket gets 1001. As a ushort
    /// it wraps from 65535 to 0, and socket_create skips any id still in s_sockets.
    /// </summary>
    static ushort s_socketid = 1000;
    /// <summary>
    /// Last request id. The first HTTP call returns 1001. Unlike socket ids, it is never checked
    /// against existing entries.
    /// </summary>
    static int s_requestid = 1000;
    /// <summary>
    /// Open clients by id. Entries are removed only by socket_close and close_all_socket, and this
    /// dictionary is accessed without a lock.
    /// </summary>
    static Dictionary<int, TcpClient> s_sockets = new Dictionary<int, TcpClient>();
    /// <summary>
    /// Response bodies by request id. They are written from async callbacks, so every access here
    /// locks the dictionary. Nothing in this class removes entries.
    /// </summary>
    public static Dictionary<int, string> s_http_reponses = new Dictionary<int, string>();

    public static int socket_create(string host, int port, int timeout)
    {
        // Advances until it finds a free id, which only matters after the counter has wrapped
        // round.
        while (s_sockets.ContainsKey(++s_socketid)) { }
        // Only configuration is stored here; no network activity happens until socket_connect.
        TcpClient cli = new TcpClient();
        cli.host = host;
        cli.port = port;
        cli.timeout = timeout;
        s_sockets[s_socketid] = cli;
        return s_socketid;
    }

    public static string UrlEncode(string str)
    {
        return string.Empty;
    }

    public static string GetHttpResponse(int requestid)
    {
        // Returns an empty string until a body has been stored. Reading does not remove the entry,
        // so later calls return the same body.
        string ret = string.Empty;
        lock (s_http_reponses)
        {
            s_http_reponses.TryGetValue(requestid, out ret);
        }
        return ret == null ? string.Empty : ret;
    }

    static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
    {
        // Accepts a server certificate only when the platform reported no policy errors.
        return errors == SslPolicyErrors.None;
    }

    public static int AsyncHttpGet(string url, string param_list_str, int timeout)
    {
        LuaManager.HttpRequest prefs = new LuaManager.HttpRequest();
        prefs.reqid = ++s_requestid;
        prefs.url = url;
        prefs.param_list_str = param_list_str;
        prefs.timeout = timeout;
        LuaManager.Instance.HttpGet(prefs);

        // The id is returned before any response exists; callers poll GetHttpResponse with it.
        return prefs.reqid;
    }

    public static int AsyncHttpGetByHeaders(string url, string[] param_list_str, int timeout, string type, string body)
    {
        LuaManager.HttpRequest prefs = new LuaManager.HttpRequest();
        prefs.reqid = ++s_requestid;
        prefs.url = url;
        prefs.timeout = timeout;
        Dictionary<string, string> header = new Dictionary<string, string>();
        // Reads the array as name, value pairs, and a trailing unpaired entry is ignored:
        // ["A","1","B"] yields only A: 1. A repeated name makes Dictionary.Add throw.
        for (int ii = 0; ii + 1 < param_list_str.Length; ii += 2)
        {
            header.Add(param_list_str[ii], param_list_str[ii + 1]);
        }
        LuaManager.Instance.HttpGetByHeaders(prefs, header, type, body);

        return prefs.reqid;
    }

    public static int AsyncHttpPost(string url, string param_list_str, int timeout)
    {
        LuaManager.HttpRequest prefs = new LuaManager.HttpRequest();
        prefs.reqid = ++s_requestid;
        prefs.url = url;
        prefs.param_list_str = param_list_str;
        prefs.timeout = timeout;
        Dictionary<string, string> header = new Dictionary<string, string>();
        header.Add("Content-Type", "application/x-www-form-urlencoded");
        // The parameter string goes out as a form-encoded POST body rather than being appended to
        // the URL.
        LuaManager.Instance.HttpGetByHeaders(prefs, header, "POST", param_list_str);

        return prefs.reqid;
    }

    static void ProcHttpReponse(int reqid, IAsyncResult asynchronousResult)
    {
        try
        {
            // The request object arrives as AsyncState, so it must be the state object passed when
            // the request was started.
            HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
            HttpWebResponse response = (HttpWebResponse)webRequest.EndGetResponse(asynchronousResult);
            StreamReader streamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            string ret = streamReader.ReadToEnd();
            streamReader.Close();
            lock (s_http_reponses)
            {
                // Uses the indexer rather than Add, so a repeated id overwrites instead of
                // throwing.
                s_http_reponses[reqid] = ret;
            }

        }
        catch (Exception ex)
        {
            // On any failure nothing is stored, so GetHttpResponse keeps returning empty for this
            // id.
            string msg = ex.ToString();
        }
    }

    static void ParserHttpParamList(string param_list_str, Dictionary<string, string> param_list)
    {
        // Splits "a=1&b=2" into a: 1 and b: 2. Only the text between the first and second '=' is
        // kept, so "a=1=2" gives a: 1. Pieces without '=' are skipped, a later duplicate key
        // overwrites, and nothing is URL-decoded.
        string[] param_strs = param_list_str.Split('&');
        foreach (string param_str in param_strs)
        {
            string[] param_pair = param_str.Split('=');
            if (param_pair.Length > 1)
            {
                param_list[param_pair[0]] = param_pair[1];
            }
        }
    }

    public static void socket_connect(int sockid)
    {
        TcpClient cli = null;
        // Unknown ids are ignored silently, here and in the other socket_ functions.
        if (s_sockets.TryGetValue(sockid, out cli))
        {
            cli.Connect();
        }
    }

    public static void socket_send(int sockid, string data)
    {
        TcpClient cli = null;
        if (s_sockets.TryGetValue(sockid, out cli))
        {
            // data is Base64. Invalid Base64 throws FormatException here, before anything is sent.
            cli.SendBuff(decode_str(data));
        }
    }

    public static string socket_getevent(int sockid)
    {
        byte[] data = null;
        TcpClient cli = null;
        if (s_sockets.TryGetValue(sockid, out cli))
        {
            data = cli.PopEvent();
        }
        // Returns one queued event per call as Base64, with its event code in the first byte.
        // Returns an empty string when no event is queued or the id is unknown.
        return data == null ? string.Empty : encode_str(data);
    }

    public static void socket_close(int sockid)
    {
        TcpClient cli = null;
        if (s_sockets.TryGetValue(sockid, out cli))
        {
            cli.Close();
            // After removal, this id can be handed out again only once the counter wraps round.
            s_sockets.Remove(sockid);
        }
    }

    public static string mkint64(uint low32, uint high32)
    {
        // Combines two 32-bit halves: high 1 and low 2 give 4294967298. A high half with its top
        // bit set lands in the sign bit, so both halves 0xFFFFFFFF give -1.
        return ((((Int64)high32) << 32) + low32).ToString();
    }

    public static string mkuint64(uint low32, uint high32)
    {
        // Same combination read as unsigned: both halves 0xFFFFFFFF give 18446744073709551615.
        return ((((UInt64)high32) << 32) + low32).ToString();
    }

    public static int cmpint64(string a, string b)
    {
        // Parse throws on non-numeric or out-of-range text; there is no fallback.
        Int64 x = Int64.Parse(a);
        Int64 y = Int64.Parse(b);

        if (x < y) return -1;
        else if (x > y) return 1;
        else return 0;
    }

    public static int cmpuint64(string a, string b)
    {
        UInt64 x = UInt64.Parse(a);
        UInt64 y = UInt64.Parse(b);

        if (x < y) return -1;
        else if (x > y) return 1;
        else return 0;
    }

    public static UInt32 high32(string int64str)
    {
        // A minus sign selects signed parsing, so both "-1" and "18446744073709551615" are
        // accepted. The signed shift keeps sign bits, so "-1" yields 4294967295.
        if (int64str.IndexOf('-') < 0)
        {
            UInt64 uvalue = UInt64.Parse(int64str);
            return (UInt32)(uvalue >> 32) & UInt32.MaxValue;
        }
        else
        {
            Int64 lvalue = Int64.Parse(int64str);
            return (UInt32)(lvalue >> 32) & UInt32.MaxValue;
        }
    }

    public static UInt32 low32(string int64str)
    {
        if (int64str.IndexOf('-') < 0)
        {
            UInt64 uvalue = UInt64.Parse(int64str);
            // The cast keeps the lower 32 bits: "4294967298" gives 2, and "-1" gives 4294967295.
            return (UInt32)(uvalue >> 0);
        }
        else
        {
            Int64 lvalue = Int64.Parse(int64str);
            return (UInt32)(lvalue >> 0);
        }
    }

    public static void debugout(string message)
    {
    }

    public static double XGetTickCount()
    {
        // DateTime.Now ticks expressed in milliseconds. This is an absolute local-clock value, so
        // only differences between calls are meaningful.
        return new System.TimeSpan(System.DateTime.Now.Ticks).TotalMilliseconds;
    }

    public static string encode_int64(string valstr)
    {
        UInt64 v = 0;
        try
        {
            // The cast reinterprets two's complement, so "-1" becomes 18446744073709551615 and
            // encodes as eight 0xFF bytes. Unparsable text falls back to 0.
            v = (UInt64)Convert.ToInt64(valstr);
        }
        catch { }
        return encode_uint64(v.ToString());
    }

    public static string encode_uint64(string valstr)
    {
        UInt64 v = 0;
        try
        {
            // Unparsable or negative text leaves v at 0.
            v = Convert.ToUInt64(valstr);
        }
        catch { }
        byte[] bytes = new byte[8];
        // Little-endian: the least significant byte comes first.
        bytes[0] = (byte)(v & 0xFF);
        bytes[1] = (byte)((v >> 8) & 0xFF);
        bytes[2] = (byte)((v >> 16) & 0xFF);
        bytes[3] = (byte)((v >> 24) & 0xFF);
        bytes[4] = (byte)((v >> 32) & 0xFF);
        bytes[5] = (byte)((v >> 40) & 0xFF);
        bytes[6] = (byte)((v >> 48) & 0xFF);
        bytes[7] = (byte)((v >> 56) & 0xFF);

        byte nlength = 0x08;
        // Drops high zero bytes, so nlength ends as the count of significant bytes, or 0 for the
        // value zero.
        for (int ii = 7; ii >= 0; ii--)
        {
            if (bytes[ii] != 0) break;
            nlength--;
        }

        // The byte count goes into the high nibble and the low nibble stays 0. For example, 300 is
        // 0x012C, so nlength is 2 and the output bytes are 0x20 0x2C 0x01. Zero encodes as the
        // single byte 0x00.
        byte nheader = (byte)(nlength << 4);
        byte[] outbytes = new byte[nlength + 1];
        outbytes[0] = nheader;
        for (int ii = 0; ii < nlength; ii++)
        {
            outbytes[ii + 1] = bytes[ii];
        }

        return encode_str(outbytes);
    }

    public static string decode_int64(string base64str)
    {
        // Reads one encoded integer from the start of the data. Any bytes after it are ignored,
        // and ndecoded tells the caller how many were used.
        byte[] bytes = decode_str(base64str);
        bool finish = true;
        int ndecoded = 0;

        Int64 val = 0;
        if (bytes.Length <= 0)
        {
            finish = false;
        }
        else
        {
            byte head = bytes[0];
            byte n = (byte)(head >> 4);
            // High nibble 0 means the value sits in the low nibble (0 to 15), with one byte
            // consumed.
            if (n == 0)
            {
                val = head & 0xF;
                ndecoded = 1;
            }
            else if (bytes.Length < 1 + n)
            {
                // The header promises more bytes than were given. The result is finish 0 and value
                // 0, with ndecoded set to the full input length.
                finish = false;
                ndecoded = bytes.Length;
            }
            else
            {
                ndecoded = 1 + n;
                for (int ii = 0; ii < n; ii++)
                {
                    // Little-endian reassembly. The pieces do not overlap, so adding equals
                    // OR-ing, and eight 0xFF bytes sum to -1, matching encode_int64.
                    val += ((Int64)bytes[ii + 1]) << ((8 * ii) & 0x3F);
                }
            }
        }

        byte[] vbytes = Encoding.UTF8.GetBytes(val.ToString());
        byte[] outbytes = new byte[vbytes.Length + 2];
        // Result layout is [finish flag, bytes consumed, ASCII decimal digits]. Input 0x20 0x2C
        // 0x01 gives 1, 3, '3', '0', '0', and empty input gives 0, 0, '0'.
        outbytes[0] = (byte)(finish ? 1 : 0);
        outbytes[1] = (byte)(ndecoded);
        for (int ii = 0; ii < vbytes.Length; ii++)
        {
            outbytes[ii + 2] = vbytes[ii];
        }

        return encode_str(outbytes);
    }

    public static string decode_uint64(string base64str)
    {
        byte[] bytes = decode_str(base64str);
        bool finish = true;
        int ndecoded = 0;

        UInt64 val = 0;
        if (bytes.Length <= 0)
        {
            finish = false;
        }
        else
        {
            byte head = bytes[0];
            byte n = (byte)(head >> 4);
            if (n == 0)
            {
                // Same as decode_int64 but accumulated unsigned, so eight 0xFF bytes give
                // 18446744073709551615.
                val = head & 0xFUL;
                ndecoded = 1;
            }
            else if (bytes.Length < 1 + n)
            {
                finish = false;
                ndecoded = bytes.Length;
            }
            else
            {
                ndecoded = 1 + n;
                for (int ii = 0; ii < n; ii++)
                {
                    val += ((UInt64)bytes[ii + 1]) << ((8 * ii) & 0x3F);
                }
            }
        }

        byte[] vbytes = Encoding.UTF8.GetBytes(val.ToString());
        byte[] outbytes = new byte[vbytes.Length + 2];
        outbytes[0] = (byte)(finish ? 1 : 0);
        outbytes[1] = (byte)(ndecoded);
        for (int ii = 0; ii < vbytes.Length; ii++)
        {
            outbytes[ii + 2] = vbytes[ii];
        }

        return encode_str(outbytes);
    }

    public static string bitShiftLeft(int ori, int bit)
    {
        // C# masks an int shift count to its low five bits, so bit 33 shifts by 1. bitShiftLeft(1,
        // 31) gives "-2147483648".
        return ((int)(ori << bit)).ToString();
    }

    public static string bitShiftRight(int ori, int bit)
    {
        // The arithmetic shift keeps the sign: bitShiftRight(-8, 1) gives "-4".
        return ((int)(ori >> bit)).ToString();
    }

    private static string encode_str(byte[] bytes)
    {
        return System.Convert.ToBase64String(bytes);
    }

    private static byte[] decode_str(string message)
    {
        // Throws FormatException on text that is not valid Base64.
        return System.Convert.FromBase64String(message);
    }

    public static void close_all_socket()
    {
        foreach (TcpClient cli in s_sockets.Values)
        {
            cli.Close();
        }
        // Clears after the loop, because removing entries inside the foreach would invalidate the
        // enumerator.
        s_sockets.Clear();
    }

    public static string SHA256Encrypt(string str)
    {
        // Returns the digest of the UTF-8 bytes as 64 lowercase hex characters. A null argument
        // throws in GetBytes.
        SHA256 sha256 = SHA256.Create();
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
        byte[] hash = sha256.ComputeHash(bytes);
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            stringBuilder.Append(hash[i].ToString("x2"));
        }

        string result = stringBuilder.ToString();
        sha256.Clear();
        return result;
    }
}

/// <summary>
/// Non-blocking TCP client. Network results arrive on thread-pool callbacks and become byte-array
/// events that the owning thread drains with PopEvent.
/// </summary>
public class TcpClient
{
    /// <summary>
    /// Codes carried as the first byte of each queued event.
    /// </summary>
    enum SocketEvent
    {
        SE_ONERROR = 1,
        SE_ONCONNECTED = 2,
        SE_ONDISCONNECTED = 3,
        SE_ONREAD = 4,
    };

    public string host = string.Empty;
    public int port;
    /// <summary>
    /// Connect timeout in seconds; Connect multiplies it by 1000.
    /// </summary>
    public int timeout = 10;
    System.Net.Sockets.Socket _socket = null;
    /// <summary>
    /// A single receive buffer reused for every read, so each read yields at most 1024 bytes.
    /// </summary>
    byte[] buffer = new byte[1024];
    /// <summary>
    /// FIFO of events shared between callback threads and the polling thread; every access locks
    /// it.
    /// </summary>
    List<byte[]> _event_queue = new List<byte[]>();
    public TcpClient()
    {
    }

    public void Connect()
    {
        try
        {
            System.Net.IPAddress[] Ip = System.Net.Dns.GetHostAddresses(host);
            // The address family comes from the first resolved address. If no addresses are
            // returned, Ip[0] throws and the failure is queued as SE_ONERROR below.
            if (Ip[0].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                _socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetworkV6, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            }
            else
            {
                _socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            }
            _socket.NoDelay = true;
            // BeginConnect is given the host name, not the address resolved above.
            IAsyncResult async_result = _socket.BeginConnect(host, port, (asyncResult) =>
            {
                try
                {
                    System.Net.Sockets.Socket sock = (System.Net.Sockets.Socket)asyncResult.AsyncState;
                    sock.EndConnect(asyncResult);
                    // Connected is queued before the receive loop starts, so it precedes any
                    // SE_ONREAD event.
                    PushEvent(SocketEvent.SE_ONCONNECTED, string.Empty);
                    AsyncRecive(_socket);
                }
                catch (Exception ex)
                {
                    PushEvent(SocketEvent.SE_ONDISCONNECTED, ex.ToString());
                }
            }, _socket);
            // Waits at most timeout seconds on the connect handle and fires once. The wait also
            // ends when the connect completes, so TimeoutCallback runs on success too. A failed
            // connect can therefore queue both SE_ONDISCONNECTED and SE_ONERROR.
            ThreadPool.RegisterWaitForSingleObject(async_result.AsyncWaitHandle, TimeoutCallback, _socket, timeout * 1000, true);
        }
        catch (Exception ex)
        {
            PushEvent(SocketEvent.SE_ONERROR, ex.ToString());
        }
    }

    void TimeoutCallback(object state, bool timedOut)
    {
        // Queues SE_ONERROR on timeout or after a failed connect. It does not close the socket.
        if (!((System.Net.Sockets.Socket)state).Connected || timedOut)
        {
            PushEvent(SocketEvent.SE_ONERROR, string.Empty);
        }
    }

    public void Close()
    {
        try
        {
            if (_socket != null)
            {
                _socket.Close();
                // Setting the field to null turns later SendBuff calls into no-ops.
                _socket = null;
            }
        }
        catch (Exception)
        {

        }
    }

    public void SendBuff(byte[] bytes)
    {
        try
        {
            if (_socket != null)
            {
                // Returns immediately. Completion or failure is reported from the callback thread.
                _socket.BeginSend(bytes, 0, bytes.Length, System.Net.Sockets.SocketFlags.None, (asyncResult) =>
                {
                    try
                    {
                        System.Net.Sockets.Socket sock = (System.Net.Sockets.Socket)asyncResult.AsyncState;
                        int bytesSent = sock.EndSend(asyncResult);
                    }
                    catch (Exception ex)
                    {
                        GameLogger.LogError("&& TcpClient::SendBuff()  1 fail! info:" + ex);
                        // Send failures reach the poller as a disconnect event.
                        PushEvent(SocketEvent.SE_ONDISCONNECTED, ex.ToString());
                    }
                }, _socket);

            }
        }
        catch (Exception ex)
        {
            GameLogger.LogError("&& TcpClient::SendBuff()  2 fail! info:" + ex);
            PushEvent(SocketEvent.SE_ONDISCONNECTED, ex.ToString());
        }

    }

    /// <summary>
    /// Keeps one receive outstanding at a time. The shared buffer is copied before re-arming, and a
    /// zero-byte or failed read (peer closed or reset, or socket closed) queues SE_ONDISCONNECTED.
    /// </summary>
    void AsyncRecive(System.Net.Sockets.Socket socket)
    {
        try
        {
            socket.BeginReceive(buffer, 0, buffer.Length, System.Net.Sockets.SocketFlags.None, (asyncResult) =>
            {
                int bytesRead = 0;
                try { bytesRead = socket.EndReceive(asyncResult); } catch (Exception) { }
                if (bytesRead > 0)
                {
                    //发往lua虚拟机中为 [SE_ONREAD, data]
                    byte[] readBytes = new byte[bytesRead + 1];
                    // For three bytes read, the event is [4, b0, b1, b2].
                    readBytes[0] = (byte)SocketEvent.SE_ONREAD;
                    Array.Copy(buffer, 0, readBytes, 1, bytesRead);
                    PushEvent(SocketEvent.SE_ONREAD, readBytes);
                    // The read is re-armed only after the copy, since the next read overwrites
                    // buffer.
                    AsyncRecive(socket);
                }
                else
                {
                    GameLogger.LogWarning("&& TcpClient::AsyncRecive() fail!");
                    PushEvent(SocketEvent.SE_ONDISCONNECTED, string.Empty);
                }
            }, socket);
        }
        catch (Exception ex)
        {
            PushEvent(SocketEvent.SE_ONDISCONNECTED, ex.ToString());
        }
    }

    void PushEvent(SocketEvent e, byte[] data)
    {
        lock (_event_queue)
        {
            // The array is queued as given and e is not written into it, so callers put the code
            // in byte 0 themselves.
            _event_queue.Add(data);
        }
    }

    void PushEvent(SocketEvent e, string message)
    {
        lock (_event_queue)
        {
            // Only the one-byte code is queued; the message text does not reach the poller.
            byte[] bytes_for_se = new byte[] { (byte)e };
            _event_queue.Add(bytes_for_se);
        }
    }

    public byte[] PopEvent()
    {
        byte[] bytes = null;
        lock (_event_queue)
        {
            if (_event_queue.Count > 0)
            {
                bytes = _event_queue[0];
                // Oldest event first. Returns null when the queue is empty.
                _event_queue.RemoveAt(0);
            }
        }
        return bytes;
    }

}
