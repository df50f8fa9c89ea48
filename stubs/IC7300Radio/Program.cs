// A stand-in for the IC-7300 transceiver, which can't be had here: it is not the radio. It answers
// the CI-V frames sent to its address on the serial port named on the command line (its end of a
// pseudo-terminal pair), keeps every value written to it in memory and starts with none.
using System.IO.Ports;

var port = new SerialPort(args[0], 19200);
port.Open();
byte address = 0x94;
var store = new Dictionary<string, byte[]>();
Console.WriteLine($"IC7300 stand-in ready on {args[0]}");

var received = new List<byte>();
while (true)
{
    var b = (byte)port.ReadByte();
    received.Add(b);
    if (b != 0xFD)
        continue;
    // A frame runs from the last FE FE preamble to the end byte.
    var start = received.Count - 1;
    while (start > 0 && !(received[start - 1] == 0xFE && received[start] == 0xFE))
        start--;
    var frame = received.Skip(start - 1).ToArray();
    received.Clear();
    if (start > 0 && frame.Length >= 6)
        Answer(frame);
}

void Answer(byte[] frame)
{
    byte recipient = frame[2], sender = frame[3], command = frame[4];
    var data = frame[5..^1];
    if (recipient != address)
        return;
    if (IsOn(0x75))
        Write(frame);

    switch (command)
    {
        case 0x05 when data.Length == 5:
            store["05"] = data;
            Send(sender, 0xFB);
            if (IsOn(0x71))
                Send(0x00, new byte[] { 0x00 }.Concat(data).ToArray());
            return;
        case 0x03 when data.Length == 0:
            if (store.TryGetValue("05", out var frequency))
                Send(sender, new byte[] { 0x03 }.Concat(frequency).ToArray());
            else
                Send(sender, 0xFA);
            return;
        case 0x19 when data.Length == 1 && data[0] == 0x00:
            Send(sender, 0x19, 0x00, address);
            return;
        case 0x19 when data.Length == 2 && data[0] == 0x00:
            Send(sender, 0xFB);
            address = data[1];
            return;
    }

    var itemLength = ItemLength(command, data);
    if (itemLength == 0 || data.Length < itemLength)
    {
        Send(sender, 0xFA);
        return;
    }

    var item = new byte[] { command }.Concat(data[..itemLength]).ToArray();
    var key = Convert.ToHexString(item);
    if (data.Length > itemLength)
    {
        store[key] = data[itemLength..];
        Send(sender, 0xFB);
    }
    else if (store.TryGetValue(key, out var value))
        Send(sender, item.Concat(value).ToArray());
    else if (command == 0x1A && data[0] == 0x00)
        // A memory channel never written reads as blank.
        Send(sender, item.Append((byte)0xFF).ToArray());
    else
        Send(sender, 0xFA);
}

// Subcommand and item number bytes that address one stored value, or 0 for a command it lacks.
int ItemLength(byte command, byte[] data)
{
    if (command == 0x14 || command == 0x16)
        return 1;
    if (data.Length == 0)
        return 0;
    return (command, data[0]) switch
    {
        (0x1A, 0x05) => 3,
        (0x1A, 0x00) => 3,
        (0x1A, 0x02) => 2,
        (0x1E, 0x03) => 2,
        (0x27, 0x1E) => 3,
        _ => 0
    };
}

// True while setting 1A 05 00 item holds 01.
bool IsOn(byte item) => store.TryGetValue($"1A0500{item:X2}", out var value) && value.SequenceEqual(new byte[] { 0x01 });

void Send(byte recipient, params byte[] body) =>
    Write(new byte[] { 0xFE, 0xFE, recipient, address }.Concat(body).Append((byte)0xFD).ToArray());

void Write(byte[] frame) => port.Write(frame, 0, frame.Length);
