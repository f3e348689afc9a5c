// Stand-in for the game's login and game servers (not a game server: it holds no game rules).
// For each request frame it sends back the reply frames that its reply file lists for that
// (main, sub) command, with the project's own framing (Write_Cache / Read_Cache), and answers
// any HTTP request (the notice post, NoticeHandle.url) with the file's notice text.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public class GameServerStandIn
{
    public int LoginPort, GamePort, HttpPort;
    public string Notice = string.Empty;
    /// <summary>The request frames received, in order (what the client sent).</summary>
    public readonly List<byte[]> Requests = new List<byte[]>();

    private readonly Dictionary<(int, int), List<Write_Cache>> replies = new Dictionary<(int, int), List<Write_Cache>>();
    private readonly List<TcpListener> listeners = new List<TcpListener>();
    private readonly List<Socket> clients = new List<Socket>();
    private bool stopped;

    /// <summary>Listens on 127.0.0.1 (port 0 = a free one) and serves the reply text (the reply file's content).</summary>
    public static GameServerStandIn Start(string replyText, int loginPort = 4811, int gamePort = 4812, int httpPort = 4813)
    {
        GameServerStandIn server = new GameServerStandIn();
        server.LoginPort = server.Listen(loginPort, server.ServeFrames);
        server.GamePort = server.Listen(gamePort, server.ServeFrames);
        server.HttpPort = server.Listen(httpPort, server.ServeHttp);
        server.Load(replyText);
        return server;
    }

    /// <summary>Stops listening and closes every open connection.</summary>
    public void Stop()
    {
        lock (clients)
        {
            stopped = true;
            listeners.ForEach(l => l.Stop());
            clients.ForEach(c => c.Close());
            clients.Clear();
        }
    }

    /// <summary>Closes every open connection and goes on listening: the connection drops, as a network does.</summary>
    public void Drop()
    {
        lock (clients)
        {
            clients.ForEach(c => c.Close());
            clients.Clear();
        }
    }

    /// <summary>From now on answers the requests that the text lists with its lines instead (the server's answer has changed).</summary>
    public void Replace(string replyText)
    {
        GameServerStandIn next = new GameServerStandIn();
        next.Load(replyText);
        foreach (KeyValuePair<(int, int), List<Write_Cache>> pair in next.replies)
        {
            replies[pair.Key] = pair.Value;
        }
    }

    private int Listen(int port, Action<Socket> serve)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        listeners.Add(listener);
        Background(() =>
        {
            while (true)
            {
                Socket client = listener.AcceptSocket();
                lock (clients)
                {
                    if (stopped)
                    {
                        client.Close();
                        return;
                    }
                    clients.Add(client);
                }
                Background(() =>
                {
                    using (client)
                    {
                        serve(client);
                    }
                });
            }
        });
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    /// <summary>Runs on a background thread until its socket is closed.</summary>
    private static void Background(Action run)
    {
        Thread thread = new Thread(() =>
        {
            try
            {
                run();
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is IOException || e is InvalidOperationException)
            {
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// Lines: "main sub -> main sub type:value ..." (types byte short int long string, strings in "..."),
    /// "notice: text", "#" comments; ${loginPort} ${gamePort} ${httpPort} are replaced by the ports.
    /// </summary>
    private void Load(string text)
    {
        text = text.Replace("${loginPort}", LoginPort.ToString()).Replace("${gamePort}", GamePort.ToString()).Replace("${httpPort}", HttpPort.ToString());
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.StartsWith("notice:"))
            {
                Notice = line.Substring(7).Trim();
                continue;
            }
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] sides = line.Split("->", 2);
            string[] request = sides[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            (int, int) key = (int.Parse(request[0]), int.Parse(request[1]));
            if (!replies.ContainsKey(key))
            {
                replies[key] = new List<Write_Cache>();
            }
            replies[key].Add(Frame(sides[1]));
        }
    }

    private static Write_Cache Frame(string reply)
    {
        List<string> tokens = new List<string>();
        foreach (Match m in Regex.Matches(reply, "\\S+:\"(?:[^\"\\\\]|\\\\.)*\"|\\S+"))
        {
            tokens.Add(m.Value);
        }
        int[] counts = new int[4];
        List<string> strs = new List<string>();
        string[] types = { "byte", "short", "int", "long" };
        for (int i = 2; i < tokens.Count; i++)
        {
            string[] field = tokens[i].Split(':', 2);
            if (field[0] == "string")
            {
                field[1] = Regex.Unescape(field[1].Substring(1, field[1].Length - 2));
                strs.Add(field[1]);
            }
            else
            {
                counts[Array.IndexOf(types, field[0])]++;
            }
        }
        int nLenght = SocketFunction.GetLenght(counts[0], counts[1], counts[2], counts[3], strs.ToArray());
        Write_Cache cache = new Write_Cache();
        cache.BeginWrite(nLenght, int.Parse(tokens[0]), int.Parse(tokens[1]));
        int s = 0;
        for (int i = 2; i < tokens.Count; i++)
        {
            string[] field = tokens[i].Split(':', 2);
            switch (field[0])
            {
                case "byte": cache.WriteByte(byte.Parse(field[1])); break;
                case "short": cache.WriteShort(short.Parse(field[1])); break;
                case "int": cache.WriteInt(int.Parse(field[1])); break;
                case "long": cache.WriteLong(long.Parse(field[1])); break;
                case "string": cache.WriteString(strs[s++]); break;
            }
        }
        cache.EndWrite(nLenght);
        return cache;
    }

    /// <summary>Reads request frames (reassembled by their length) and sends the listed replies.</summary>
    private void ServeFrames(Socket client)
    {
        byte[] head = new byte[4];
        while (ReadFully(client, head, 0, 4))
        {
            Read_Cache cache = new Read_Cache();
            cache.m_Buffer = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
            head.CopyTo(cache.m_Buffer, 0);
            if (!ReadFully(client, cache.m_Buffer, 4, cache.m_Buffer.Length - 4))
            {
                return;
            }
            cache.BeginRead(out int nMainCmd, out int nCmd);
            lock (Requests)
            {
                Requests.Add(cache.m_Buffer);
            }
            if (!replies.TryGetValue((nMainCmd, nCmd), out List<Write_Cache> frames))
            {
                Console.Error.WriteLine("GameServer: no reply for request " + nMainCmd + " " + nCmd);
                continue;
            }
            foreach (Write_Cache frame in frames)
            {
                client.Send(frame.m_Buffer);
            }
        }
    }

    private static bool ReadFully(Socket client, byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            int n = client.Receive(buffer, offset, count, SocketFlags.None);
            if (n == 0)
            {
                return false;
            }
            offset += n;
            count -= n;
        }
        return true;
    }

    /// <summary>Answers one HTTP request (the notice post) with the notice text.</summary>
    private void ServeHttp(Socket client)
    {
        NetworkStream stream = new NetworkStream(client);
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        int contentLength = 0;
        string line;
        while (!string.IsNullOrEmpty(line = reader.ReadLine()))
        {
            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
            {
                contentLength = int.Parse(line.Substring(15).Trim());
            }
        }
        reader.ReadBlock(new char[contentLength], 0, contentLength);
        byte[] body = Encoding.UTF8.GetBytes(Notice);
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head);
        stream.Write(body);
    }
}
