/*
 * Tests that achievement replies are decoded into the three read models on one Achieve_Data.
 * Receive builds a server frame, points the game connection's read cache at it and hands the
 * sub-command to ReceiveAchieveData. The test sends three frames in turn to the same object: the
 * achievement list, the award result and the new-achievement notice.
 */
using Xunit;

public class AchieveDataTests
{
    // A frame as the server sends it, read by Achieve_Data from the game connection's readCache.
    static void Receive(Achieve_Data data, int sub, System.Action<Write_Cache> fields, int length)
    {
        // The same length goes to both BeginWrite and EndWrite, so the frame header matches the
        // fields written in between.
        Write_Cache frame = new Write_Cache();
        frame.BeginWrite(length, (int)Cmd.CMD_ANCHIEVE, sub);
        fields(frame);
        frame.EndWrite(length);
        // Each call replaces the shared ClientSocketData.clientTcp_Game, so the frame is read on a
        // fresh connection and nothing is left over from an earlier call.
        ClientSocketData.clientTcp_Game = new TcpClientInterlayer("127.0.0.1", 1, Enum_Socket_Type.type_game);
        Read_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.readCache;
        cache.m_Buffer = frame.m_Buffer;
        // BeginRead has to run first: it consumes the header and yields the sub-command, leaving
        // the cursor on the first field ReceiveAchieveData reads.
        cache.BeginRead(out int main, out int cmd);
        data.ReceiveAchieveData(cmd);
        cache.EndRead();
    }

    [Fact]
    public void ReadsTheListTheAwardAndTheNewAchievement()
    {
        Achieve_Data data = new Achieve_Data();
        Receive(data, (int)Achieve_Cmd.CMD_ACHIEVE, c =>
        {
            // A count of 2, then two records of id, status and value. Entry 0 is (101, 1, 30) and
            // entry 1 is (102, 0, 7).
            c.WriteShort(2);
            c.WriteInt(101); c.WriteByte(1); c.WriteInt(30);
            c.WriteInt(102); c.WriteByte(0); c.WriteInt(7);
        }, SocketFunction.GetLenght(2, 1, 4));
        Assert.Equal(2, data.achieveInfo_Read.achieveList.Count);
        Assert.Equal(102, data.achieveInfo_Read.achieveList[1].id);
        Assert.Equal(1, data.achieveInfo_Read.achieveList[0].status);
        Assert.Equal(7, data.achieveInfo_Read.achieveList[1].value);

        // The award reply is a result byte (0) followed by the next achievement's record. Its id
        // 103 lands in nextAchiveInfo.
        Receive(data, (int)Achieve_Cmd.CMD_FETCHGIFT, c => { c.WriteByte(0); c.WriteInt(103); c.WriteByte(0); c.WriteInt(30); }, SocketFunction.GetLenght(2, 0, 2));
        Assert.Equal(0, data.getAward_Read.result);
        Assert.Equal(103, data.getAward_Read.nextAchiveInfo.id);

        Receive(data, (int)Achieve_Cmd.CMD_INCIDENT, c => c.WriteInt(104), SocketFunction.GetLenght(0, 0, 1));
        Assert.Equal(104, data.newAchive_Read.id);
    }
}
