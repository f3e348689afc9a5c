/*
 * Drives the client socket layer over real loopback sockets. Each test builds a
 * TcpClientInterlayer through Connect and waits on its SocketLinkState with WaitState. What its
 * delegate_SocketData or delegate_SocketClose callbacks raise is gathered in a BlockingCollection,
 * so the test thread can wait with a timeout. Frames are written through a Write_Cache
 * (BeginWrite, the fields, then EndWrite with the same length) and read with BeginRead, the reads,
 * then EndRead. The peer is either the server from GameServerStandIn.Start, which answers by the
 * rules in Replies, or a bare TcpListener when the test controls the bytes on the wire.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class SocketTests
{
    /// <summary>
    /// Reply rules, one per line: the request's main and cmd, then a reply frame's main, cmd and
    /// typed fields. A request 20 1 gets two frames back, 20 1 with five fields and 20 2 with a
    /// string. The test expects the ${gamePort} field of 20 3 to come back as server.GamePort.
    /// </summary>
    const string Replies =
        "20 1 -> 20 1 byte:7 short:-2 int:123456 long:9876543210 string:\"你好，世界\"\n" +
        "20 1 -> 20 2 string:\"第二帧\"\n" +
        "20 3 -> 20 3 int:${gamePort}\n";

    static TcpClientInterlayer Connect(int port, Enum_Socket_Type type)
    {
        TcpClientInterlayer client = new TcpClientInterlayer("127.0.0.1", port, type);
        client.clientTcp.ConnectServer();
        return client;
    }

    static bool WaitState(TcpClientInterlayer client, Enum_SocketLinkState state)
    {
        // SpinUntil polls for up to 5000 ms and returns false on timeout, so callers wrap it in
        // Assert.True.
        return SpinWait.SpinUntil(() => client.clientTcp.SocketLinkState == state, 5000);
    }

    static void Send(TcpClientInterlayer client, int main, int cmd, string text)
    {
        Write_Cache cache = client.clientTcp.writeCache;
        // The counts given to GetLenght follow the writes below: one int and the string. The
        // framing test passes 0 for the int and writes none. EndWrite must get the same length as
        // BeginWrite.
        int nLenght = SocketFunction.GetLenght(0, 0, 1, 0, text);
        cache.BeginWrite(nLenght, main, cmd);
        cache.WriteInt(42);
        cache.WriteString(text);
        cache.EndWrite(nLenght);
        client.clientTcp.AsyncSendMessage(cache.m_Buffer);
    }

    [Fact]
    public void RequestGetsItsRepliesFieldByField()
    {
        GameServerStandIn server = GameServerStandIn.Start(Replies, 0, 0, 0);
        BlockingCollection<object[]> got = new BlockingCollection<object[]>();
        TcpClientInterlayer client = Connect(server.GamePort, Enum_Socket_Type.type_game);
        client.clientTcp.delegate_SocketData += cache =>
        {
            cache.BeginRead(out int main, out int cmd);
            // The field layout is chosen by cmd: 1 reads byte, short, int, long and string, 2 only
            // a string, and any other cmd one int. This matches the three reply frames in Replies.
            object[] fields = cmd == 1 ? new object[] { main, cmd, cache.ReadByte(), cache.ReadShort(), cache.ReadInt(), cache.ReadLong(), cache.ReadString() }
                : cmd == 2 ? new object[] { main, cmd, cache.ReadString() } : new object[] { main, cmd, cache.ReadInt() };
            cache.EndRead();
            got.Add(fields);
        };
        Assert.True(WaitState(client, Enum_SocketLinkState.Enum_SocketLinkState_Success));

        Send(client, 20, 1, "请求");
        Assert.True(got.TryTake(out object[] first, 5000));
        Assert.Equal(new object[] { 20, 1, (byte)7, (short)-2, 123456, 9876543210L, "你好，世界" }, first);
        Assert.True(got.TryTake(out object[] second, 5000));
        Assert.Equal(new object[] { 20, 2, "第二帧" }, second);

        Send(client, 20, 3, string.Empty);
        Assert.True(got.TryTake(out object[] third, 5000));
        Assert.Equal(new object[] { 20, 3, server.GamePort }, third);

        client.clientTcp.CloseConnectHandle();
        server.Stop();
    }

    [Fact]
    public void ConnectingWhereNothingListensFails()
    {
        // Binding port 0 takes a free port from the system, and stopping the listener at once
        // leaves nothing listening there, so the connect must end in the Fail state.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        TcpClientInterlayer client = Connect(port, Enum_Socket_Type.type_login);
        Assert.True(WaitState(client, Enum_SocketLinkState.Enum_SocketLinkState_Fail));
    }

    [Fact]
    public void ServerClosingTheConnectionCallsSocketClose()
    {
        GameServerStandIn server = GameServerStandIn.Start(Replies, 0, 0, 0);
        BlockingCollection<Enum_Socket_Type> closed = new BlockingCollection<Enum_Socket_Type>();
        TcpClientInterlayer own = Connect(server.LoginPort, Enum_Socket_Type.type_login);
        TcpClientInterlayer dropped = Connect(server.GamePort, Enum_Socket_Type.type_game);
        own.clientTcp.delegate_SocketClose += closed.Add;
        dropped.clientTcp.delegate_SocketClose += closed.Add;
        Assert.True(WaitState(own, Enum_SocketLinkState.Enum_SocketLinkState_Success));
        Assert.True(WaitState(dropped, Enum_SocketLinkState.Enum_SocketLinkState_Success));

        // Closing own from the client side raises no delegate_SocketClose. After server.Stop drops
        // the game link, the only event taken is type_game, and no second one arrives within 300
        // ms.
        own.clientTcp.CloseConnectHandle();
        server.Stop();

        Assert.True(closed.TryTake(out Enum_Socket_Type type, 5000));
        Assert.Equal(Enum_Socket_Type.type_game, type);
        Assert.Equal(Enum_SocketLinkState.Enum_SocketLinkState_Fail, dropped.clientTcp.SocketLinkState);
        Assert.False(closed.TryTake(out _, 300));
    }

    [Fact]
    public void FramesSplitOrJoinedOnTheWireAreReassembled()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        BlockingCollection<string> got = new BlockingCollection<string>();
        TcpClientInterlayer client = Connect(((IPEndPoint)listener.LocalEndpoint).Port, Enum_Socket_Type.type_game);
        client.clientTcp.delegate_SocketData += cache =>
        {
            cache.BeginRead(out int main, out int cmd);
            got.Add(main + " " + cmd + " " + cache.ReadString());
            cache.EndRead();
        };
        Socket peer = listener.AcceptSocket();
        // NoDelay keeps the small sends below from being held back to be merged.
        peer.NoDelay = true;
        byte[] wire = new byte[0];
        foreach (string text in new[] { "一", "二二", "三三三" })
        {
            Write_Cache cache = new Write_Cache();
            int nLenght = SocketFunction.GetLenght(0, 0, 0, 0, text);
            cache.BeginWrite(nLenght, 11, text.Length);
            cache.WriteString(text);
            cache.EndWrite(nLenght);
            wire = [.. wire, .. cache.m_Buffer];
        }
        // Sending 7-byte pieces with 5 ms pauses puts frame boundaries inside pieces. A read can
        // then end inside a frame, or hold the end of one frame and the start of the next, and the
        // three frames must still come out whole and in order.
        for (int i = 0; i < wire.Length; i += 7)
        {
            peer.Send(wire, i, System.Math.Min(7, wire.Length - i), SocketFlags.None);
            Thread.Sleep(5);
        }

        foreach (string expected in new[] { "11 1 一", "11 2 二二", "11 3 三三三" })
        {
            Assert.True(got.TryTake(out string frame, 5000));
            Assert.Equal(expected, frame);
        }
        client.clientTcp.CloseConnectHandle();
        peer.Close();
        listener.Stop();
    }
}
