/*
 * Wraps a serial CI-V link to an IC-7300 transceiver in typed async getters and setters, built on
 * the CIVCommandExecutor base class, whose helpers do the sending and the reply handling. Each
 * method names the setting it targets by a command byte, optional subcommand bytes and optional
 * data, and then awaits a base helper. Writes go through an ACK/NAK call, reads through a data
 * call, and simple settings through the typed byte, BCD, boolean and string helpers. Bulk methods
 * build their whole command list first and pass it, with the caller's progress and cancellation
 * objects, to a multi-command helper; each reply is then turned into a model object in the order
 * returned. The class keeps no per-instance state of its own. The one cross-call dependency is
 * that the fixed-edge list first probes the firmware version to decide how many edges to request
 * per range.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using static SerialPortCIVMessageProcessor.Utility;

namespace SerialPortCIVMessageProcessor
{
    /// <summary>
    /// Every frame is addressed with the CIVAddress member inherited from the base, which the
    /// constructors below supply. Reads return model objects or plain values decoded from the reply
    /// data. Writes return the base helpers' success flag. List methods return collections whose
    /// order follows the order in which their commands were built.
    /// </summary>
    public class ICOM7300 : CIVCommandExecutor
    {
        /// <summary>
        /// Maximum number of memory channels that can be configured
        /// </summary>
        public static int MaxMemoryChannels { get; } = 99;
        /// <summary>
        /// Maximum number of keyer memories that can be configured
        /// </summary>
        public static int MaxKeyerMemories { get; } = 8;

        /// <summary>
        /// Maximum length of the opening message displayed when the radio first boots up
        /// </summary>
        public static int MaxOpeningMessageLength { get; } = 10;
        /// <summary>
        /// Maximum number of band edges
        /// </summary>
        /// <remarks>
        /// While there are only 10 band ranges, each range can be customized with 3 entries
        /// </remarks>
        public static int MaxBandEdges { get; } = 30;
        /// <summary>
        /// Maximum number of fixed edges per frequency band
        /// </summary>
        public static int MaxFixedEdgesPerRange { get; } = 3;

        /// <summary>
        /// The short overload forwards only the port name, baud rate and the radio's CI-V address.
        /// It leaves data bits, parity, stop bits, handshake and the DTR/RTS lines to the base
        /// constructor's own choice.
        /// </summary>
        public ICOM7300(string port, int baudRate, byte CIVAddress) : base(port, baudRate, CIVAddress)
        {
        }

        /// <summary>
        /// The full overload passes all nine serial and addressing settings to the base unchanged
        /// and adds nothing of its own. Use it when the port needs settings other than those the
        /// short overload leaves to the base.
        /// </summary>
        public ICOM7300(string port, int baudRate, byte CIVAddress, byte dataBits, Parity parity, StopBits stopBits, Handshake handShake, bool DTREnable, bool RTSEnable) : base(port, baudRate, CIVAddress, dataBits, parity, stopBits, handShake, DTREnable, RTSEnable)
        {
        }

        #region Time/Date

        /// <summary>
        /// Sets the time on the radio
        /// </summary>
        /// <param name="hour">Hour (24-hour format)</param>
        /// <param name="minute">Minute</param>
        /// <returns>True if the command was successful, false otherwise</returns>
        public async Task<bool> SetTimeAsync(byte hour, byte minute)
        {
            Log.Debug("Setting time");
            // Command 0x1A with the three-byte subcommand 0x05 0x00 0x95 targets the clock time.
            // Hour and minute are each run through ConvertByteToBCD, so 14:05 is sent as
            // ConvertByteToBCD(14) followed by ConvertByteToBCD(5). No range check is made here,
            // so an hour of 24 or a minute of 60 goes to the radio as given.
            var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x05, 0x00, 0x95 }, new byte[] { ConvertByteToBCD(hour), ConvertByteToBCD(minute) });
            // The result is the radio's acknowledgement as reported by ProcessAckNakCommandAsync.
            // There is no local validation, so true means the radio accepted the frame, not that
            // the values were sensible.
            return await ProcessAckNakCommandAsync(civCommand);
        }

        /// <summary>
        /// Sets the date on the radio
        /// </summary>
        /// <param name="month">Month</param>
        /// <param name="day">Day</param>
        /// <param name="year">Year since 2000</param>
        /// <returns>Return True if the command was successful, false otherwise</returns>
        public async Task<bool> SetDateAsync(byte month, byte day, byte year)
        {
            Log.Debug("Setting date");
            // On the wire the data order is a fixed 0x20 byte, then year, month and day, each
            // BCD-converted. That differs from the parameter order month, day, year. Because the
            // leading byte is fixed, year must carry only the years after 2000, as the parameter
            // doc says; for example 24 is sent as ConvertByteToBCD(24).
            var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x05, 0x00, 0x94 }, new byte[] { 0x20, ConvertByteToBCD(year), ConvertByteToBCD(month), ConvertByteToBCD(day) });
            // Date and time are set by two separate commands, so a caller that sets both sends two
            // frames and gets two independent success flags.
            return await ProcessAckNakCommandAsync(civCommand);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Gets the split offset for the HF band
        /// </summary>
        /// <returns>Returns the split offset in MHz</returns>
        public async Task<float> GetFMSplitOffsetHFMhzAsync()
        {
            Log.Debug("Getting FMSplitOffsetHFMhz");
            // GetByteArrayAsync returns the reply data for subcommand 0x05 0x00 0x31, and
            // ByteArrayToSplitOffset turns those bytes into a number. That number is then divided
            // by 1,000,000, so a decoded value of 600000 comes back as 0.6f.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x31 });
            // The division uses a float literal, so the fraction is kept rather than truncated as
            // integer division would do. Single precision holds about seven significant digits.
            return ByteArrayToSplitOffset(byteArray) / 1000000.0f;
        }

        /// <summary>
        /// Sets the split offset for the HF band
        /// </summary>
        /// <param name="value">Split offset in MHz</param>
        /// <returns></returns>
        public async Task<bool> SetFMSplitOffsetHFMhzAsync(float value)
        {
            // The MHz value is passed to SplitOffsetToByteArray exactly as received. This method
            // does no multiplication by 1,000,000, so the byte encoding of the figure is left
            // wholly to that helper.
            byte[] byteArray = SplitOffsetToByteArray(value);
            // This is the same subcommand, 0x05 0x00 0x31, that the getter reads, so a value read
            // from the radio and written back targets the same setting.
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x31 }, byteArray);
        }

        /// <summary>
        /// Gets the split offset for the 50 MHz band
        /// </summary>
        /// <returns>Returns the split offset in MHz</returns>
        public async Task<float> GetFMSplitOffset50MhzAsync()
        {
            Log.Debug("Getting FMSplitOffset50Mhz");
            // This matches the HF getter except for the final subcommand byte, 0x32. Both read
            // paths share the divide-by-1,000,000 step, so the units of the two getters agree.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x32 });
            return ByteArrayToSplitOffset(byteArray) / 1000000.0f;
        }

        /// <summary>
        /// Sets the split offset for the 50 MHz band
        /// </summary>
        /// <param name="value">Split offset in MHz</param>
        /// <returns></returns>
        public async Task<bool> SetFMSplitOffset50MhzAsync(float value)
        {
            Log.Debug("Setting FMSplitOffset50Mhz");
            // As on the HF path, the float goes to SplitOffsetToByteArray without any scaling in
            // this method.
            byte[] byteArray = SplitOffsetToByteArray(value);
            // The final byte 0x32 must match the 50 MHz getter. Swapping it with 0x31 would
            // silently write the HF offset instead.
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x32 }, byteArray);
        }

        #endregion

        #region VFO
        /// <summary>
        /// Get the operating frequency
        /// </summary>
        /// <returns>Returns the operating frequency in Hz</returns>
        public async Task<Frequency> GetOperatingFrequencyAsync()
        {
            Log.Debug("Getting operating frequency");
            // Command 0x03 carries neither a subcommand nor data, hence the two nulls. The
            // frequency comes back in the reply data rather than as an acknowledgement.
            var civCommand = BuildCIVCommand(CIVAddress, 0x03, null, null);
            // ProcessCommandWithDataAsync is used instead of the ACK/NAK path because this read
            // expects data bytes in the reply.
            var byteArray = await ProcessCommandWithDataAsync(civCommand);
            // Decoding the frequency bytes is left entirely to Frequency's byte-array constructor.
            // This method does no parsing of its own.
            return new Frequency(byteArray);
        }

        /// <summary>
        /// Sets the frequency on the radio
        /// </summary>
        /// <param name="frequency">Frequency to set in Hz</param>
        /// <returns>Returns True if the frequency was set successfully, False otherwise</returns>
        public async Task<bool> SetOperatingFrequencyAsync(Frequency frequency)
        {
            Log.Debug("Setting operating frequency");
            // Command 0x05 writes the frequency with the bytes from Frequency.ToByteArray and no
            // subcommand. The Frequency type therefore owns both directions of the byte format:
            // this method and the getter above only choose the command byte.
            var civCommand = BuildCIVCommand(CIVAddress, 0x05, null, frequency.ToByteArray());
            // The success flag is the radio's ACK/NAK. A frequency the radio refuses is reported
            // as false, not as an exception raised here.
            return await ProcessAckNakCommandAsync(civCommand);
        }

        #endregion


        #region Memories

        /// <summary>
        /// Get the memory channel
        /// </summary>
        /// <param name="channelNumber">Channel Number</param>
        /// <returns></returns>
        /// <remarks>
        /// Valid channels are from 1 to 99, inclusive
        /// </remarks>
        public async Task<ICOM7300MemoryChannel> GetMemoryChannelAsync(byte channelNumber)
        {
            Log.Debug("Getting memory channel {ChannelNumber}", channelNumber);
            // The data is a 0x00 byte followed by the BCD channel number; channel 42, for example,
            // sends 0x00 then ConvertByteToBCD(42). The remarks give 1 to 99 as the valid
            // channels, but this method does not reject 0 or values above 99 before sending.
            var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x00 }, new byte[] { 0x00, ConvertByteToBCD(channelNumber) });
            // The memory read returns data rather than an acknowledgement, so the data-returning
            // helper is used.
            var dataArray = await ProcessCommandWithDataAsync(civCommand);
            // The whole reply data goes to ICOM7300MemoryChannel, which does all the field
            // decoding. This method does not inspect the bytes.
            return new ICOM7300MemoryChannel(dataArray);
        }

        ///<summary>
        /// Get the memory channel list
        /// </summary>
        /// <param name="progress">Progress callback</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>List of memory channels</returns>
        public async Task<List<ICOM7300MemoryChannel>> GetMemoryChannelListAsync(IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            // All requests are built before any is sent, so the batch helper can send them in one
            // run and report progress across the whole set.
            var commandList = new List<CIVCommand>();
            // The counter runs from 0 to 98 and each command addresses count + 1, so the 99
            // requests cover channels 1 to 99, matching the single-channel remarks. A byte counter
            // is enough because MaxMemoryChannels is 99.
            for (byte count = 0; count < MaxMemoryChannels; count++)
            {
                // The wire format is the same as in GetMemoryChannelAsync (a 0x00 byte, then the
                // BCD channel number), so a bulk read and a single read request identical frames.
                var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x00 }, new byte[] { 0x00, ConvertByteToBCD((byte)(count + 1)) });
                commandList.Add(civCommand);
            }

            // The progress and cancellation arguments are forwarded untouched. How often progress
            // fires, and when cancellation is honoured, is decided by
            // ProcessMultipleCommandsWithDataAsync.
            var dataArray = await ProcessMultipleCommandsWithDataAsync(commandList, progress, cancellationToken);
            var channelList = new List<ICOM7300MemoryChannel>();
            // Replies are converted in the order the batch helper returns them. Position i in the
            // result is channel i + 1 only if that helper keeps command order and returns one
            // entry per command.
            foreach (var data in dataArray)
            {
                // Each reply gets its own ICOM7300MemoryChannel, built the same way as in the
                // single-channel read, so both paths decode identically.
                channelList.Add(new ICOM7300MemoryChannel(data));
            }
            return channelList;
        }

        /// <summary>
        /// Set the memory channel on the radio
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public async Task<bool> SetMemoryChannelAsync(ICOM7300MemoryChannel channel)
        {
            // ChannelNumber is read here only for the log message; it is not added to the frame
            // separately.
            Log.Debug("Setting memory channel {ChannelNumber}", channel.ChannelNumber);
            // The data is only channel.ToByteArray() under subcommand 0x00, with no separate
            // channel argument. The slot that gets written is therefore decided by the bytes that
            // ToByteArray produces.
            var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x00 }, channel.ToByteArray());
            // The result is the radio's ACK/NAK for this one frame.
            return await ProcessAckNakCommandAsync(civCommand);
        }

        /// <summary>
        /// Set the memory channel list on the radio
        /// </summary>
        /// <param name="channelList">Channel List</param>
        /// <returns>Bool Array of commands that were successful or not</returns>
        public async Task<bool[]> SetMemoryChannelListAsync(List<ICOM7300MemoryChannel> channelList, IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            // One write command is built per list entry, in list order. An empty list produces an
            // empty batch, and duplicates in the list produce repeated writes.
            var commandList = new List<CIVCommand>();
            foreach (var channel in channelList)
            {
                // Each frame is built exactly as in SetMemoryChannelAsync, so bulk and single
                // writes send the same bytes for the same channel object.
                var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x00 }, channel.ToByteArray());
                commandList.Add(civCommand);
            }

            // The returned flags come straight from ProcessMultipleAckNakCommandsAsync, which
            // receives the commands in the same order as channelList.
            return await ProcessMultipleAckNakCommandsAsync(commandList, progress, cancellationToken);
        }
        #endregion

        #region Band Edges

        /// <summary>
        /// Get the band edge data specified the channel (1-10).  Each edge range has 3 configurable settings.
        /// </summary>
        /// <param name="channelNumber">Valid channel numbers (1-10)</param>
        /// <returns>Returns the band edge data</returns>
        public async Task<ICOM7300BandEdge> GetBandEdgeAsync(byte channelNumber)
        {
            Log.Debug("Getting band edge {ChannelNumber}", channelNumber);
            // Command 0x1E with subcommand 0x03 reads one user band edge. The only data byte is
            // the BCD edge number; for example, edge 7 sends ConvertByteToBCD(7).
            var civCommand = BuildCIVCommand(CIVAddress, 0x1E, new byte[] { 0x03 }, new byte[] { ConvertByteToBCD(channelNumber) });
            var dataArray = await ProcessCommandWithDataAsync(civCommand);
            // ICOM7300BandEdge decodes the complete reply. Its EdgeNumber, used by the setter
            // below, comes from that decoded data.
            return new ICOM7300BandEdge(dataArray);
        }

        /// <summary>
        /// Sets the band edge on the radio
        /// </summary>
        /// <param name="bandEdge">Band Edge Data</param>
        /// <returns>Returns if the command was successfully</returns>
        public async Task<bool> SetBandEdgeAsync(ICOM7300BandEdge bandEdge)
        {
            Log.Debug("Setting band edge {EdgeNumber}", bandEdge.EdgeNumber);
            // No separate edge index is added to the frame. The edge that gets written is
            // determined by the bytes that bandEdge.ToByteArray produces.
            var channelByteArray = bandEdge.ToByteArray();
            // The command and subcommand are the same as the getter's, 0x1E 0x03. Only the data
            // differs: the getter sends a bare number, the setter a full edge record.
            var civCommand = BuildCIVCommand(CIVAddress, 0x1E, new byte[] { 0x03 }, channelByteArray);
            return await ProcessAckNakCommandAsync(civCommand);
        }

        /// <summary>
        /// Get the list of band edges
        /// </summary>
        /// <param name="progress">Progress callback</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>List of band edges</returns>
        public async Task<List<ICOM7300BandEdge>> GetBandEdgeListAsync(IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            var commandList = new List<CIVCommand>();
            // MaxBandEdges is 30, so 30 requests numbered 1 to 30 are built. The remarks on
            // MaxBandEdges describe this as 10 ranges with three entries each, while the
            // single-edge summary speaks of channels 1 to 10.
            for (byte channelNumber = 0; channelNumber < MaxBandEdges; channelNumber++)
            {
                // The number is offset by one, as in the memory loop, so edge 0 is never requested
                // and each number is BCD-converted before sending.
                var civCommand = BuildCIVCommand(CIVAddress, 0x1E, new byte[] { 0x03 }, new byte[] { ConvertByteToBCD((byte)(channelNumber + 1)) });
                commandList.Add(civCommand);
            }

            // All 30 reads go out as one batch under the caller's progress and cancellation
            // objects.
            var dataArray = await ProcessMultipleCommandsWithDataAsync(commandList, progress, cancellationToken);
            var bandEdgeList = new List<ICOM7300BandEdge>();
            // Each reply becomes one ICOM7300BandEdge in the order returned, so the list order
            // follows request order, provided the batch helper preserves it.
            foreach (var data in dataArray)
            {
                bandEdgeList.Add(new ICOM7300BandEdge(data));
            }
            return bandEdgeList;
        }

        /// <summary>
        /// Sets the band edge list
        /// </summary>
        /// <param name="bandEdgeList"></param>
        /// <param name="progress"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<bool[]> SetBandEdgeListAsync(List<ICOM7300BandEdge> bandEdgeList, IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            var commandList = new List<CIVCommand>();
            foreach (var bandEdge in bandEdgeList)
            {
                // Every edge object becomes one write frame under 0x1E 0x03, in list order, with
                // its own ToByteArray data.
                var civCommand = BuildCIVCommand(CIVAddress, 0x1E, new byte[] { 0x03 }, bandEdge.ToByteArray());
                commandList.Add(civCommand);
            }

            // The result is one success flag per command, as reported by
            // ProcessMultipleAckNakCommandsAsync. A false entry marks an edge whose write the
            // radio did not acknowledge.
            return await ProcessMultipleAckNakCommandsAsync(commandList, progress, cancellationToken);
        }

        #endregion

        #region Fixed Edges

        /// <summary>
        /// Get the fixed edge data
        /// </summary>
        /// <param name="range">Range of the fixed edge</param>
        /// <param name="edgeNumber">Fixed Edge Number</param>
        /// <returns>Return the fixed edge data</returns>
        public async Task<ICOM7300FixedEdge> GetFixedEdgeAsync(ICOM7300FixedEdge.FrequencyRangeType range, byte edgeNumber)
        {
            Log.Debug("Getting fixed edge {EdgeNumber}", edgeNumber);
            // Command 0x27 with subcommand 0x1E reads a fixed edge. The data is two BCD bytes: the
            // range's enum value, then the edge number. The enum is cast to byte before
            // conversion, so its underlying values must fit in 0 to 255.
            var civCommand = BuildCIVCommand(CIVAddress, 0x27, new byte[] { 0x1E }, new byte[] { ConvertByteToBCD((byte)range), ConvertByteToBCD(edgeNumber) });
            var dataArray = await ProcessCommandWithDataAsync(civCommand);
            // Decoding of the range, number and frequencies is done by the ICOM7300FixedEdge
            // constructor from the raw reply.
            return new ICOM7300FixedEdge(dataArray);
        }

        /// <summary>
        /// Sets the fixed edge on the radio
        /// </summary>
        /// <param name="fixedEdge">Fixed Edge Data</param>
        /// <returns></returns>
        public async Task<bool> SetFixedEdgeAsync(ICOM7300FixedEdge fixedEdge)
        {
            Log.Debug("Setting fixed edge {EdgeNumber}", fixedEdge.EdgeNumber);
            // As with the other setters, the edge's own ToByteArray supplies all the data. The
            // logged EdgeNumber is not sent separately.
            var civCommand = BuildCIVCommand(CIVAddress, 0x27, new byte[] { 0x1E }, fixedEdge.ToByteArray());
            return await ProcessAckNakCommandAsync(civCommand);
        }


        /// <summary>
        /// Get all of the fixed edges from the radio
        /// </summary>
        /// <param name="progress">Progress callback</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>List of all of the fixed edges</returns>
        public async Task<List<ICOM7300FixedEdge>> GetFixedEdgeListAsync(IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            Log.Debug("Getting fixed edge list");
            var commandList = new List<CIVCommand>();
            // The firmware is probed before any list command is built, and the probe itself talks
            // to the radio. A TimeoutException from its first probe propagates out of this method
            // before the batch starts.
            var firmwareVersion = await CheckFirmwareVersionAsync();

            // Firmware 1.4 or later gets MaxFixedEdgesPerRange + 1, which is 4 edges per range;
            // earlier versions get 3. The probe only ever returns 1.1f, 1.2f, 1.3f or 1.4f, so
            // only the exact value 1.4f passes the >= test.
            var fixedEdgeCount = firmwareVersion >= 1.4f ? MaxFixedEdgesPerRange + 1 : MaxFixedEdgesPerRange;
            Log.Debug("Firmware version is {0} fixed edge count is {1}", firmwareVersion, fixedEdgeCount);
            // Enum.GetValues visits every defined range value in ascending numeric order. With N
            // ranges, the batch holds N × 3 or N × 4 commands, grouped range by range.
            foreach (ICOM7300FixedEdge.FrequencyRangeType range in Enum.GetValues(typeof(ICOM7300FixedEdge.FrequencyRangeType)))
            {
                // Edges are numbered from 1 inside each range, so on newer firmware the extra
                // request is edge 4. That is the same edge that CheckFirmwareVersionAsync uses as
                // its probe.
                for (byte channelNumber = 0; channelNumber < fixedEdgeCount; channelNumber++)
                {
                    // The frame layout matches GetFixedEdgeAsync (BCD range, then BCD edge
                    // number), so single and bulk reads request identical data.
                    var civCommand = BuildCIVCommand(CIVAddress, 0x27, new byte[] { 0x1E }, new byte[] { ConvertByteToBCD((byte)range), ConvertByteToBCD((byte)(channelNumber + 1)) });
                    commandList.Add(civCommand);
                }
            }

            // The progress and cancellation objects are handed to the batch helper. The firmware
            // probe above does not report progress.
            var dataArray = await ProcessMultipleCommandsWithDataAsync(commandList, progress, cancellationToken);
            var fixedEdgeList = new List<ICOM7300FixedEdge>();
            foreach (var data in dataArray)
            {
                // Each reply is decoded independently, so the list is flat and carries no grouping
                // by range beyond the order of its elements.
                fixedEdgeList.Add(new ICOM7300FixedEdge(data));
            }
            return fixedEdgeList;
        }

        /// <summary>
        /// Sets the list of fixed edges
        /// </summary>
        /// <param name="fixedEdgeList"></param>
        /// <param name="progress"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>List of commands that were successful</returns>
        public async Task<bool[]> SetFixedEdgeListAsync(List<ICOM7300FixedEdge> fixedEdgeList, IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            var commandList = new List<CIVCommand>();
            foreach (var fixedEdge in fixedEdgeList)
            {
                // Frames are built in list order, with data taken wholly from each fixed edge's
                // ToByteArray.
                var civCommand = BuildCIVCommand(CIVAddress, 0x27, new byte[] { 0x1E }, fixedEdge.ToByteArray());
                commandList.Add(civCommand);
            }

            // No firmware check is made before writing. Writing a fourth edge to older firmware is
            // left to the radio's ACK/NAK, and a rejected write shows up as a false flag.
            return await ProcessMultipleAckNakCommandsAsync(commandList, progress, cancellationToken);
        }
        #endregion

        #region CW Memory Keyer 1-8
        /// <summary>
        /// Get the keyer memory 
        /// </summary>
        /// <param name="memoryNumber">Memory Number (1-8)</param>
        /// <returns></returns>
        public async Task<ICOM7300KeyerMemory> GetKeyerMemoryAsync(byte memoryNumber)
        {
            Log.Debug("Getting keyer memory {MemoryNumber}", memoryNumber);
            // Command 0x1A with subcommand 0x02 reads a keyer memory, with one BCD byte for the
            // memory number. The documented range, 1 to 8, matches MaxKeyerMemories, but no check
            // is applied.
            var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x02 }, new byte[] { ConvertByteToBCD(memoryNumber) });
            var dataArray = await ProcessCommandWithDataAsync(civCommand);
            // ICOM7300KeyerMemory decodes the reply, including the memory contents.
            return new ICOM7300KeyerMemory(dataArray);
        }

        /// <summary>
        /// Process the keyer 
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Returns the keyer memory list</returns>
        public async Task<List<ICOM7300KeyerMemory>> GetKeyerMemoryListAsync(IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            Log.Debug("Getting keyer memory list");
            var commandList = new List<CIVCommand>();
            // The counter runs from 0 to 7 and the requests address 1 to 8, giving the eight keyer
            // memories set by MaxKeyerMemories.
            for (byte count = 0; count < MaxKeyerMemories; count++)
            {
                // Each frame has the same shape as a single keyer read: command 0x1A, subcommand
                // 0x02 and one BCD number.
                var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x02 }, new byte[] { ConvertByteToBCD((byte)(count + 1)) });
                commandList.Add(civCommand);
            }

            // The batch helper returns the reply data that is decoded below, one
            // ICOM7300KeyerMemory per returned entry.
            var dataArray = await ProcessMultipleCommandsWithDataAsync(commandList, progress, cancellationToken);
            var channelList = new List<ICOM7300KeyerMemory>();
            foreach (var data in dataArray)
            {
                channelList.Add(new ICOM7300KeyerMemory(data));
            }
            return channelList;
        }

        /// <summary>
        /// Set the keyer memory on the radio
        /// </summary>
        /// <param name="keyerMemory"></param>
        /// <returns></returns>
        public async Task<bool> SetKeyerMemoryAsync(ICOM7300KeyerMemory keyerMemory)
        {
            Log.Debug("Setting keyer memory {MemoryNumber}", keyerMemory.ChannelNumber);
            // The keyer memory exposes its slot as ChannelNumber. Only the log uses it; the slot
            // actually written comes from ToByteArray.
            var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x02 }, keyerMemory.ToByteArray());
            return await ProcessAckNakCommandAsync(civCommand);
        }

        /// <summary>
        /// Set the keyer memory list on the radio
        /// </summary>
        /// <param name="channelList">Keyer Memory List</param>
        /// <returns>Bool Array of commands that were successful or not</returns>
        public async Task<bool[]> SetKeyerMemoryListAsync(List<ICOM7300KeyerMemory> channelList, IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            var commandList = new List<CIVCommand>();
            foreach (var channel in channelList)
            {
                // Each list entry becomes one write frame under 0x1A 0x02, in list order.
                var civCommand = BuildCIVCommand(CIVAddress, 0x1A, new byte[] { 0x02 }, channel.ToByteArray());
                commandList.Add(civCommand);
            }

            // The flags come from ProcessMultipleAckNakCommandsAsync in the order of the frames
            // built above.
            return await ProcessMultipleAckNakCommandsAsync(commandList, progress, cancellationToken);
        }
        #endregion

        #region COLOR Settings
        /// <summary>
        /// Get current waveform color
        /// </summary>
        public async Task<ICOM7300Color> GetWaveformColorCurrentAsync()
        {
            Log.Debug("Getting WaveformColorCurrent");
            // All color settings share command 0x1A and the prefix 0x05 0x01, and differ only in
            // the last subcommand byte. ICOM7300Color decodes whatever bytes the radio returns.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x04 });
            // The color object is built straight from the reply bytes, so any validation of
            // component ranges belongs to ICOM7300Color.
            return new ICOM7300Color(byteArray);
        }

        /// <summary>
        /// Set current waveform color
        /// </summary>
        /// <param name="color">Color to set the current waveform</param>
        /// <returns>Returns True if successful</returns>
        public async Task<bool> SetWaveformColorCurrentAsync(ICOM7300Color color)
        {
            Log.Debug("Setting WaveformColorCurrent");
            // The setter reuses the getter's exact subcommand, so a color read from the radio and
            // written back returns to the same slot. color.ToByteArray supplies the data bytes.
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x04 }, color.ToByteArray());
        }

        /// <summary>
        /// Get waveform line color
        /// </summary>
        public async Task<ICOM7300Color> GetWaveformColorLineAsync()
        {
            Log.Debug("Getting WaveformColorLine");
            // The waveform line color sits at final byte 0x05, next to the current-waveform color
            // at 0x04. A read followed by a write of one setting must keep both methods on the
            // same byte.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x05 });
            return new ICOM7300Color(byteArray);
        }

        /// <summary>
        /// Set current waveform color
        /// </summary>
        /// <param name="color">Color to set the waveform line</param>
        /// <returns>Returns True if successful</returns>
        public async Task<bool> SetWaveformColorLineAsync(ICOM7300Color color)
        {
            Log.Debug("Setting WaveformColorLine");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x05 }, color.ToByteArray());
        }

        /// <summary>
        /// Get waveform max hold color
        /// </summary>
        public async Task<ICOM7300Color> GetWaveformColorMaxHoldAsync()
        {
            Log.Debug("Getting WaveformColorMaxHold");
            // The max-hold color is final byte 0x06. The three scope waveform colors are therefore
            // consecutive at 0x04 to 0x06.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x06 });
            return new ICOM7300Color(byteArray);
        }

        /// <summary>
        /// Set current waveform max hold color
        /// </summary>
        /// <param name="color">Color to set the waveform line</param>
        /// <returns>Returns True if successful</returns>
        public async Task<bool> SetWaveformColorMaxHoldAsync(ICOM7300Color color)
        {
            Log.Debug("Setting WaveformColorMaxHold");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x06 }, color.ToByteArray());
        }

        /// <summary>
        /// Get AudioFFTScopeWaveformColor
        /// </summary>
        public async Task<ICOM7300Color> GetAudioFFTScopeWaveformColorAsync()
        {
            Log.Debug("Getting AudioFFTScopeWaveformColor");
            // The audio FFT scope color is final byte 0x52, in a different part of the 0x05 0x01
            // group from the main scope colors.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x52 });
            return new ICOM7300Color(byteArray);
        }

        /// <summary>
        /// Set AudioFFTScopeWaveformColor
        /// </summary>
        /// <param name="color">Color to set the waveform line</param>
        /// <returns>Returns True if successful</returns>
        public async Task<bool> SetAudioFFTScopeWaveformColorAsync(ICOM7300Color color)
        {
            Log.Debug("Setting AudioFFTScopeWaveformColor");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x52 }, color.ToByteArray());
        }

        /// <summary>
        /// Get AudioOscilloscopeWaveformColor
        /// </summary>
        public async Task<ICOM7300Color> GetAudioOscilloscopeWaveformColorAsync()
        {
            Log.Debug("Getting AudioOscilloscopeWaveformColor");
            // The audio oscilloscope color is final byte 0x54.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x54 });
            return new ICOM7300Color(byteArray);
        }

        /// <summary>
        /// Set AudioOscilloscopeWaveformColor
        /// </summary>
        /// <param name="color">Color to set the waveform line</param>
        /// <returns>Returns True if successful</returns>
        public async Task<bool> SetAudioOscilloscopeWaveformColorAsync(ICOM7300Color color)
        {
            Log.Debug("Setting AudioOscilloscopeWaveformColor");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x54 }, color.ToByteArray());
        }

        /// <summary>
        /// Get RTTYTxFontColor
        /// </summary>
        public async Task<ICOM7300Color> GetRTTYTxFontColorAsync()
        {
            Log.Debug("Getting RTTYTxFontColor");
            // The RTTY transmit font color uses final byte 0x72, while the receive getter below
            // uses 0x71. When editing, keep each getter paired with its setter's byte.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x72 });
            return new ICOM7300Color(byteArray);
        }

        /// <summary>
        /// Set RTTYTxFontColor
        /// </summary>
        /// <param name="color">Color to set the waveform line</param>
        /// <returns>Returns True if successful</returns>
        public async Task<bool> SetRTTYTxFontColorAsync(ICOM7300Color color)
        {
            Log.Debug("Setting RTTYTxFontColor");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x72 }, color.ToByteArray());
        }

        /// <summary>
        /// Get RTTYRxFontColor
        /// </summary>
        public async Task<ICOM7300Color> GetRTTYRxFontColorAsync()
        {
            Log.Debug("Getting RTTYRxFontColor");
            // The RTTY receive font color is final byte 0x71, one below the transmit color even
            // though it is declared after it.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x71 });
            return new ICOM7300Color(byteArray);
        }

        /// <summary>
        /// Set RTTYRxFontColor
        /// </summary>
        /// <param name="color">Color to set the waveform line</param>
        /// <returns>Returns True if successful</returns>
        public async Task<bool> SetRTTYRxFontColorAsync(ICOM7300Color color)
        {
            Log.Debug("Setting RTTYRxFontColor");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x71 }, color.ToByteArray());
        }

        /// <summary>
        /// Get RTTYFFTWaveformColor
        /// </summary>
        public async Task<ICOM7300Color> GetRTTYFFTWaveformColorAsync()
        {
            Log.Debug("Getting RTTYFFTWaveformColor");
            // The RTTY FFT waveform color is final byte 0x67, lower than both RTTY font colors.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x67 });
            return new ICOM7300Color(byteArray);
        }

        /// <summary>
        /// Set RTTYFFTWaveformColor
        /// </summary>
        /// <param name="color">Color to </param>
        /// <returns>Returns True if successful</returns>
        public async Task<bool> SetRTTYFFTWaveformColorAsync(ICOM7300Color color)
        {
            Log.Debug("Setting RTTYFFTWaveformColor");
            // Like every color setter, this one returns the ACK/NAK result from SetByteArrayAsync.
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x01, 0x67 }, color.ToByteArray());
        }
        #endregion

        #region FILTER Settings
        /// <summary>
        /// The receive filter settings live in the 0x05 0x00 group. SSB, AM, FM, CW and RTTY use
        /// final bytes 0x01, 0x04, 0x07, 0x10 and 0x11.
        /// </summary>
        public async Task<RxFilter> GetSSBRxFilterAsync()
        {
            Log.Debug("Getting SSBRxFilter");
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x01 });
            // RxFilter decodes the raw reply bytes, and its ToByteArray produces the bytes the
            // matching setter sends.
            return new RxFilter(byteArray);
        }
        public async Task<bool> SetSSBRxFilterAsync(RxFilter value)
        {
            Log.Debug("Setting SSBRxFilter");
            // Write the filter with the same subcommand it was read from. The filters share one
            // RxFilter type, so nothing in the type stops a mode's value from going to another
            // mode's slot.
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x01 }, value.ToByteArray());
        }

        public async Task<RxFilter> GetAMRxFilterAsync()
        {
            Log.Debug("Getting AMRxFilter");
            // The AM filter is final byte 0x04; the AM tone settings sit right after it at 0x05
            // and 0x06.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x04 });
            return new RxFilter(byteArray);
        }
        public async Task<bool> SetAMRxFilterAsync(RxFilter value)
        {
            Log.Debug("Setting AMRxFilter");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x04 }, value.ToByteArray());
        }
        public async Task<RxFilter> GetFMRxFilterAsync()
        {
            Log.Debug("Getting FMRxFilter");
            // The FM filter is final byte 0x07; the FM receive tone settings follow at 0x08 and
            // 0x09.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x07 });
            return new RxFilter(byteArray);
        }
        public async Task<bool> SetFMRxFilterAsync(RxFilter value)
        {
            Log.Debug("Setting FMRxFilter");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x07 }, value.ToByteArray());
        }
        public async Task<RxFilter> GetCWRxFilterAsync()
        {
            Log.Debug("Getting CWRxFilter");
            // The CW filter is final byte 0x10 and the RTTY filter 0x11, which keeps the two modes
            // adjacent in this group.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x10 });
            return new RxFilter(byteArray);
        }
        public async Task<bool> SetCWRxFilterAsync(RxFilter value)
        {
            Log.Debug("Setting CWRxFilter");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x10 }, value.ToByteArray());
        }
        public async Task<RxFilter> GetRTTYRxFilterAsync()
        {
            Log.Debug("Getting RTTYRxFilter");
            // The RTTY filter is final byte 0x11; it is decoded the same way as every other
            // RxFilter.
            var byteArray = await GetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x11 });
            return new RxFilter(byteArray);
        }
        public async Task<bool> SetRTTYRxFilterAsync(RxFilter value)
        {
            Log.Debug("Setting RTTYRxFilter");
            return await SetByteArrayAsync(0x1A, new byte[] { 0x05, 0x00, 0x11 }, value.ToByteArray());
        }
        #endregion

        #region Functions
        /// <summary>
        /// Belt and braces method to attempt to check the firmware version of the connected radio
        /// </summary>
        public async Task<float> CheckFirmwareVersionAsync()
        {
            Log.Debug("Getting firmware version");
            // The probes run newest feature first. Each later probe runs only when the earlier one
            // threw, so the first probe that succeeds fixes the answer, and a radio that rejects
            // all three is reported as 1.1f.
            try
            {
                // Read a fixed edge to ascertain whether firmware version 1.4 is installed
                await GetFixedEdgeAsync(ICOM7300FixedEdge.FrequencyRangeType.AMBroadcast, 4);
                // Reaching this line means a read of fixed edge 4 in the AM broadcast range
                // succeeded. That edge is the extra one the fixed-edge list requests on firmware
                // 1.4, so its presence decides the top version.
                return 1.4f;
            }
            catch (TimeoutException)
            {
                // A timeout is rethrown instead of being treated as missing support. A silent or
                // disconnected radio is therefore not reported as old firmware by this first
                // probe.
                throw;
            }
            catch (Exception)
            {
                // Any exception other than a timeout from the first probe leads to the next, older
                // check.
                try
                {
                    // Read the SSB Tx bandwidth
                    await GetSSBTxBandwidthDataAsync();
                    // The second probe reads the SSB transmit data bandwidth, subcommand 0x05 0x01
                    // 0x96. If it succeeds, the method answers 1.3f.
                    return 1.3f;
                }
                catch (Exception)
                {
                    // The third probe is reached only when both newer probes have thrown.
                    try
                    {
                        // Read the keyboard language
                        await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x94 });
                        // This probe reads subcommand 0x05 0x01 0x94 directly instead of calling
                        // GetKeyboardLanguageAsync. That method would catch the CIVException and
                        // return English, hiding the failure this probe relies on.
                        return 1.2f;
                    }
                    catch (Exception)
                    {
                        // Any exception at this level, whatever its type, ends in 1.1f. This catch
                        // does not single out timeouts the way the outer one does.
                        return 1.1f;
                    }
                }
            }
        }

        /// <summary>
        /// Values 0 to 2 are the raw bytes exchanged with the radio. The Description attributes
        /// supply display text only and play no part in any wire conversion here.
        /// </summary>
        public enum KeyboardLanguageType
        {
            [Description("English")]
            English = 0,
            [Description("German")]
            German,
            [Description("French")]
            French
        }

        // Firmware version 1.2 onwards
        public async Task<KeyboardLanguageType> GetKeyboardLanguageAsync()
        {
            Log.Debug("Getting KeyboardLanguage");
            try
            {
                // The reply byte is cast straight to the enum. C# casts do not validate, so a byte
                // outside 0 to 2 yields an enum value with no named member.
                return (KeyboardLanguageType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x94 });
            }
            catch (CIVException e)
            {
                // Only CIVException is caught; other exceptions, including any timeout the helper
                // raises, still propagate to the caller.
                Log.Error(e, "KeyboardLanguageType is not implemented in this firmware version");
                // On firmware without this setting, English is returned. A caller cannot tell a
                // real English setting from an unsupported one.
                return KeyboardLanguageType.English;
            }
        }

        public async Task<bool> SetKeyboardLanguageAsync(KeyboardLanguageType value)
        {
            Log.Debug("Setting KeyboardLanguage");
            try
            {
                // The enum is cast to its raw byte value, with no BCD conversion, before it is
                // sent.
                return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x94 }, (byte)value);
            }
            catch (CIVException e)
            {
                Log.Error(e, "KeyboardLanguageType is not implemented in this firmware version");
                // On CIVException the flag is true both when the radio accepted the value and when
                // it rejected the command with that exception.
                return true;
            }
        }

        /// <summary>
        /// The members take consecutive values 0 to 4, starting with Normal. The Description
        /// strings contain an arrow character and serve as display text only.
        /// </summary>
        public enum ContestNumberStyleType
        {
            [Description("Normal")]
            Normal = 0,
            [Description("190→ANO")]
            ANO,
            [Description("190→ANT")]
            ANT,
            [Description("90→NO")]
            NO,
            [Description("90→NT")]
            NT
        }

        public async Task<ContestNumberStyleType> GetContestNumberStyleAsync()
        {
            Log.Debug("Getting ContestNumberStyle");
            // As with every enum getter in this group, the single reply byte becomes the enum
            // value with no range check.
            return (ContestNumberStyleType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x55 });
        }

        public async Task<bool> SetContestNumberStyleAsync(ContestNumberStyleType value)
        {
            Log.Debug("Setting ContestNumberStyle");
            // The setter sends (byte)value unchanged, so ANT goes out as 2.
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x55 }, (byte)value);
        }

        /// <summary>
        /// Unlike most enums here, this one starts at 1 (M1 is 0x01). A reply of 0 casts to an
        /// unnamed value, and the setter can never send 0 using a named member.
        /// </summary>
        public enum CountUpTriggerChannelType
        {
            [Description("M1")]
            M1 = 0x01,
            [Description("M2")]
            M2 = 0x02,
            [Description("M3")]
            M3 = 0x03,
            [Description("M4")]
            M4 = 0x04,
            [Description("M5")]
            M5 = 0x05,
            [Description("M6")]
            M6 = 0x06,
            [Description("M7")]
            M7 = 0x07,
            [Description("M8")]
            M8 = 0x08
        }
        public async Task<CountUpTriggerChannelType> GetCountUpTriggerChannelAsync()
        {
            Log.Debug("Getting CountUpTriggerChannel");
            // A radio value above 8 would also cast without error, so callers switching on the
            // result should allow for unnamed values.
            return (CountUpTriggerChannelType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x56 });
        }

        public async Task<bool> SetCountUpTriggerChannelAsync(CountUpTriggerChannelType value)
        {
            Log.Debug("Setting CountUpTriggerChannel");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x56 }, (byte)value);
        }

        /// <summary>
        /// Values 0 to 3 stand for Off, 15, 30 and 60 minutes. The byte is an index, not a minute
        /// count, so 30 minutes is sent as 2.
        /// </summary>
        public enum ScreenSaverTimeoutType
        {
            [Description("Off")]
            Off = 0,
            [Description("15 min")]
            FifteenMinutes,
            [Description("30 min")]
            ThirtyMinutes,
            [Description("60 min")]
            SixtyMinutes
        }

        public async Task<ScreenSaverTimeoutType> GetScreenSaverTimeoutAsync()
        {
            Log.Debug("Getting ScreenSaverTimeout");
            // The screen saver setting is final byte 0x89 of the 0x05 0x00 group.
            return (ScreenSaverTimeoutType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x89 });
        }

        public async Task<bool> SetScreenSaverTimeoutAsync(ScreenSaverTimeoutType value)
        {
            Log.Debug("Setting ScreenSaverTimeout");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x89 }, (byte)value);
        }

        /// <summary>
        /// The two members swap the order of two functions: 0 is Speech/Lock and 1 is Lock/Speech.
        /// </summary>
        public enum SpeechLockType
        {
            [Description("Speech/Lock")]
            SpeechLock = 0,
            [Description("Lock/Speech")]
            LockSpeech
        }

        public async Task<SpeechLockType> GetSpeechLockAsync()
        {
            Log.Debug("Getting SpeechLock");
            return (SpeechLockType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x44 });
        }

        public async Task<bool> SetSpeechLockAsync(SpeechLockType value)
        {
            Log.Debug("Setting SpeechLock");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x44 }, (byte)value);
        }

        /// <summary>
        /// This enum is read and written by GetDisplayTypeAsync and SetDisplayTypeAsync at final
        /// byte 0x82. 0 selects image A and 1 image B.
        /// </summary>
        public enum ScreenImageType
        {
            [Description("A")]
            A = 0,
            [Description("B")]
            B
        }

        /// <summary>
        /// The method name says display type while the enum is ScreenImageType; both refer to the
        /// same setting at 0x05 0x00 0x82.
        /// </summary>
        public async Task<ScreenImageType> GetDisplayTypeAsync()
        {
            Log.Debug("Getting DisplayType");
            return (ScreenImageType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x82 });
        }

        public async Task<bool> SetDisplayTypeAsync(ScreenImageType value)
        {
            Log.Debug("Setting DisplayType");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x82 }, (byte)value);
        }

        /// <summary>
        /// The font setting sits at final byte 0x83, next to the screen image at 0x82. 0 is Basic
        /// and 1 is Round.
        /// </summary>
        public enum DisplayFontType
        {
            [Description("Basic")]
            Basic = 0,
            [Description("Round")]
            Round
        }

        public async Task<DisplayFontType> GetDisplayFontAsync()
        {
            Log.Debug("Getting DisplayFont");
            return (DisplayFontType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x83 });
        }

        public async Task<bool> SetDisplayFontAsync(DisplayFontType value)
        {
            Log.Debug("Setting DisplayFont");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x83 }, (byte)value);
        }

        /// <summary>
        /// This enum is shared by the display-language and speech-language methods. Both settings
        /// use 0 for English and 1 for Japanese.
        /// </summary>
        public enum DisplayLanguageType
        {
            [Description("English")]
            English = 0,
            [Description("Japanese")]
            Japanese
        }

        public async Task<DisplayLanguageType> GetDisplayLanguageAsync()
        {
            Log.Debug("Getting DisplayLanguage");
            return (DisplayLanguageType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x93 });
        }

        public async Task<bool> SetDisplayLanguageAsync(DisplayLanguageType value)
        {
            Log.Debug("Setting DisplayLanguage");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x93 }, (byte)value);
        }

        public enum SpeechSpeedType
        {
            [Description("Slow")]
            Slow = 0,
            [Description("Fast")]
            Fast
        }

        public async Task<SpeechSpeedType> GetSpeechSpeedAsync()
        {
            Log.Debug("Getting SpeechSpeed");
            return (SpeechSpeedType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x40 });
        }

        public async Task<bool> SetSpeechSpeedAsync(SpeechSpeedType value)
        {
            Log.Debug("Setting SpeechSpeed");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x40 }, (byte)value);
        }

        /// <summary>
        /// Speech language reads subcommand 0x05 0x00 0x39 and reuses DisplayLanguageType. Changes
        /// to that enum affect both language settings.
        /// </summary>
        public async Task<DisplayLanguageType> GetSpeechLanguageAsync()
        {
            Log.Debug("Getting SpeechLanguage");
            return (DisplayLanguageType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x39 });
        }

        public async Task<bool> SetSpeechLanguageAsync(DisplayLanguageType value)
        {
            Log.Debug("Setting SpeechLanguage");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x39 }, (byte)value);
        }

        /// <summary>
        /// Break-in is reached through command 0x16 with the single subcommand 0x47, outside the
        /// 0x1A 0x05 menu group. Values 0 Off, 1 Semi and 2 Full are sent as raw bytes.
        /// </summary>
        public enum BreakInType
        {
            [Description("Off")]
            OFF = 0x00,
            [Description("Semi")]
            SEMI = 0x01,
            [Description("Full")]
            FULL = 0x02
        }

        public async Task<BreakInType> GetBreakInAsync()
        {
            Log.Debug("Getting BreakIn");
            // Because the subcommand is a single byte, this getter passes a one-element array
            // where the menu settings pass three.
            return (BreakInType)await GetByteAsync(0x16, new byte[] { 0x47 });
        }

        public async Task<bool> SetBreakInAsync(BreakInType value)
        {
            Log.Debug("Setting BreakIn");
            return await SetByteAsync(0x16, new byte[] { 0x47 }, (byte)value);
        }

        /// <summary>
        /// The middle value, 1, is the ten-second hold, so the order is Off, timed hold, then
        /// permanent hold.
        /// </summary>
        public enum MaxHoldType
        {
            [Description("Off")]
            Off = 0x00,
            [Description("10s Hold")]
            TenSecondHold = 0x01,
            [Description("On")]
            On = 0x02
        }

        public async Task<MaxHoldType> GetMaxHoldAsync()
        {
            Log.Debug("Getting MaxHold");
            return (MaxHoldType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x98 });
        }

        public async Task<bool> SetMaxHoldAsync(MaxHoldType value)
        {
            Log.Debug("Setting MaxHold");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x98 }, (byte)value);
        }

        /// <summary>
        /// Four states: 0 turns the beep off, 1 uses the default edges, 2 the user edges, and 3 the
        /// user edges plus a transmit limit.
        /// </summary>
        public enum BandEdgeBeepType
        {
            [Description("Off")]
            Off = 0x00,
            [Description("On (Default)")]
            On = 0x01,
            [Description("On (User)")]
            OnUser = 0x02,
            [Description("On (User) & TX Limit")]
            OnUserTXLimit = 0x03
        }

        public async Task<BandEdgeBeepType> GetBandEdgeBeepAsync()
        {
            Log.Debug("Getting BandEdgeBeep");
            return (BandEdgeBeepType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x24 });
        }

        public async Task<bool> SetBandEdgeBeepAsync(BandEdgeBeepType value)
        {
            Log.Debug("Setting BandEdgeBeep");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x24 }, (byte)value);
        }

        /// <summary>
        /// The keyboard display uses final byte 0x56, with 0 for the ten-key pad and 1 for the full
        /// keyboard.
        /// </summary>
        public enum KeyboardDisplayType
        {
            [Description("Ten key")]
            TenKey = 0,
            [Description("Full keyboard")]
            FullKeyboard
        }

        public async Task<KeyboardDisplayType> GetKeyboardDisplayAsync()
        {
            Log.Debug("Getting KeyboardDisplay");
            return (KeyboardDisplayType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x56 });
        }

        public async Task<bool> SetKeyboardDisplayAsync(KeyboardDisplayType value)
        {
            Log.Debug("Setting KeyboardDisplay");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x56 }, (byte)value);
        }

        /// <summary>
        /// The capture format is final byte 0x55, right after the power-switch capture flag at
        /// 0x54. PNG is 0 and BMP is 1.
        /// </summary>
        public enum ScreenCaptureImageFormatType
        {
            [Description("PNG")]
            PNG = 0,
            [Description("BMP")]
            BMP
        }

        public async Task<ScreenCaptureImageFormatType> GetScreenCaptureImageFormatAsync()
        {
            Log.Debug("Getting ScreenCaptureImageFormat");
            return (ScreenCaptureImageFormatType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x55 });
        }

        public async Task<bool> SetScreenCaptureImageFormatAsync(ScreenCaptureImageFormatType value)
        {
            Log.Debug("Setting ScreenCaptureImageFormat");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x55 }, (byte)value);
        }

        /// <summary>
        /// Three centering choices, 0 to 2. The third keeps the carrier-point centering and adds
        /// the absolute-frequency display.
        /// </summary>
        public enum CenterTypeDisplayType
        {
            [Description("Filter Center")]
            FilterCenter = 0,
            [Description("Carrier Point")]
            CarrierPointCenter,
            [Description("Carrier Point Center (Abs. Freq.)")]
            CarrierPointCenterAbsFreq
        }

        public async Task<CenterTypeDisplayType> GetCenterTypeDisplayAsync()
        {
            Log.Debug("Getting CenterTypeDisplay");
            return (CenterTypeDisplayType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x99 });
        }

        public async Task<bool> SetCenterTypeDisplayAsync(CenterTypeDisplayType value)
        {
            Log.Debug("Setting CenterTypeDisplay");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x99 }, (byte)value);
        }

        /// <summary>
        /// The marker position is final byte 0x00 of the 0x05 0x01 group, the first entry of that
        /// group used here.
        /// </summary>
        public enum MarkerPositionFixType
        {
            [Description("Filter Center")]
            FilterCenter = 0,
            [Description("Carrier Point")]
            CarrierPoint
        }

        public async Task<MarkerPositionFixType> GetMarkerPositionFixAsync()
        {
            Log.Debug("Getting MarkerPositionFix");
            return (MarkerPositionFixType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x00 });
        }

        public async Task<bool> SetMarkerPositionFixAsync(MarkerPositionFixType value)
        {
            Log.Debug("Setting MarkerPositionFix");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x00 }, (byte)value);
        }

        /// <summary>
        /// The byte is one less than the averaging count: AVG2 is sent as 1 and AVG4 as 3, with 0
        /// meaning off.
        /// </summary>
        public enum SpectrumScopeAveragingType
        {
            [Description("Off")]
            OFF = 0x00,
            [Description("2")]
            AVG2 = 0x01,
            [Description("3")]
            AVG3 = 0x02,
            [Description("4")]
            AVG4 = 0x03
        }

        public async Task<SpectrumScopeAveragingType> GetSpectrumScopeAveragingAsync()
        {
            Log.Debug("Getting SpectrumScopeAveraging");
            return (SpectrumScopeAveragingType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x02 });
        }

        public async Task<bool> SetSpectrumScopeAveragingAsync(SpectrumScopeAveragingType value)
        {
            Log.Debug("Setting SpectrumScopeAveraging");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x02 }, (byte)value);
        }

        /// <summary>
        /// The waveform type is final byte 0x03, just before the color bytes 0x04 to 0x06, with 0
        /// Fill and 1 Fill plus Line.
        /// </summary>
        public enum TypeWaveForm
        {
            [Description("Fill")]
            Fill = 0,
            [Description("Fill + Line")]
            FillPlusLine
        }

        public async Task<TypeWaveForm> GetWaveFormTypeAsync()
        {
            Log.Debug("Getting WaveFormType");
            return (TypeWaveForm)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x03 });
        }

        public async Task<bool> SetWaveFormTypeAsync(TypeWaveForm value)
        {
            Log.Debug("Setting WaveFormType");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x03 }, (byte)value);
        }

        /// <summary>
        /// Waterfall speed 0 to 2 runs from slow to fast, at final byte 0x08.
        /// </summary>
        public enum WaterfallSpeedType
        {
            [Description("Slow")]
            Slow = 0,
            [Description("Mid")]
            Mid,
            [Description("Fast")]
            Fast
        }

        public async Task<WaterfallSpeedType> GetWaterfallSpeedAsync()
        {
            Log.Debug("Getting WaterfallSpeed");
            return (WaterfallSpeedType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x08 });
        }

        public async Task<bool> SetWaterfallSpeedAsync(WaterfallSpeedType value)
        {
            Log.Debug("Setting WaterfallSpeed");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x08 }, (byte)value);
        }

        /// <summary>
        /// Grid 1 is 0 and Grid 8 is 7, so the byte sent is the grid number minus one.
        /// </summary>
        public enum PeakColorLevelType
        {
            [Description("Grid 1")]
            Grid1 = 0,
            [Description("Grid 2")]
            Grid2,
            [Description("Grid 3")]
            Grid3,
            [Description("Grid 4")]
            Grid4,
            [Description("Grid 5")]
            Grid5,
            [Description("Grid 6")]
            Grid6,
            [Description("Grid 7")]
            Grid7,
            [Description("Grid 8")]
            Grid8
        }

        public async Task<PeakColorLevelType> GetWaterfallPeakColorLevelAsync()
        {
            Log.Debug("Getting WaterfallPeakColorLevel");
            return (PeakColorLevelType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x10 });
        }

        public async Task<bool> SetWaterfallPeakColorLevelAsync(PeakColorLevelType value)
        {
            Log.Debug("Setting WaterfallPeakColorLevel");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x10 }, (byte)value);
        }

        /// <summary>
        /// Waterfall size 0 to 2 runs from small to large, at final byte 0x09, next to the speed at
        /// 0x08.
        /// </summary>
        public enum WaterfallSizeType
        {
            [Description("Small")]
            Small = 0,
            [Description("Mid")]
            Mid,
            [Description("Large")]
            Large
        }

        public async Task<WaterfallSizeType> GetWaterfallSizeAsync()
        {
            Log.Debug("Getting WaterfallSize");
            return (WaterfallSizeType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x09 });
        }

        public async Task<bool> SetWaterfallSizeAsync(WaterfallSizeType value)
        {
            Log.Debug("Setting WaterfallSize");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x09 }, (byte)value);
        }

        /// <summary>
        /// The video bandwidth is final byte 0x01 of the 0x05 0x01 group, with 0 Narrow and 1 Wide.
        /// </summary>
        public enum VideoBandwidthType
        {
            [Description("Narrow")]
            Narrow = 0,
            [Description("Wide")]
            Wide
        }

        public async Task<VideoBandwidthType> GetWaterfallVideoBandwidthAsync()
        {
            Log.Debug("Getting WaterfallVideoBandwidth");
            return (VideoBandwidthType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x01 });
        }

        public async Task<bool> SetWaterfallVideoBandwidthAsync(VideoBandwidthType value)
        {
            Log.Debug("Setting WaterfallVideoBandwidth");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x01 }, (byte)value);
        }

        /// <summary>
        /// This enum drives the audio scope waveform at final byte 0x51; it has its own values, 0
        /// Line and 1 Fill, separate from TypeWaveForm.
        /// </summary>
        public enum FFTScopeWaveformType
        {
            [Description("Line")]
            Line = 0,
            [Description("Fill")]
            Fill
        }

        public async Task<FFTScopeWaveformType> GetAudioScopeWaveformAsync()
        {
            Log.Debug("Getting AudioScopeWaveform");
            return (FFTScopeWaveformType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x51 });
        }

        public async Task<bool> SetAudioScopeWaveformAsync(FFTScopeWaveformType value)
        {
            Log.Debug("Setting AudioScopeWaveform");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x51 }, (byte)value);
        }

        /// <summary>
        /// The paddle polarity is final byte 0x63, between the rise time at 0x62 and the keyer type
        /// at 0x64.
        /// </summary>
        public enum PaddlePolarityType
        {
            [Description("Normal")]
            Normal = 0,
            [Description("Reverse")]
            Reverse
        }

        public async Task<PaddlePolarityType> GetPaddlePolarityAsync()
        {
            Log.Debug("Getting PaddlePolarity");
            return (PaddlePolarityType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x63 });
        }

        public async Task<bool> SetPaddlePolarityAsync(PaddlePolarityType value)
        {
            Log.Debug("Setting PaddlePolarity");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x63 }, (byte)value);
        }

        /// <summary>
        /// Index 0 to 3 stands for 2, 4, 6 and 8 ms, so a rise time of 6 ms is sent as 2, that is
        /// (ms / 2) − 1.
        /// </summary>
        public enum RiseTimeType
        {
            [Description("2 ms")]
            TwoMSec = 0,
            [Description("4 ms")]
            FourMSec,
            [Description("6 ms")]
            SixMSec,
            [Description("8 ms")]
            EightMSec
        }

        public async Task<RiseTimeType> GetRiseTimeAsync()
        {
            Log.Debug("Getting RiseTime");
            return (RiseTimeType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x62 });
        }

        public async Task<bool> SetRiseTimeAsync(RiseTimeType value)
        {
            Log.Debug("Setting RiseTime");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x62 }, (byte)value);
        }

        /// <summary>
        /// The keyer type is final byte 0x64, with 0 Straight, 1 Bug and 2 Paddle.
        /// </summary>
        public enum KeyerTypeEnum
        {
            [Description("Straight")]
            Straight = 0,
            [Description("Bug")]
            Bug,
            [Description("Paddle")]
            Paddle
        }

        public async Task<KeyerTypeEnum> GetKeyerTypeAsync()
        {
            Log.Debug("Getting KeyerType");
            return (KeyerTypeEnum)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x64 });
        }

        public async Task<bool> SetKeyerTypeAsync(KeyerTypeEnum value)
        {
            Log.Debug("Setting KeyerType");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x64 }, (byte)value);
        }

        /// <summary>
        /// The explicit values 0x00 and 0x01 make the on/off byte plain. It is read as an enum
        /// rather than through the boolean helpers.
        /// </summary>
        public enum MicUpDownKeyerType
        {
            [Description("Off")]
            OFF = 0x00,
            [Description("On")]
            ON = 0x01
        }

        public async Task<MicUpDownKeyerType> GetMicUpDownKeyerAsync()
        {
            Log.Debug("Getting MicUpDownKeyer");
            return (MicUpDownKeyerType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x65 });
        }

        public async Task<bool> SetMicUpDownKeyerAsync(MicUpDownKeyerType value)
        {
            Log.Debug("Setting MicUpDownKeyer");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x65 }, (byte)value);
        }

        /// <summary>
        /// The RTTY log format is final byte 0x74, between the logging flag at 0x73 and the
        /// timestamp flag at 0x75.
        /// </summary>
        public enum LogFormatType
        {
            [Description("Text")]
            Text = 0,
            [Description("HTML")]
            HTML
        }

        public async Task<LogFormatType> GetRTTYLogFormatAsync()
        {
            Log.Debug("Getting RTTYLogFormat");
            return (LogFormatType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x74 });
        }

        public async Task<bool> SetRTTYLogFormatAsync(LogFormatType value)
        {
            Log.Debug("Setting RTTYLogFormat");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x74 }, (byte)value);
        }

        /// <summary>
        /// The timestamp format is final byte 0x76, with 0 Local and 1 UTC.
        /// </summary>
        public enum TimeStampFormat
        {
            [Description("Local")]
            Local = 0,
            [Description("UTC")]
            UTC
        }

        public async Task<TimeStampFormat> GetRTTYTimestampFormatAsync()
        {
            Log.Debug("Getting RTTYTimestampFormat");
            return (TimeStampFormat)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x76 });
        }

        public async Task<bool> SetRTTYTimestampFormatAsync(TimeStampFormat value)
        {
            Log.Debug("Setting RTTYTimestampFormat");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x76 }, (byte)value);
        }

        /// <summary>
        /// 0 accepts CR, LF or CR+LF as a new line, while 1 accepts only CR+LF. The setting is
        /// final byte 0x69.
        /// </summary>
        public enum RTTYNewLineCodeType
        {
            [Description("CR,LF,CR+LF")]
            AnyCode = 0,
            [Description("CR+LF")]
            CRLFOnly
        }

        public async Task<RTTYNewLineCodeType> GetRTTYNewLineCodeAsync()
        {
            Log.Debug("Getting RTTYNewLineCode");
            return (RTTYNewLineCodeType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x69 });
        }

        public async Task<bool> SetRTTYNewLineCodeAsync(RTTYNewLineCodeType value)
        {
            Log.Debug("Setting RTTYNewLineCode");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x69 }, (byte)value);
        }

        /// <summary>
        /// Index 0 to 2 selects 1275, 1615 or 2125 Hz. The byte is never the frequency itself, so
        /// 2125 Hz goes out as 2.
        /// </summary>
        public enum RTTYMarkFrequencyType
        {
            [Description("1275 HZ")]
            HZ1275 = 0,
            [Description("1615 HZ")]
            HZ1615,
            [Description("2125 HZ")]
            HZ2125
        }

        public async Task<RTTYMarkFrequencyType> GetRTTYMarkFrequencyAsync()
        {
            Log.Debug("Getting RTTYMarkFrequency");
            return (RTTYMarkFrequencyType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x36 });
        }

        public async Task<bool> SetRTTYMarkFrequencyAsync(RTTYMarkFrequencyType value)
        {
            Log.Debug("Setting RTTYMarkFrequency");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x36 }, (byte)value);
        }

        /// <summary>
        /// Index 0 to 2 selects a 170, 200 or 425 Hz shift at final byte 0x37, so 425 Hz is sent as
        /// 2.
        /// </summary>
        public enum RTTYShiftWidthType
        {
            [Description("170 HZ")]
            HZ170 = 0,
            [Description("200 HZ")]
            HZ200,
            [Description("425 HZ")]
            HZ425
        }

        public async Task<RTTYShiftWidthType> GetRTTYShiftWidthAsync()
        {
            Log.Debug("Getting RTTYShiftWidth");
            return (RTTYShiftWidthType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x37 });
        }

        public async Task<bool> SetRTTYShiftWidthAsync(RTTYShiftWidthType value)
        {
            Log.Debug("Setting RTTYShiftWidth");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x37 }, (byte)value);
        }

        /// <summary>
        /// The keying polarity is final byte 0x38, completing the RTTY trio 0x36 to 0x38.
        /// </summary>
        public enum RTTYKeyingPolarityType
        {
            [Description("Normal")]
            Normal = 0,
            [Description("Reverse")]
            Reverse
        }

        public async Task<RTTYKeyingPolarityType> GetRTTYKeyingPolarityAsync()
        {
            Log.Debug("Getting RTTYKeyingPolarity");
            return (RTTYKeyingPolarityType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x38 });
        }

        public async Task<bool> SetRTTYKeyingPolarityAsync(RTTYKeyingPolarityType value)
        {
            Log.Debug("Setting RTTYKeyingPolarity");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x38 }, (byte)value);
        }

        /// <summary>
        /// This follows the same pattern as the spectrum scope averaging: 0 is off and 1 to 3 mean
        /// averaging over 2 to 4. It sits at final byte 0x66 of the 0x05 0x01 group.
        /// </summary>
        public enum RTTYFFTScopeAveragingType
        {
            [Description("Off")]
            Off = 0,
            [Description("02")]
            Two,
            [Description("03")]
            Three,
            [Description("04")]
            Four
        }

        public async Task<RTTYFFTScopeAveragingType> GetRTTYFFTScopeAveragingAsync()
        {
            Log.Debug("Getting RTTYFFTScopeAveraging");
            return (RTTYFFTScopeAveragingType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x66 });
        }

        public async Task<bool> SetRTTYFFTScopeAveragingAsync(RTTYFFTScopeAveragingType value)
        {
            Log.Debug("Setting RTTYFFTScopeAveraging");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x66 }, (byte)value);
        }

        /// <summary>
        /// Index 0 to 3 maps to 4800, 9600, 19200 and 38400 bps. The rate itself never goes over
        /// the wire, only its position.
        /// </summary>
        public enum RTTYDecodeBaudRateType
        {
            [Description("4800 bps")]
            BPS4800 = 0,
            [Description("9600 bps")]
            BPS9600,
            [Description("19200 bps")]
            BPS19200,
            [Description("38400 bps")]
            BPS38400
        }

        public async Task<RTTYDecodeBaudRateType> GetRTTYDecodeBaudRateAsync()
        {
            Log.Debug("Getting RTTYDecodeBaudRate");
            return (RTTYDecodeBaudRateType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x77 });
        }

        public async Task<bool> SetRTTYDecodeBaudRateAsync(RTTYDecodeBaudRateType value)
        {
            Log.Debug("Setting RTTYDecodeBaudRate");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x77 }, (byte)value);
        }

        /// <summary>
        /// The CW normal side is final byte 0x53, with 0 LSB and 1 USB.
        /// </summary>
        public enum CWNormalSideType
        {
            [Description("LSB")]
            LSB = 0,
            [Description("USB")]
            USB
        }

        public async Task<CWNormalSideType> GetCWNormalSideAsync()
        {
            Log.Debug("Getting CWNormalSide");
            return (CWNormalSideType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x53 });
        }

        public async Task<bool> SetCWNormalSideAsync(CWNormalSideType value)
        {
            Log.Debug("Setting CWNormalSide");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x53 }, (byte)value);
        }

        /// <summary>
        /// Six steps: 0 is off, then 10, 15, 20, 25 and 30 ms at 1 to 5. The enum is shared by the
        /// HF, 50 MHz and 70 MHz delay methods at final bytes 0x26, 0x27 and 0x28.
        /// </summary>
        public enum TransmitDelaySettingType
        {
            [Description("Off")]
            Off = 0,
            [Description("10 ms")]
            TenMs,
            [Description("15 ms")]
            FifteenMs,
            [Description("20 ms")]
            TwentyMs,
            [Description("25 ms")]
            TwentyFiveMs,
            [Description("30 ms")]
            ThirtyMs
        }

        public async Task<TransmitDelaySettingType> GetTransmitDelayHFAsync()
        {
            Log.Debug("Getting TransmitDelayHF");
            return (TransmitDelaySettingType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x26 });
        }

        public async Task<bool> SetTransmitDelayHFAsync(TransmitDelaySettingType value)
        {
            Log.Debug("Setting TransmitDelayHF");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x26 }, (byte)value);
        }

        /// <summary>
        /// The 50 MHz delay uses final byte 0x27, one above the HF delay, with the same enum
        /// mapping.
        /// </summary>
        public async Task<TransmitDelaySettingType> GetTransmitDelay50MhzAsync()
        {
            Log.Debug("Getting TransmitDelay50Mhz");
            return (TransmitDelaySettingType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x27 });
        }

        public async Task<bool> SetTransmitDelay50MhzAsync(TransmitDelaySettingType value)
        {
            Log.Debug("Setting TransmitDelay50Mhz");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x27 }, (byte)value);
        }

        /// <summary>
        /// The scan speed sits at final byte 0x78 of the 0x05 0x01 group, next to the scan resume
        /// flag at 0x79, with 0 Slow and 1 Fast.
        /// </summary>
        public enum ScanSpeedType
        {
            [Description("Slow")]
            Slow = 0,
            [Description("Fast")]
            Fast
        }

        public async Task<ScanSpeedType> GetScanSpeedAsync()
        {
            Log.Debug("Getting ScanSpeed");
            return (ScanSpeedType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x78 });
        }

        public async Task<bool> SetScanSpeedAsync(ScanSpeedType value)
        {
            Log.Debug("Setting ScanSpeed");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x78 }, (byte)value);
        }

        /// <summary>
        /// The 70 MHz delay uses final byte 0x28; in the source it comes after the scan speed
        /// methods but belongs with the other two delays.
        /// </summary>
        public async Task<TransmitDelaySettingType> GetTransmitDelay70MhzAsync()
        {
            Log.Debug("Getting TransmitDelay70Mhz");
            return (TransmitDelaySettingType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x28 });
        }

        public async Task<bool> SetTransmitDelay70MhzAsync(TransmitDelaySettingType value)
        {
            Log.Debug("Setting TransmitDelay70Mhz");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x28 }, (byte)value);
        }

        /// <summary>
        /// The RF/SQL control is final byte 0x25, with 0 Auto, 1 SQL and 2 RF+SQL.
        /// </summary>
        public enum RfSqlControlType
        {
            [Description("Auto")]
            Auto = 0,
            [Description("SQL")]
            SQL,
            [Description("RF+SQL")]
            RFPlusSQL
        }

        public async Task<RfSqlControlType> GetRfSqlControlAsync()
        {
            Log.Debug("Getting RfSqlControl");
            return (RfSqlControlType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x25 });
        }

        public async Task<bool> SetRfSqlControlAsync(RfSqlControlType value)
        {
            Log.Debug("Setting RfSqlControl");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x25 }, (byte)value);
        }

        /// <summary>
        /// The values are explicit from 0 to 5 and index the list of timer lengths, so 20 minutes
        /// is sent as 4.
        /// </summary>
        public enum TimeoutTimerType
        {
            [Description("Off")]
            Off = 0,
            [Description("3 Min.")]
            ThreeMinute = 1,
            [Description("5 Min.")]
            FiveMinute = 2,
            [Description("10 Min.")]
            TenMinute = 3,
            [Description("20 Min.")]
            TwentyMinute = 4,
            [Description("30 Min.")]
            ThirtyMinute = 5
        }

        public async Task<TimeoutTimerType> GetTimeoutTimerAsync()
        {
            Log.Debug("Getting TimeoutTimer");
            return (TimeoutTimerType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x29 });
        }

        public async Task<bool> SetTimeoutTimerAsync(TimeoutTimerType value)
        {
            Log.Debug("Setting TimeoutTimer");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x29 }, (byte)value);
        }

        /// <summary>
        /// The tuner switch is final byte 0x34, with 0 Manual and 1 Auto.
        /// </summary>
        public enum TunerSwitchType
        {
            [Description("Manual")]
            Manual = 0,
            [Description("Auto")]
            Auto
        }

        public async Task<TunerSwitchType> GetTunerSwitchAsync()
        {
            Log.Debug("Getting TunerSwitch");
            return (TunerSwitchType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x34 });
        }

        public async Task<bool> SetTunerSwitchAsync(TunerSwitchType value)
        {
            Log.Debug("Setting TunerSwitch");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x34 }, (byte)value);
        }

        /// <summary>
        /// 0 gives five memo-pad channels and 1 gives ten. The setting is final byte 0x46.
        /// </summary>
        public enum MemoPadQuantityType
        {
            [Description("5 channels")]
            FiveChannels = 0,
            [Description("10 channels")]
            TenChannels
        }

        public async Task<MemoPadQuantityType> GetMemoPadQuantityAsync()
        {
            Log.Debug("Getting MemoPadQuantity");
            return (MemoPadQuantityType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x46 });
        }

        public async Task<bool> SetMemoPadQuantityAsync(MemoPadQuantityType value)
        {
            Log.Debug("Setting MemoPadQuantity");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x46 }, (byte)value);
        }

        /// <summary>
        /// The auto tuning step has three levels, 0 Off, 1 Low and 2 High, at final byte 0x47.
        /// </summary>
        public enum MainDialAutoTSType
        {
            [Description("Off")]
            Off = 0,
            [Description("Low")]
            Low = 1,
            [Description("High")]
            High
        }

        public async Task<MainDialAutoTSType> GetMainDialAutoTSAsync()
        {
            Log.Debug("Getting MainDialAutoTS");
            return (MainDialAutoTSType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x47 });
        }

        public async Task<bool> SetMainDialAutoTSAsync(MainDialAutoTSType value)
        {
            Log.Debug("Setting MainDialAutoTS");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x47 }, (byte)value);
        }

        /// <summary>
        /// The microphone up/down speed is final byte 0x48, with 0 Slow and 1 Fast.
        /// </summary>
        public enum MicUpDownSpeedType
        {
            [Description("Slow")]
            Slow = 0,
            [Description("Fast")]
            Fast
        }

        public async Task<MicUpDownSpeedType> GetMicUpDownSpeedAsync()
        {
            Log.Debug("Getting MicUpDownSpeed");
            return (MicUpDownSpeedType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x48 });
        }

        public async Task<bool> SetMicUpDownSpeedAsync(MicUpDownSpeedType value)
        {
            Log.Debug("Setting MicUpDownSpeed");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x48 }, (byte)value);
        }

        /// <summary>
        /// Shared by the SSB notch setting at final byte 0x50 and the AM notch setting at 0x51; 2
        /// enables both the auto and manual notches.
        /// </summary>
        public enum NotchSwitchType
        {
            [Description("Auto")]
            Auto = 0,
            [Description("Manual")]
            Manual = 1,
            [Description("Auto/Manual")]
            Both
        }
        public async Task<NotchSwitchType> GetNotchSwitchSSBAsync()
        {
            Log.Debug("Getting NotchSwitchSSB");
            return (NotchSwitchType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x50 });
        }

        public async Task<bool> SetNotchSwitchSSBAsync(NotchSwitchType value)
        {
            Log.Debug("Setting NotchSwitchSSB");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x50 }, (byte)value);
        }

        /// <summary>
        /// The AM notch uses final byte 0x51 and the same NotchSwitchType mapping as SSB.
        /// </summary>
        public async Task<NotchSwitchType> GetNotchSwitchAMAsync()
        {
            Log.Debug("Getting NotchSwitchAM");
            return (NotchSwitchType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x51 });
        }

        public async Task<bool> SetNotchSwitchAMAsync(NotchSwitchType value)
        {
            Log.Debug("Setting NotchSwitchAM");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x51 }, (byte)value);
        }

        /// <summary>
        /// The VOX/BK-IN key customization is final byte 0x98 of the 0x05 0x01 group. The memory
        /// choices run from 2 to 5.
        /// </summary>
        public enum VoxBkinCustomizationType
        {
            [Description("VOX/BK-IN")]
            VoxBkIn = 0,
            [Description("PRESET")]
            Preset,
            [Description("Voice/Keyer/RTTY Memory 1")]
            VoiceKeyerRTTYMemoryOne,
            [Description("Voice/Keyer/RTTY Memory 2")]
            VoiceKeyerRTTYMemoryTwo,
            [Description("Voice/Keyer/RTTY Memory 3")]
            VoiceKeyerRTTYMemoryThree,
            [Description("Voice/Keyer/RTTY Memory 4")]
            VoiceKeyerRTTYMemoryFour
        }

        public async Task<VoxBkinCustomizationType> GetVoxBkinCustomizationAsync()
        {
            Log.Debug("Getting VoxBkinCustomization");
            return (VoxBkinCustomizationType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x98 });
        }

        public async Task<bool> SetVoxBkinCustomizationAsync(VoxBkinCustomizationType value)
        {
            Log.Debug("Setting VoxBkinCustomization");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x98 }, (byte)value);
        }

        /// <summary>
        /// The auto-tune key customization is final byte 0x99, with the same member layout as the
        /// VOX enum: the first entry is 0 and PRESET is 1.
        /// </summary>
        public enum AutoTuneCustomizationType
        {
            [Description("AUTOTUNE")]
            AutoTune = 0,
            [Description("PRESET")]
            Preset,
            [Description("Voice/Keyer/RTTY Memory 1")]
            VoiceKeyerRTTYMemoryOne,
            [Description("Voice/Keyer/RTTY Memory 2")]
            VoiceKeyerRTTYMemoryTwo,
            [Description("Voice/Keyer/RTTY Memory 3")]
            VoiceKeyerRTTYMemoryThree,
            [Description("Voice/Keyer/RTTY Memory 4")]
            VoiceKeyerRTTYMemoryFour
        }

        public async Task<AutoTuneCustomizationType> GetAutoTuneCustomizationAsync()
        {
            Log.Debug("Getting AutoTuneCustomization");
            return (AutoTuneCustomizationType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x99 });
        }

        public async Task<bool> SetAutoTuneCustomizationAsync(AutoTuneCustomizationType value)
        {
            Log.Debug("Setting AutoTuneCustomization");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x99 }, (byte)value);
        }

        /// <summary>
        /// The up and down arrows share this enum. It has one more leading member than the VOX and
        /// tune enums, so memory 1 is 3 here but 2 there.
        /// </summary>
        public enum UpDownArrowCustomizationType
        {
            [Description("M-CH UP")]
            MChUp = 0,
            [Description("M-CH DOWN")]
            MChDown,
            [Description("PRESET")]
            Preset,
            [Description("Voice/Keyer/RTTY Memory 1")]
            VoiceKeyerRTTYMemoryOne,
            [Description("Voice/Keyer/RTTY Memory 2")]
            VoiceKeyerRTTYMemoryTwo,
            [Description("Voice/Keyer/RTTY Memory 3")]
            VoiceKeyerRTTYMemoryThree,
            [Description("Voice/Keyer/RTTY Memory 4")]
            VoiceKeyerRTTYMemoryFour
        }

        public async Task<UpDownArrowCustomizationType> GetUpArrowCustomizationAsync()
        {
            Log.Debug("Getting UpArrowCustomization");
            // The arrow settings move to the 0x05 0x02 group: the up arrow is 0x00 and the down
            // arrow 0x01.
            return (UpDownArrowCustomizationType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x02, 0x00 });
        }

        public async Task<bool> SetUpArrowCustomizationAsync(UpDownArrowCustomizationType value)
        {
            Log.Debug("Setting UpArrowCustomization");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x02, 0x00 }, (byte)value);
        }

        public async Task<UpDownArrowCustomizationType> GetDownArrowCustomizationAsync()
        {
            Log.Debug("Getting DownArrowCustomization");
            return (UpDownArrowCustomizationType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x02, 0x01 });
        }

        public async Task<bool> SetDownArrowCustomizationAsync(UpDownArrowCustomizationType value)
        {
            Log.Debug("Setting DownArrowCustomization");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x02, 0x01 }, (byte)value);
        }

        /// <summary>
        /// The explicit values skip 10 to 15: SPEECH is 9, MODE is 16, and later members run from
        /// 17 to 25. The setter sends the raw enum value with no BCD step, so MODE goes out as
        /// 0x10, and a reply of 10 to 15 casts to an unnamed value.
        /// </summary>
        public enum MicKeyCustomizationType
        {
            [Description("No Function")]
            NoFunction = 0,
            [Description("UP")]
            Up = 1,
            [Description("DOWN")]
            Down = 2,
            [Description("UP (VFO:kHz)")]
            UpVFOkHz = 3,
            [Description("DOWN (VFO:kHz)")]
            DownVFOkHz = 4,
            [Description("XFC")]
            XFC = 5,
            [Description("VFO/MEMO")]
            VFOMemo = 6,
            [Description("BAND UP")]
            BandUp = 7,
            [Description("BAND DOWN")]
            BandDown = 8,
            [Description("SPEECH")]
            Speech = 9,
            [Description("MODE")]
            Mode = 16,
            [Description("Voice/Keyer/RTTY Memory 1")]
            VoiceKeyerRTTYMemoryOne = 17,
            [Description("Voice/Keyer/RTTY Memory 2")]
            VoiceKeyerRTTYMemoryTwo = 18,
            [Description("Voice/Keyer/RTTY Memory 3")]
            VoiceKeyerRTTYMemoryThree = 19,
            [Description("Voice/Keyer/RTTY Memory 4")]
            VoiceKeyerRTTYMemoryFour = 20,
            [Description("TS")]
            TS = 21,
            [Description("MPAD")]
            MPAD = 22,
            [Description("SPLIT")]
            Split = 23,
            [Description("A/B")]
            AB = 24,
            [Description("TUNER")]
            Tuner = 25
        }

        public async Task<MicKeyCustomizationType> GetMicKeyUpCustomizationAsync()
        {
            Log.Debug("Getting MicKeyUpCustomization");
            // The microphone up key is 0x05 0x02 0x02 and the down key 0x03, both using
            // MicKeyCustomizationType.
            return (MicKeyCustomizationType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x02, 0x02 });
        }

        public async Task<bool> SetMicKeyUpCustomizationAsync(MicKeyCustomizationType value)
        {
            Log.Debug("Setting MicKeyUpCustomization");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x02, 0x02 }, (byte)value);
        }

        public async Task<MicKeyCustomizationType> GetMicKeyDownCustomizationAsync()
        {
            Log.Debug("Getting MicKeyDownCustomization");
            return (MicKeyCustomizationType)await GetByteAsync(0x1A, new byte[] { 0x05, 0x02, 0x03 });
        }

        public async Task<bool> SetMicKeyDownCustomizationAsync(MicKeyCustomizationType value)
        {
            Log.Debug("Setting MicKeyDownCustomization");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x02, 0x03 }, (byte)value);
        }

        /// <summary>
        /// Get the CI-V Address of the radio
        /// </summary>
        /// <returns>Returns the radio's CI-V address</returns>
        public async Task<byte> GetRadioAddressAsync()
        {
            Log.Debug("Getting radio CI-V address");
            // Command 0x19 with subcommand 0x00 returns the address as a raw byte from
            // GetByteAsync, with no BCD conversion.
            return await GetByteAsync(0x19, new byte[] { 0x00 });
        }

        /// <summary>
        /// Sets the CI-V Address of the radio
        /// </summary>
        /// <param name="address">New CI-V Address (0x01 to 0x7F)</param>
        /// <returns>Returns true if successful, false otherwise</returns>
        public async Task<bool> SetRadioAddressAsync(byte address)
        {
            Log.Debug("Setting radio CI-V address");
            // The summary gives 0x01 to 0x7F, but the value is sent unchecked. This method does
            // not change the CIVAddress this instance uses for later frames.
            return await SetByteAsync(0x19, new byte[] { 0x00 }, address);
        }

        /// <summary>
        /// Get the LCD brightness
        /// </summary>
        /// <returns>Returns the LCD brightness (0-255)</returns>
        public async Task<byte> GetLCDBrightnessAsync()
        {
            Log.Debug("Getting LCD brightness");
            // Brightness and the other levels documented as 0 to 255 use the three-digit BCD
            // helper pair, since 255 has three decimal digits. The encoding is handled inside
            // those helpers.
            return await GetBCD3DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x81 });
        }

        /// <summary>
        /// Sets the LCD Brightness
        /// </summary>
        /// <param name="value">LCD Brightness (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetLCDBrightnessAsync(byte value)
        {
            Log.Debug("Getting LCD brightness");
            // The setter uses the same subcommand, 0x05 0x00 0x81, and the same three-digit helper
            // as the getter, so a read value can be written back unchanged.
            return await SetBCD3DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x81 }, value);
        }

        /// <summary>
        /// Get SpeechLevel
        /// </summary>
        public async Task<byte> GetSpeechLevelAsync()
        {
            Log.Debug("Getting SpeechLevel");
            return await GetBCD3DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x43 });
        }

        /// <summary>
        /// Set SpeechLevel
        /// </summary>
        /// <param name="value">Sets SpeechLevel (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSpeechLevelAsync(byte value)
        {
            Log.Debug("Getting SpeechLevel");
            return await SetBCD3DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x43 }, value);
        }

        /// <summary>
        /// Get CWPitch
        /// </summary>
        public async Task<byte> GetCWPitchAsync()
        {
            Log.Debug("Getting CWPitch");
            // Command 0x14 level settings take a single subcommand byte: CW pitch is 0x09, CW
            // speed 0x0C and break-in delay 0x0F. They still use the three-digit BCD helpers.
            return await GetBCD3DigitAsync(0x14, new byte[] { 0x09 });
        }

        /// <summary>
        /// Set CWPitch
        /// </summary>
        /// <param name="value">Sets CWPitch (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetCWPitchAsync(byte value)
        {
            Log.Debug("Getting CWPitch");
            return await SetBCD3DigitAsync(0x14, new byte[] { 0x09 }, value);
        }

        /// <summary>
        /// Get CWSpeed
        /// </summary>
        public async Task<byte> GetCWSpeedAsync()
        {
            Log.Debug("Getting CWSpeed");
            // CW speed passes the same byte range as pitch. Any mapping from 0 to 255 to words per
            // minute is not done here.
            return await GetBCD3DigitAsync(0x14, new byte[] { 0x0C });
        }

        /// <summary>
        /// Set CWSpeed
        /// </summary>
        /// <param name="value">Sets CWSpeed (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetCWSpeedAsync(byte value)
        {
            Log.Debug("Getting CWSpeed");
            return await SetBCD3DigitAsync(0x14, new byte[] { 0x0C }, value);
        }

        /// <summary>
        /// Get BreakInDelay
        /// </summary>
        public async Task<byte> GetBreakInDelayAsync()
        {
            Log.Debug("Getting BreakInDelay");
            // Break-in delay is 0x14 0x0F. It is stored as a level in the same three-digit BCD
            // form as the other 0x14 settings.
            return await GetBCD3DigitAsync(0x14, new byte[] { 0x0F });
        }

        /// <summary>
        /// Set BreakInDelay
        /// </summary>
        /// <param name="value">Sets BreakInDelay (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetBreakInDelayAsync(byte value)
        {
            Log.Debug("Getting BreakInDelay");
            return await SetBCD3DigitAsync(0x14, new byte[] { 0x0F }, value);
        }

        /// <summary>
        /// Get SideToneGain
        /// </summary>
        public async Task<byte> GetSideToneGainAsync()
        {
            Log.Debug("Getting SideToneGain");
            // The side-tone gain is a 0 to 255 level in the 0x05 0x01 group at 0x58, next to its
            // limit flag at 0x59.
            return await GetBCD3DigitAsync(0x1A, new byte[] { 0x05, 0x01, 0x58 });
        }

        /// <summary>
        /// Set SideToneGain
        /// </summary>
        /// <param name="value">Sets SideToneGain (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSideToneGainAsync(byte value)
        {
            Log.Debug("Getting SideToneGain");
            return await SetBCD3DigitAsync(0x1A, new byte[] { 0x05, 0x01, 0x58 }, value);
        }

        /// <summary>
        /// Get BeepLevel
        /// </summary>
        public async Task<byte> GetBeepLevelAsync()
        {
            Log.Debug("Getting BeepLevel");
            // The beep level is 0x05 0x00 0x21, next to the beep limit flag at 0x22 and the
            // confirmation beep at 0x23.
            return await GetBCD3DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x21 });
        }

        /// <summary>
        /// Set BeepLevel
        /// </summary>
        /// <param name="value">Sets BeepLevel (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetBeepLevelAsync(byte value)
        {
            Log.Debug("Getting BeepLevel");
            return await SetBCD3DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x21 }, value);
        }

        /// <summary>
        /// Get CWKeyerRepeatTime
        /// </summary>
        public async Task<byte> GetCWKeyerRepeatTimeAsync()
        {
            Log.Debug("Getting CWKeyerRepeatTime");
            // This uses the two-digit BCD helpers, which hold 0 to 99 in decimal. How a byte above
            // 99 is treated is up to SetBCD2DigitAsync.
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x01, 0x60 });
        }

        /// <summary>
        /// Set CWKeyerRepeatTime
        /// </summary>
        /// <param name="value">Sets CWKeyerRepeatTime (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetCWKeyerRepeatTimeAsync(byte value)
        {
            Log.Debug("Getting CWKeyerRepeatTime");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x01, 0x60 }, value);
        }

        /// <summary>
        /// Get DotDashRatio
        /// </summary>
        public async Task<byte> GetDotDashRatioAsync()
        {
            Log.Debug("Getting DotDashRatio");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x01, 0x61 });
        }

        /// <summary>
        /// Set DotDashRatio
        /// </summary>
        /// <param name="value">Sets DotDashRatio (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetDotDashRatioAsync(byte value)
        {
            Log.Debug("Getting DotDashRatio");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x01, 0x61 }, value);
        }

        /// <summary>
        /// Get SSBRxBass
        /// </summary>
        public async Task<byte> GetSSBRxBassAsync()
        {
            Log.Debug("Getting SSBRxBass");
            // Tone settings: SSB receive bass and treble are 0x02 and 0x03, transmit 0x12 and
            // 0x13. AM receive is 0x05 and 0x06, transmit 0x17 and 0x18. FM receive is 0x08 and
            // 0x09, transmit 0x19 and 0x20. All of them use the two-digit BCD helpers.
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x02 });
        }

        /// <summary>
        /// Set SSBRxBass
        /// </summary>
        /// <param name="value">Sets SSBRxBass (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSSBRxBassAsync(byte value)
        {
            Log.Debug("Getting SSBRxBass");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x02 }, value);
        }

        /// <summary>
        /// Get SSBRxTreble
        /// </summary>
        public async Task<byte> GetSSBRxTrebleAsync()
        {
            Log.Debug("Getting SSBRxTreble");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x03 });
        }

        /// <summary>
        /// Set SSBRxTreble
        /// </summary>
        /// <param name="value">Sets SSBRxTreble (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSSBRxTrebleAsync(byte value)
        {
            Log.Debug("Getting SSBRxTreble");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x03 }, value);
        }

        /// <summary>
        /// Get SSBTxBass
        /// </summary>
        public async Task<byte> GetSSBTxBassAsync()
        {
            Log.Debug("Getting SSBTxBass");
            // The transmit tone bytes are not offset from the receive ones by a fixed step (SSB
            // +0x10, AM +0x12), so each subcommand has to be taken as written.
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x12 });
        }

        /// <summary>
        /// Set SSBTxBass
        /// </summary>
        /// <param name="value">Sets SSBTxBass (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSSBTxBassAsync(byte value)
        {
            Log.Debug("Getting SSBTxBass");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x12 }, value);
        }

        /// <summary>
        /// Get SSBTxTreble
        /// </summary>
        public async Task<byte> GetSSBTxTrebleAsync()
        {
            Log.Debug("Getting SSBTxTreble");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x13 });
        }

        /// <summary>
        /// Set SSBTxTreble
        /// </summary>
        /// <param name="value">Sets SSBTxTreble (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSSBTxTrebleAsync(byte value)
        {
            Log.Debug("Getting SSBTxTreble");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x13 }, value);
        }

        /// <summary>
        /// Get AMRxBass
        /// </summary>
        public async Task<byte> GetAMRxBassAsync()
        {
            Log.Debug("Getting AMRxBass");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x05 });
        }

        /// <summary>
        /// Set AMRxBass
        /// </summary>
        /// <param name="value">Sets AMRxBass (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetAMRxBassAsync(byte value)
        {
            Log.Debug("Getting AMRxBass");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x05 }, value);
        }

        /// <summary>
        /// Get AMRxTreble
        /// </summary>
        public async Task<byte> GetAMRxTrebleAsync()
        {
            Log.Debug("Getting AMRxTreble");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x06 });
        }

        /// <summary>
        /// Set AMRxTreble
        /// </summary>
        /// <param name="value">Sets AMRxTreble (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetAMRxTrebleAsync(byte value)
        {
            Log.Debug("Getting AMRxTreble");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x06 }, value);
        }

        /// <summary>
        /// Get AMTxBass
        /// </summary>
        public async Task<byte> GetAMTxBassAsync()
        {
            Log.Debug("Getting AMTxBass");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x17 });
        }

        /// <summary>
        /// Set AMTxBass
        /// </summary>
        /// <param name="value">Sets AMTxBass (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetAMTxBassAsync(byte value)
        {
            Log.Debug("Getting AMTxBass");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x17 }, value);
        }

        /// <summary>
        /// Get AMTxTreble
        /// </summary>
        public async Task<byte> GetAMTxTrebleAsync()
        {
            Log.Debug("Getting AMTxTreble");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x18 });
        }

        /// <summary>
        /// Set AMTxTreble
        /// </summary>
        /// <param name="value">Sets AMTxTreble (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetAMTxTrebleAsync(byte value)
        {
            Log.Debug("Getting AMTxTreble");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x18 }, value);
        }

        /// <summary>
        /// Get FMRxBass
        /// </summary>
        public async Task<byte> GetFMRxBassAsync()
        {
            Log.Debug("Getting FMRxBass");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x08 });
        }

        /// <summary>
        /// Set FMRxBass
        /// </summary>
        /// <param name="value">Sets FMRxBass (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetFMRxBassAsync(byte value)
        {
            Log.Debug("Getting FMRxBass");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x08 }, value);
        }

        /// <summary>
        /// Get FMRxTreble
        /// </summary>
        public async Task<byte> GetFMRxTrebleAsync()
        {
            Log.Debug("Getting FMRxTreble");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x09 });
        }

        /// <summary>
        /// Set FMRxTreble
        /// </summary>
        /// <param name="value">Sets FMRxTreble (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetFMRxTrebleAsync(byte value)
        {
            Log.Debug("Getting FMRxTreble");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x09 }, value);
        }

        /// <summary>
        /// Get FMTxBass
        /// </summary>
        public async Task<byte> GetFMTxBassAsync()
        {
            Log.Debug("Getting FMTxBass");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x19 });
        }

        /// <summary>
        /// Set FMTxBass
        /// </summary>
        /// <param name="value">Sets FMTxBass (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetFMTxBassAsync(byte value)
        {
            Log.Debug("Getting FMTxBass");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x19 }, value);
        }

        /// <summary>
        /// Get FMTxTreble
        /// </summary>
        public async Task<byte> GetFMTxTrebleAsync()
        {
            Log.Debug("Getting FMTxTreble");
            return await GetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x20 });
        }

        /// <summary>
        /// Set FMTxTreble
        /// </summary>
        /// <param name="value">Sets FMTxTreble (0-255)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetFMTxTrebleAsync(byte value)
        {
            Log.Debug("Getting FMTxTreble");
            return await SetBCD2DigitAsync(0x1A, new byte[] { 0x05, 0x00, 0x20 }, value);
        }

        public async Task<byte> GetSSBTxBandwidthWideAsync()
        {
            Log.Debug("Getting SSBTxBandwidthWide");
            // The SSB transmit bandwidth settings use the plain byte helpers with no BCD step,
            // unlike the tone levels above. The byte goes to the radio exactly as given.
            return await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x14 });
        }

        public async Task<bool> SetSSBTxBandwidthWideAsync(byte value)
        {
            Log.Debug("Getting SSBTxBandwidthWide");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x14 }, value);
        }

        public async Task<byte> GetSSBTxBandwidthMidAsync()
        {
            Log.Debug("Getting SSBTxBandwidthMid");
            return await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x15 });
        }

        public async Task<bool> SetSSBTxBandwidthMidAsync(byte value)
        {
            Log.Debug("Getting SSBTxBandwidthMid");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x15 }, value);
        }

        public async Task<byte> GetSSBTxBandwidthNarrowAsync()
        {
            Log.Debug("Getting SSBTxBandwidthNarrow");
            return await GetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x16 });
        }

        public async Task<bool> SetSSBTxBandwidthNarrowAsync(byte value)
        {
            Log.Debug("Getting SSBTxBandwidthNarrow");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x00, 0x16 }, value);
        }

        public async Task<byte> GetSSBTxBandwidthDataAsync()
        {
            Log.Debug("Getting SSBTxBandwidthData");
            // This same subcommand is the 1.3 probe in CheckFirmwareVersionAsync, so a failed read
            // here on older firmware is expected.
            return await GetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x96 });
        }

        public async Task<bool> SetSSBTxBandwidthDataAsync(byte value)
        {
            Log.Debug("Getting SSBTxBandwidthData");
            return await SetByteAsync(0x1A, new byte[] { 0x05, 0x01, 0x96 }, value);
        }

        /// <summary>
        /// Get PresentContestNumber
        /// </summary>
        public async Task<int> GetPresentContestNumberAsync()
        {
            Log.Debug("Getting SSBTxBandwidthData");
            // The four-digit BCD helper takes an int, covering the documented 0 to 9999. For
            // example, 1234 fits, while 10000 would need five digits.
            return await GetBCD4DigitAsync(0x1A, new byte[] { 0x05, 0x01, 0x57 });
        }

        /// <summary>
        /// Set PresentContestNumber
        /// </summary>
        /// <param name="value">Sets PresentContestNumber (0-9999)</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetPresentContestNumberAsync(int value)
        {
            Log.Debug("Getting SSBTxBandwidthData");
            // The int passes to SetBCD4DigitAsync unchecked; any handling of negative or
            // five-digit values is left to that helper.
            return await SetBCD4DigitAsync(0x1A, new byte[] { 0x05, 0x01, 0x57 }, value);
        }

        /// <summary>
        /// Get opening message
        /// </summary>
        public async Task<string> GetOpeningMessageAsync()
        {
            Log.Debug("Getting opening message");
            // The opening message is read as a string through GetStringAsync. The decoding of the
            // characters happens inside that helper.
            return await GetStringAsync(0x1A, new byte[] { 0x05, 0x00, 0x91 });
        }

        /// <summary>
        /// Sets the opening message
        /// </summary>
        /// <param name="message">Message to set</param>
        /// <returns>Returns true if command succeeded, false otherwise</returns>
        public async Task<bool> SetOpeningMessageAsync(string message)
        {
            Log.Debug("Setting opening message");
            // MaxOpeningMessageLength, which is 10, is passed as the length limit. How a longer
            // message is handled is decided by SetStringAsync.
            return await SetStringAsync(0x1A, new byte[] { 0x05, 0x00, 0x91 }, message, MaxOpeningMessageLength);
        }

        /// <summary>
        /// Get PowerOnCheck
        /// </summary>
        public async Task<bool> GetPowerOnCheckAsync()
        {
            Log.Debug("Getting PowerOnCheck");
            // On/off settings go through GetBooleanAsync and SetBooleanAsync, and the mapping from
            // byte to bool lives in those helpers. The power-on check is final byte 0x92.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x92 });
        }

        /// <summary>
        /// Set PowerOnCheck
        /// </summary>
        /// <param name="value">Sets PowerOnCheck</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetPowerOnCheckAsync(bool value)
        {
            Log.Debug("Setting PowerOnCheck");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x92 }, value);
        }

        /// <summary>
        /// Get DisplayOpeningMessage
        /// </summary>
        public async Task<bool> GetDisplayOpeningMessageAsync()
        {
            Log.Debug("Getting DisplayOpeningMessage");
            // The opening-message display flag is final byte 0x90. Together with the message at
            // 0x91 and the power-on check at 0x92, it forms the start-up group.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x90 });
        }

        /// <summary>
        /// Set DisplayOpeningMessage
        /// </summary>
        /// <param name="value">Sets DisplayOpeningMessage</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetDisplayOpeningMessageAsync(bool value)
        {
            Log.Debug("Setting DisplayOpeningMessage");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x90 }, value);
        }

        /// <summary>
        /// Get PeakMeterHold
        /// </summary>
        public async Task<bool> GetPeakMeterHoldAsync()
        {
            Log.Debug("Getting PeakMeterHold");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x84 });
        }

        /// <summary>
        /// Set PeakMeterHold
        /// </summary>
        /// <param name="value">Sets PeakMeterHold</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetPeakMeterHoldAsync(bool value)
        {
            Log.Debug("Setting PeakMeterHold");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x84 }, value);
        }

        /// <summary>
        /// Get ManualNotchWidthPopup
        /// </summary>
        public async Task<bool> GetManualNotchWidthPopupAsync()
        {
            Log.Debug("Getting ManualNotchWidthPopup");
            // The pop-up flags are consecutive: manual notch width is 0x86, PBT 0x87 and filter
            // 0x88.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x86 });
        }

        /// <summary>
        /// Set ManualNotchWidthPopup
        /// </summary>
        /// <param name="value">Sets ManualNotchWidthPopup</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetManualNotchWidthPopupAsync(bool value)
        {
            Log.Debug("Setting ManualNotchWidthPopup");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x86 }, value);
        }

        /// <summary>
        /// Get PBTPopup
        /// </summary>
        public async Task<bool> GetPBTPopupAsync()
        {
            Log.Debug("Getting PBTPopup");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x87 });
        }

        /// <summary>
        /// Set PBTPopup
        /// </summary>
        /// <param name="value">Sets PBTPopup</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetPBTPopupAsync(bool value)
        {
            Log.Debug("Setting PBTPopup");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x87 }, value);
        }

        /// <summary>
        /// Get FilterPopup
        /// </summary>
        public async Task<bool> GetFilterPopupAsync()
        {
            Log.Debug("Getting FilterPopup");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x88 });
        }

        /// <summary>
        /// Set FilterPopup
        /// </summary>
        /// <param name="value">Sets FilterPopup</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetFilterPopupAsync(bool value)
        {
            Log.Debug("Setting FilterPopup");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x88 }, value);
        }

        /// <summary>
        /// Get MemoryNameIndicator
        /// </summary>
        public async Task<bool> GetMemoryNameIndicatorAsync()
        {
            Log.Debug("Getting MemoryNameIndicator");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x85 });
        }

        /// <summary>
        /// Set MemoryNameIndicator
        /// </summary>
        /// <param name="value">Sets MemoryNameIndicator</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetMemoryNameIndicatorAsync(bool value)
        {
            Log.Debug("Setting MemoryNameIndicator");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x85 }, value);
        }

        /// <summary>
        /// Get ConfirmationBeep
        /// </summary>
        public async Task<bool> GetConfirmationBeepAsync()
        {
            Log.Debug("Getting ConfirmationBeep");
            // The confirmation beep is 0x05 0x00 0x23 and is independent of the beep level at
            // 0x21.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x23 });
        }

        /// <summary>
        /// Set ConfirmationBeep
        /// </summary>
        /// <param name="value">Sets ConfirmationBeep</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetConfirmationBeepAsync(bool value)
        {
            Log.Debug("Setting ConfirmationBeep");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x23 }, value);
        }

        /// <summary>
        /// Get SpeakSLevel
        /// </summary>
        public async Task<bool> GetSpeakSLevelAsync()
        {
            Log.Debug("Getting SpeakSLevel");
            // The speech flags are consecutive: the S-level announcement is 0x41 and the mode
            // announcement 0x42, next to the speech level at 0x43.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x41 });
        }

        /// <summary>
        /// Set SpeakSLevel
        /// </summary>
        /// <param name="value">Sets SpeakSLevel</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSpeakSLevelAsync(bool value)
        {
            Log.Debug("Setting SpeakSLevel");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x41 }, value);
        }

        /// <summary>
        /// Get SpeakMode
        /// </summary>
        public async Task<bool> GetSpeakModeAsync()
        {
            Log.Debug("Getting SpeakMode");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x42 });
        }

        /// <summary>
        /// Set SpeakMode
        /// </summary>
        /// <param name="value">Sets SpeakMode</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSpeakModeAsync(bool value)
        {
            Log.Debug("Setting SpeakMode");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x42 }, value);
        }

        /// <summary>
        /// Get ScopeDuringTx
        /// </summary>
        public async Task<bool> GetScopeDuringTxAsync()
        {
            Log.Debug("Getting ScopeDuringTx");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x97 });
        }

        /// <summary>
        /// Set ScopeDuringTx
        /// </summary>
        /// <param name="value">Sets ScopeDuringTx</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetScopeDuringTxAsync(bool value)
        {
            Log.Debug("Setting ScopeDuringTx");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x97 }, value);
        }

        /// <summary>
        /// Get BeepLevelLimit
        /// </summary>
        public async Task<bool> GetBeepLevelLimitAsync()
        {
            Log.Debug("Getting BeepLevelLimit");
            // The beep level limit is a boolean at 0x22, stored apart from the level value at
            // 0x21.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x22 });
        }

        /// <summary>
        /// Set BeepLevelLimit
        /// </summary>
        /// <param name="value">Sets BeepLevelLimit</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetBeepLevelLimitAsync(bool value)
        {
            Log.Debug("Setting BeepLevelLimit");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x22 }, value);
        }

        /// <summary>
        /// Get PowerSwitchScreenCapture
        /// </summary>
        public async Task<bool> GetPowerSwitchScreenCaptureAsync()
        {
            Log.Debug("Getting PowerSwitchScreenCapture");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x54 });
        }

        /// <summary>
        /// Set PowerSwitchScreenCapture
        /// </summary>
        /// <param name="value">Sets PowerSwitchScreenCapture</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetPowerSwitchScreenCaptureAsync(bool value)
        {
            Log.Debug("Setting PowerSwitchScreenCapture");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x54 }, value);
        }

        /// <summary>
        /// Get WaterfallDisplay
        /// </summary>
        public async Task<bool> GetWaterfallDisplayAsync()
        {
            Log.Debug("Getting WaterfallDisplay");
            // The waterfall display flag is 0x05 0x01 0x07, and the marker auto-hide flag below is
            // 0x11.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x07 });
        }

        /// <summary>
        /// Set WaterfallDisplay
        /// </summary>
        /// <param name="value">Sets WaterfallDisplay</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetWaterfallDisplayAsync(bool value)
        {
            Log.Debug("Setting WaterfallDisplay");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x07 }, value);
        }

        /// <summary>
        /// Get WaterfallMarkerAutoHide
        /// </summary>
        public async Task<bool> GetWaterfallMarkerAutoHideAsync()
        {
            Log.Debug("Getting WaterfallMarkerAutoHide");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x11 });
        }

        /// <summary>
        /// Set WaterfallMarkerAutoHide
        /// </summary>
        /// <param name="value">Sets WaterfallMarkerAutoHide</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetWaterfallMarkerAutoHideAsync(bool value)
        {
            Log.Debug("Setting WaterfallMarkerAutoHide");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x11 }, value);
        }

        public async Task<bool> GetDisplayAudioScopeWaterfallAsync()
        {
            Log.Debug("Getting DisplayAudioScopeWaterfall");
            // The audio scope waterfall flag is 0x05 0x01 0x53, between the audio FFT color at
            // 0x52 and the oscilloscope color at 0x54.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x53 });
        }

        public async Task<bool> SetDisplayAudioScopeWaterfallAsync(bool value)
        {
            Log.Debug("Setting DisplayAudioScopeWaterfall");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x53 }, value);
        }

        /// <summary>
        /// Get SideToneGainLimit
        /// </summary>
        public async Task<bool> GetSideToneGainLimitAsync()
        {
            Log.Debug("Getting SideToneGainLimit");
            // The side-tone gain limit is 0x59, next to the gain level at 0x58.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x59 });
        }

        /// <summary>
        /// Set SideToneGainLimit
        /// </summary>
        /// <param name="value">Sets SideToneGainLimit</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSideToneGainLimitAsync(bool value)
        {
            Log.Debug("Setting SideToneGainLimit");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x59 }, value);
        }

        /// <summary>
        /// Get RTTYLogging
        /// </summary>
        public async Task<bool> GetRTTYLoggingAsync()
        {
            Log.Debug("Getting RTTYLogging");
            // The RTTY logging flags are 0x73 for logging, 0x75 for the timestamp and 0x77 for the
            // frequency stamp, with the format enums at 0x74 and 0x76 between them.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x73 });
        }

        /// <summary>
        /// Set RTTYLogging
        /// </summary>
        /// <param name="value">Sets RTTYLogging</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetRTTYLoggingAsync(bool value)
        {
            Log.Debug("Setting RTTYLogging");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x73 }, value);
        }

        /// <summary>
        /// Get RTTYTimestamp
        /// </summary>
        public async Task<bool> GetRTTYTimestampAsync()
        {
            Log.Debug("Getting RTTYTimestamp");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x75 });
        }

        /// <summary>
        /// Set RTTYTimestamp
        /// </summary>
        /// <param name="value">Sets RTTYTimestamp</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetRTTYTimestampAsync(bool value)
        {
            Log.Debug("Setting RTTYTimestamp");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x75 }, value);
        }

        /// <summary>
        /// Get RTTYFrequencyStamp
        /// </summary>
        public async Task<bool> GetRTTYFrequencyStampAsync()
        {
            Log.Debug("Getting RTTYFrequencyStamp");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x77 });
        }

        /// <summary>
        /// Set RTTYFrequencyStamp
        /// </summary>
        /// <param name="value">Sets RTTYFrequencyStamp</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetRTTYFrequencyStampAsync(bool value)
        {
            Log.Debug("Setting RTTYFrequencyStamp");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x77 }, value);
        }

        /// <summary>
        /// Get RTTYDecodeUSOS
        /// </summary>
        public async Task<bool> GetRTTYDecodeUSOSAsync()
        {
            Log.Debug("Getting RTTYDecodeUSOS");
            // The unshift-on-space flags are decode at 0x68 and transmit at 0x70.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x68 });
        }

        /// <summary>
        /// Set RTTYDecodeUSOS
        /// </summary>
        /// <param name="value">Sets RTTYDecodeUSOS</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetRTTYDecodeUSOSAsync(bool value)
        {
            Log.Debug("Setting RTTYDecodeUSOS");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x68 }, value);
        }

        /// <summary>
        /// Get RTTYTxUSOS
        /// </summary>
        public async Task<bool> GetRTTYTxUSOSAsync()
        {
            Log.Debug("Getting RTTYTxUSOS");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x70 });
        }

        /// <summary>
        /// Set RTTYTxUSOS
        /// </summary>
        /// <param name="value">Sets RTTYTxUSOS</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetRTTYTxUSOSAsync(bool value)
        {
            Log.Debug("Setting RTTYTxUSOS");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x70 }, value);
        }

        /// <summary>
        /// Get ExternalKeypadVoice
        /// </summary>
        public async Task<bool> GetExternalKeypadVoiceAsync()
        {
            Log.Debug("Getting ExternalKeypadVoice");
            // The external keypad flags run from 0x68 to 0x70 in the 0x05 0x00 group: voice,
            // memory keyer and RTTY memory.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x68 });
        }

        /// <summary>
        /// Set ExternalKeypadVoice
        /// </summary>
        /// <param name="value">Sets ExternalKeypadVoice</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetExternalKeypadVoiceAsync(bool value)
        {
            Log.Debug("Setting ExternalKeypadVoice");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x68 }, value);
        }

        /// <summary>
        /// Get ExternalKeypadMemoryKeyer
        /// </summary>
        public async Task<bool> GetExternalKeypadMemoryKeyerAsync()
        {
            Log.Debug("Getting ExternalKeypadMemoryKeyer");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x69 });
        }

        /// <summary>
        /// Set ExternalKeypadMemoryKeyer
        /// </summary>
        /// <param name="value">Sets ExternalKeypadMemoryKeyer</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetExternalKeypadMemoryKeyerAsync(bool value)
        {
            Log.Debug("Setting ExternalKeypadMemoryKeyer");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x69 }, value);
        }

        /// <summary>
        /// Get ExternalKeypadRTTYMemory
        /// </summary>
        public async Task<bool> GetExternalKeypadRTTYMemoryAsync()
        {
            Log.Debug("Getting ExternalKeypadRTTYMemory");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x70 });
        }

        /// <summary>
        /// Set ExternalKeypadRTTYMemory
        /// </summary>
        /// <param name="value">Sets ExternalKeypadRTTYMemory</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetExternalKeypadRTTYMemoryAsync(bool value)
        {
            Log.Debug("Setting ExternalKeypadRTTYMemory");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x70 }, value);
        }

        /// <summary>
        /// Get MFBandAtt
        /// </summary>
        public async Task<bool> GetMFBandAttAsync()
        {
            Log.Debug("Getting MFBandAtt");
            // The MF band attenuator flag is 0x05 0x01 0x93, just before the keyboard language at
            // 0x94.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x93 });
        }

        /// <summary>
        /// Set MFBandAtt
        /// </summary>
        /// <param name="value">Sets MFBandAtt</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetMFBandAttAsync(bool value)
        {
            Log.Debug("Setting MFBandAtt");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x93 }, value);
        }

        /// <summary>
        /// Get ScanResume
        /// </summary>
        public async Task<bool> GetScanResumeAsync()
        {
            Log.Debug("Getting ScanResume");
            // The scan resume flag is 0x79, right after the scan speed at 0x78.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x79 });
        }

        /// <summary>
        /// Set ScanResume
        /// </summary>
        /// <param name="value">Sets ScanResume</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetScanResumeAsync(bool value)
        {
            Log.Debug("Setting ScanResume");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x01, 0x79 }, value);
        }

        /// <summary>
        /// Get QuickSplit
        /// </summary>
        public async Task<bool> GetQuickSplitAsync()
        {
            Log.Debug("Getting QuickSplit");
            // The split-related flags are quick split at 0x30 and split lock at 0x33, with the two
            // split offsets at 0x31 and 0x32 between them.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x30 });
        }

        /// <summary>
        /// Set QuickSplit
        /// </summary>
        /// <param name="value">Sets QuickSplit</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetQuickSplitAsync(bool value)
        {
            Log.Debug("Setting QuickSplit");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x30 }, value);
        }

        /// <summary>
        /// Get SplitLock
        /// </summary>
        public async Task<bool> GetSplitLockAsync()
        {
            Log.Debug("Getting SplitLock");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x33 });
        }

        /// <summary>
        /// Set SplitLock
        /// </summary>
        /// <param name="value">Sets SplitLock</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSplitLockAsync(bool value)
        {
            Log.Debug("Setting SplitLock");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x33 }, value);
        }

        /// <summary>
        /// Get PttStart
        /// </summary>
        public async Task<bool> GetPttStartAsync()
        {
            Log.Debug("Getting PttStart");
            // The PTT start flag is 0x35, just before the RTTY mark frequency at 0x36.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x35 });
        }

        /// <summary>
        /// Set PttStart
        /// </summary>
        /// <param name="value">Sets PttStart</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetPttStartAsync(bool value)
        {
            Log.Debug("Setting PttStart");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x35 }, value);
        }

        /// <summary>
        /// Get QuickRitTxitClear
        /// </summary>
        public async Task<bool> GetQuickRitTxitClearAsync()
        {
            Log.Debug("Getting QuickRitTxitClear");
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x49 });
        }

        /// <summary>
        /// Set QuickRitTxitClear
        /// </summary>
        /// <param name="value">Sets QuickRitTxitClear</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetQuickRitTxitClearAsync(bool value)
        {
            Log.Debug("Setting QuickRitTxitClear");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x49 }, value);
        }

        /// <summary>
        /// Get SSBCWSynchronousTuning
        /// </summary>
        public async Task<bool> GetSSBCWSynchronousTuningAsync()
        {
            Log.Debug("Getting SSBCWSynchronousTuning");
            // SSB/CW synchronous tuning is 0x05 0x00 0x52. Like every boolean here, it returns the
            // helper's result without any further checks.
            return await GetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x52 });
        }

        /// <summary>
        /// Set SSBCWSynchronousTuning
        /// </summary>
        /// <param name="value">Sets SSBCWSynchronousTuning</param>
        /// <returns>Returns true if successful</returns>
        public async Task<bool> SetSSBCWSynchronousTuningAsync(bool value)
        {
            Log.Debug("Setting SSBCWSynchronousTuning");
            return await SetBooleanAsync(0x1A, new byte[] { 0x05, 0x00, 0x52 }, value);
        }
        #endregion
    }
}
