/*
 * Checks the binary message format and the runtime pieces around it. AllFieldsMsg writes one field
 * of each kind through the Message base's write helpers and reads them back in the same order. Its
 * getBytesNum predicts the encoded size, so the first test can write it at an offset, compare a
 * few raw bytes and read it into a fresh instance. The second test walks every NetProtocol value
 * through MessagePool. The third drives EventCenter with frames stepped by UnityEngine.Host.
 */
using System;
using System.Collections.Generic;
using Xunit;

// A message holding every kind of field the wire knows, a nested bean and a list of beans.
public class AllFieldsMsg : Message
{
    public int i32;
    public uint u32;
    public long i64;
    public ulong u64;
    public float f32;
    public string text = string.Empty;
    public string fixedText = string.Empty;
    public byte b;
    public bool flag;
    public UserInfo user = new UserInfo();
    public List<FriendInfo> friends = new List<FriendInfo>();

    protected override int writing()
    {
        writeInt(i32);
        writeUInt32(u32);
        writeInt64(i64);
        writeUInt64(u64);
        writeFloat(f32);
        writeString(text);
        // The fixed-length text always takes 8 bytes, which is why getBytesNum adds a flat 8 for
        // it instead of calling getNum(fixedText).
        writeStringByLength(fixedText, 8);
        writeByte(b);
        writeBool(flag);
        writeBean(user);
        // The list goes out as an int32 count followed by each bean, and reading uses that count
        // to know how many beans follow, so an empty list costs just the count.
        writeInt(friends.Count);
        foreach (FriendInfo friend in friends)
        {
            writeBean(friend);
        }
        return base.writing();
    }

    protected override int reading()
    {
        i32 = readInt();
        index += 4; // no reader for uint32 in Bean: skipped, its bytes are checked below
        i64 = readInt64();
        u64 = readUInt64();
        f32 = readFloat();
        text = readString();
        fixedText = readStringByLength(8);
        b = readByte();
        flag = readBool();
        // Beans are rebuilt by type name; the cast with as leaves null if readBean hands back some
        // other type.
        user = readBean("UserInfo") as UserInfo;
        int count = readInt();
        // A new list is made, so reading into a used instance replaces its friends instead of
        // appending to them.
        friends = new List<FriendInfo>();
        for (int i = 0; i < count; i++)
        {
            friends.Add(readBean("FriendInfo") as FriendInfo);
        }
        return base.reading();
    }

    public override int getBytesNum()
    {
        // The sum must match exactly what writing produces, field for field. The test checks this
        // by comparing write's end offset with 3 plus this number.
        int num = getNum(i32) + getNum(u32) + getNum(i64) + getNum(u64) + getNum(f32) + getNum(text) + 8
            + getNum(b) + getNum(flag) + getNum(user) + getNum(friends.Count);
        foreach (FriendInfo friend in friends)
        {
            num += getNum(friend);
        }
        return num;
    }

    public override int getID()
    {
        return 999;
    }
}

public class MessageTests
{
    [Fact]
    public void EveryFieldKindRoundTripsThroughBeanAndByteUtil()
    {
        AllFieldsMsg msg = new AllFieldsMsg
        {
            i32 = -123456, u32 = 0xFEDCBA98, i64 = -9876543210123L, u64 = 0xF0E1D2C3B4A59687UL, f32 = 3.25f,
            text = "你好, world", fixedText = "abc", b = 200, flag = true,
        };
        msg.user.userID = 42;
        msg.user.userName = "小明";
        msg.user.sex = 1;
        msg.user.userState = 4;
        msg.user.userMoney = 1500;
        msg.user.shareTotalReward = 77;
        msg.friends.Add(new FriendInfo { friendID = 7, friendName = "甲", friendType = 1, online = 1 });
        msg.friends.Add(new FriendInfo { friendID = 8, friendName = "乙", friendHead = "h.png", friendType = 2 });

        // Three bytes before and two spare after the message check that write starts at the given
        // offset and stops at the predicted size, not at the buffer's end.
        byte[] buf = new byte[3 + msg.getBytesNum() + 2];
        int end = msg.write(buf, 3);
        Assert.Equal(3 + msg.getBytesNum(), end);
        // little-endian numbers as BitConverter gives them, a string as int32 byte count then UTF-8
        Assert.Equal(BitConverter.GetBytes(-123456), buf[3..7]);
        Assert.Equal(BitConverter.GetBytes(0xFEDCBA98), buf[7..11]);
        // Offset of text's length prefix: 3 leading bytes, then i32 4, u32 4, i64 8, u64 8 and f32
        // 4, giving 31.
        int textAt = 3 + 4 + 4 + 8 + 8 + 4;
        // The prefix counts UTF-8 bytes, not characters: each of the two Chinese characters takes
        // 3 bytes and ", world" takes 7, so 13.
        Assert.Equal(13, BitConverter.ToInt32(buf, textAt));
        Assert.Equal("你好, world", System.Text.Encoding.UTF8.GetString(buf, textAt + 4, 13));

        AllFieldsMsg back = new AllFieldsMsg();
        // read returns the same end offset as write, so reading consumed exactly the bytes writing
        // produced. u32 is not compared below because reading skips its bytes; the raw check above
        // covers it.
        Assert.Equal(end, back.read(buf, 3));
        Assert.Equal(msg.i32, back.i32);
        Assert.Equal(msg.i64, back.i64);
        Assert.Equal(msg.u64, back.u64);
        Assert.Equal(msg.f32, back.f32);
        Assert.Equal(msg.text, back.text);
        Assert.Equal("abc", back.fixedText);
        Assert.Equal(msg.b, back.b);
        Assert.True(back.flag);
        Assert.Equal(42, back.user.userID);
        Assert.Equal("小明", back.user.userName);
        Assert.Equal(4, back.user.userState);
        Assert.Equal(1500, back.user.userMoney);
        Assert.Equal(77, back.user.shareTotalReward);
        Assert.Equal(2, back.friends.Count);
        Assert.Equal("乙", back.friends[1].friendName);
        Assert.Equal("h.png", back.friends[1].friendHead);
        Assert.Equal(2, back.friends[1].friendType);
        Assert.Equal(1, back.friends[0].online);
    }

    [Fact]
    public void PoolBuildsEveryRegisteredMessageAndHandlerByName()
    {
        MessagePool pool = new MessagePool();
        foreach (NetProtocol protocol in Enum.GetValues(typeof(NetProtocol)))
        {
            uint id = (uint)protocol;
            Message msg = pool.getMessage(id);
            Assert.True(msg != null, "no message for " + protocol);
            // Each pooled message reports its protocol value as its ID, which keeps the enum and
            // getID in step.
            Assert.Equal((int)id, msg.getID());
            Assert.True(pool.getHandler(id) != null, "no handler for " + protocol);
        }
        // An ID outside the enum yields null for both the message and the handler.
        Assert.Null(pool.getMessage(12345));
        Assert.Null(pool.getHandler(12345));
    }

    // The hand-off of received messages to the main thread: each queued event reaches every listener once, a frame later.
    [Fact]
    public void QueuedEventsReachEachListenerOnceWhateverTheListenersDo()
    {
        EventCenter center = EventCenter.GetInstance();
        List<string> calls = new List<string>();
        object first = new object(), second = new object(), third = new object();
        // The first listener removes itself during its own call, so it must receive event 1 and
        // nothing after.
        center.AddEventListener("test", first, info => { calls.Add("first " + info.data); center.RemoveEventListener("test", first); });
        center.AddEventListener("test", second, info =>
        {
            calls.Add("second " + info.data);
            // The second listener throws only on event 1; the expected calls show event 2 still
            // reaching it on the next frame.
            if ((int)info.data == 1) throw new InvalidOperationException("a listener fails");
        });
        center.DispatchEvent("test", 1);
        center.DispatchEvent("test", 2);
        UnityEngine.Host.Frame(); // the failing listener ends this frame's dispatching
        UnityEngine.Host.Frame();
        center.DispatchEvent("test", 3);
        // Clearing drops the queued event 3 together with the earlier listeners, so no call for
        // event 3 appears.
        center.clearEventCenter(); // before the next frame
        // A listener added after clearing still works: event 4 reaches it on the following frame.
        center.AddEventListener("other", third, info => calls.Add("third " + info.data));
        center.DispatchEvent("other", 4);
        UnityEngine.Host.Frame();
        Assert.Equal(new[] { "first 1", "second 1", "second 2", "third 4" }, calls);
    }
}
