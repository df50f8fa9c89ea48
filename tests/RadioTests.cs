/*
 * Runs ICOM7300's calls against the stub radio on IC7300_PORT: single sets and reads, lists with
 * progress and cancellation, address changes, refusals, timeouts, queue order after a timeout, a
 * processor on a port the caller opened, and transceive and echo frames. The stub keeps every
 * written value for as long as it runs, and all tests share it. For that reason, tests that change
 * its address or its transceive or echo setting restore them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SerialPortCIVMessageProcessor;
using Xunit;

namespace SerialPortCIVMessageProcessor.Tests
{
    /// <summary>
    /// The radio's commands, through ICOM7300 against the radio stand-in.
    /// </summary>
    public class RadioTests : RadioTest
    {
        /// <summary>
        /// These are the item bytes after command 1A for the echo-back and transceive settings. The
        /// stub treats a setting as on while it holds 01.
        /// </summary>
        private static readonly byte[] EchoBackSetting = { 0x05, 0x00, 0x75 };
        private static readonly byte[] TransceiveSetting = { 0x05, 0x00, 0x71 };

        /// <summary>
        /// Fails the test if the task has not finished within three seconds, then awaits the task
        /// again to return its result or rethrow its exception.
        /// </summary>
        private static async Task<T> Within<T>(Task<T> task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(3000)));
            return await task;
        }

        [Fact]
        public void OpenAndCloseThePort()
        {
            // An instance that was never opened is not running. The base class opened Radio, and
            // Close stops it.
            Assert.False(new ICOM7300(Port, 19200, 0x94).IsRunning());
            Assert.True(Radio.IsRunning());
            Radio.Close();
            Assert.False(Radio.IsRunning());

            // A port that does not exist makes Open throw CIVException and leaves the instance
            // stopped.
            var missing = new ICOM7300("/dev/ttyIC7300-missing", 19200, 0x94);
            Assert.Throws<CIVException>(() => missing.Open());
            Assert.False(missing.IsRunning());
        }

        [Fact]
        public async Task OperatingFrequency()
        {
            // The double is taken as MHz, so 14.074 reads back as 14074000 Hz.
            Assert.True(await Radio.SetOperatingFrequencyAsync(new Frequency(14.074)));
            Assert.Equal(14074000, (await Radio.GetOperatingFrequencyAsync()).Hz);
        }

        [Fact]
        public async Task ClockIsAcknowledged()
        {
            // Only the acknowledgements are checked; the clock values are never read back.
            Assert.True(await Radio.SetTimeAsync(13, 45));
            Assert.True(await Radio.SetDateAsync(7, 9, 26));
        }

        [Fact]
        public async Task FMSplitOffsets()
        {
            Assert.True(await Radio.SetFMSplitOffsetHFMhzAsync(0.6f));
            Assert.True(await Radio.SetFMSplitOffset50MhzAsync(0.5f));
            Assert.Equal(0.6f, await Radio.GetFMSplitOffsetHFMhzAsync());
            Assert.Equal(0.5f, await Radio.GetFMSplitOffset50MhzAsync());
        }

        [Fact]
        public async Task MemoryChannel()
        {
            // Channel names come back padded with spaces to ten characters, so the CSV carries the
            // trailing space in order to compare equal.
            const string csv = "7,False,OFF,7074000,USB,FILTER_1,True,OFF,67,67,0,AM,FILTER_1,False,OFF,67,67,FT8 7.074 ";
            Assert.True(await Radio.SetMemoryChannelAsync(new ICOM7300MemoryChannel(csv)));
            Assert.Equal(csv, (await Radio.GetMemoryChannelAsync(7)).ToCSV());
        }

        [Fact]
        public async Task MemoryChannelLists()
        {
            var written = new Dictionary<int, string>
            {
                [1] = "1,False,OFF,3573000,USB,FILTER_1,True,OFF,67,67,0,AM,FILTER_1,False,OFF,67,67,FT8 80M   ",
                [50] = "50,True,SELECT_1,145500000,FM,FILTER_2,False,TONE,88.5,67,144900000,FM,FILTER_2,False,TONE,88.5,67,REPEATER  ",
                [99] = "99,False,SELECT_3,50313000,USB,FILTER_3,False,OFF,67,67,0,AM,FILTER_1,False,OFF,67,67,6M FT8    "
            };
            // 145.5 MHz is outside the radio's range and is written as 0.030 MHz.
            written[50] = new ICOM7300MemoryChannel(written[50]).ToCSV();
            // Every channel from 1 to the maximum is written. A channel with only its number set
            // is blank and must read back as IsEmpty.
            var channels = Enumerable.Range(1, ICOM7300.MaxMemoryChannels)
                .Select(n => written.ContainsKey(n) ? new ICOM7300MemoryChannel(written[n]) : new ICOM7300MemoryChannel { ChannelNumber = (byte)n })
                .ToList();

            var progress = new ProgressRecorder();
            Assert.All(await Radio.SetMemoryChannelListAsync(channels, progress), Assert.True);
            // The last progress report is 100, both after the full write and after the full read.
            Assert.Equal(100, progress.Last);

            progress = new ProgressRecorder();
            var read = await Radio.GetMemoryChannelListAsync(progress);
            Assert.Equal(100, progress.Last);
            Assert.Equal(ICOM7300.MaxMemoryChannels, read.Count);
            for (var n = 1; n <= read.Count; n++)
            {
                // The read list is ordered by channel number, starting at 1.
                Assert.Equal(n, read[n - 1].ChannelNumber);
                if (written.ContainsKey(n))
                    Assert.Equal(written[n], read[n - 1].ToCSV());
                else
                    Assert.True(read[n - 1].IsEmpty);
            }

            var cancellation = new CancellationTokenSource();
            var reports = 0;
            // Cancel is called inside the first progress report, so the list read must fail with a
            // cancellation after exactly one report. ThrowsAnyAsync also accepts types derived
            // from TaskCanceledException.
            progress = new ProgressRecorder { OnReport = _ => { reports++; cancellation.Cancel(); } };
            await Assert.ThrowsAnyAsync<TaskCanceledException>(() => Radio.GetMemoryChannelListAsync(progress, cancellation.Token));
            // The reads still queued were dropped, so nothing more is reported.
            await Task.Delay(300);
            Assert.Equal(1, reports);
        }

        [Fact]
        public async Task KeyerMemories()
        {
            Assert.True(await Radio.SetKeyerMemoryAsync(new ICOM7300KeyerMemory("1,CQ CQ DE A1BC")));
            Assert.Equal("1,CQ CQ DE A1BC", (await Radio.GetKeyerMemoryAsync(1)).ToCSV());

            // Every entry ends with an asterisk, so that character must be accepted too.
            var memories = Enumerable.Range(1, ICOM7300.MaxKeyerMemories).Select(n => $"{n},TEST {n} 5NN*").ToList();
            Assert.All(await Radio.SetKeyerMemoryListAsync(memories.Select(m => new ICOM7300KeyerMemory(m)).ToList()), Assert.True);
            Assert.Equal(memories, (await Radio.GetKeyerMemoryListAsync()).Select(m => m.ToCSV()));
        }

        [Fact]
        public async Task Colour()
        {
            Assert.True(await Radio.SetRTTYTxFontColorAsync(new ICOM7300Color { Red = 255, Green = 128, Blue = 64 }));
            var color = await Radio.GetRTTYTxFontColorAsync();
            Assert.Equal((255, 128, 64), (color.Red, color.Green, color.Blue));
        }

        [Fact]
        public async Task SSBRxFilter()
        {
            var filter = new RxFilter { Hpf = RxFilter.HpfFilterType.HZ_300, Lpf = RxFilter.LpfFilterType.HZ_2400 };
            Assert.True(await Radio.SetSSBRxFilterAsync(filter));
            var read = await Radio.GetSSBRxFilterAsync();
            Assert.Equal((filter.Hpf, filter.Lpf), (read.Hpf, read.Lpf));
        }

        [Fact]
        public async Task Settings()
        {
            Assert.True(await Radio.SetBreakInAsync(ICOM7300.BreakInType.FULL));
            Assert.Equal(ICOM7300.BreakInType.FULL, await Radio.GetBreakInAsync());

            Assert.True(await Radio.SetCWPitchAsync(255));
            Assert.Equal(255, await Radio.GetCWPitchAsync());

            Assert.True(await Radio.SetFMTxTrebleAsync(47));
            Assert.Equal(47, await Radio.GetFMTxTrebleAsync());

            Assert.True(await Radio.SetPresentContestNumberAsync(1234));
            Assert.Equal(1234, await Radio.GetPresentContestNumberAsync());

            // Both true and false are written, so a read that always returned one value would
            // fail.
            Assert.True(await Radio.SetPowerOnCheckAsync(true));
            Assert.True(await Radio.GetPowerOnCheckAsync());
            Assert.True(await Radio.SetPowerOnCheckAsync(false));
            Assert.False(await Radio.GetPowerOnCheckAsync());

            Assert.True(await Radio.SetOpeningMessageAsync("HELLO"));
            // The opening message reads back padded with spaces to ten characters.
            Assert.Equal("HELLO     ", await Radio.GetOpeningMessageAsync());
        }

        [Fact]
        public async Task RadioAddress()
        {
            Assert.Equal(0x94, await Radio.GetRadioAddressAsync());
            // The stub sends its acknowledgement before it switches address, so the
            // acknowledgement still comes from 94h. After the switch it ignores frames sent to
            // 94h, so the test reopens at 95h.
            Assert.True(await Radio.SetRadioAddressAsync(0x95));
            Radio.Close();
            var moved = Open(0x95);
            try
            {
                Assert.Equal(0x95, await moved.GetRadioAddressAsync());
            }
            finally
            {
                // Restoring 94h keeps the stub where the other tests expect it, because its
                // address outlives this test.
                await moved.SetRadioAddressAsync(0x94);
                moved.Close();
            }
        }

        [Fact]
        public async Task Errors()
        {
            // No test writes the scan speed, so the stub refuses the read and the call throws
            // CIVException.
            await Assert.ThrowsAsync<CIVException>(() => Radio.GetScanSpeedAsync());
            Assert.Equal(ICOM7300.KeyboardLanguageType.English, await Radio.GetKeyboardLanguageAsync());
            Radio.Close();

            // Nothing answers at 98h, so each attempt waits out the full timeout.
            var nobody = Open(0x98);
            try
            {
                nobody.Processor.RetryCount = 2;
                var clock = Stopwatch.StartNew();
                await Assert.ThrowsAsync<TimeoutException>(() => nobody.GetRadioAddressAsync());
                // With RetryCount 2, the elapsed time must lie between two and three
                // CommandTimeoutInterval periods: at least two full waits, and less than one more.
                Assert.InRange(clock.ElapsedMilliseconds, 2 * nobody.Processor.CommandTimeoutInterval, 3 * nobody.Processor.CommandTimeoutInterval);
            }
            finally
            {
                nobody.Close();
            }
        }

        [Fact]
        public async Task ATimeoutFailsOnlyItsOwnCommandAndTheQueueGoesOn()
        {
            // A single 2000 ms attempt with no pacing keeps the timeout short, while the other
            // commands still wait behind it.
            Radio.Processor.RetryCount = 1;
            Radio.Processor.CommandTimeoutInterval = 2000;
            Radio.Processor.PacingInterval = 0;
            // The read for nobody goes out first; the others queue behind it and are sent after it
            // has timed out.
            var nobody = Radio.ProcessCommandWithDataAsync(CIVCommandExecutor.BuildCIVCommand(0x98, 0x19, new byte[] { 0x00 }, null));
            var set = Radio.SetOperatingFrequencyAsync(new Frequency(3573000));
            var get = Radio.GetOperatingFrequencyAsync();
            var setBoth = Radio.ProcessMultipleAckNakCommandsAsync(new List<CIVCommand>
            {
                CIVCommandExecutor.BuildCIVCommand(0x94, 0x05, null, new Frequency(7074000).ToByteArray()),
                CIVCommandExecutor.BuildCIVCommand(0x94, 0x05, null, new Frequency(14074000).ToByteArray())
            });
            var getBoth = Radio.ProcessMultipleCommandsWithDataAsync(new List<CIVCommand>
            {
                CIVCommandExecutor.BuildCIVCommand(0x94, 0x03, null, null),
                CIVCommandExecutor.BuildCIVCommand(0x94, 0x19, new byte[] { 0x00 }, null)
            });

            await Assert.ThrowsAsync<TimeoutException>(() => nobody);
            // Each Within call starts its three seconds only after the timeout has surfaced, so
            // every queued command gets its own allowance.
            Assert.True(await Within(set));
            // The read was queued after the set, so it returns 3573000.
            Assert.Equal(3573000, (await Within(get)).Hz);
            Assert.Equal(new[] { true, true }, await Within(setBoth));
            var read = await Within(getBoth);
            // The two sets in setBoth ran in order, so the read sees the later value, 14074000.
            Assert.Equal(14074000, new Frequency(read[0]).Hz);
            Assert.Equal(new byte[] { 0x94 }, read[1]);
        }

        [Fact]
        public async Task ProcessorStartsOnAPortTheCallerOpened()
        {
            // Radio is closed first so that this test can open its port directly.
            Radio.Close();
            var port = new SerialPort(Port, 19200);
            port.Open();
            var processor = new CIVCommandProcessor(port);
            processor.Start();
            try
            {
                Assert.True(processor.IsRunning);
                var response = new TaskCompletionSource<CIVEventArgs>();
                // TrySetResult stops a second response from throwing on a source that has already
                // completed.
                processor.ResponseReceived += (sender, e) => response.TrySetResult(e);
                processor.SendCommand(CIVCommandExecutor.BuildCIVCommand(0x94, 0x19, new byte[] { 0x00 }, null));
                // The reply arrives as CIVDataEventArgs whose data holds only the address byte
                // 94h.
                Assert.Equal(new byte[] { 0x94 }, ((CIVDataEventArgs)await Within(response.Task)).CIVData.Data);
            }
            finally
            {
                processor.Stop();
            }
        }

        [Fact]
        public async Task TransceiveMessage()
        {
            var received = new TaskCompletionSource<CIVResult>();
            Radio.Processor.ProcessTransceiveMessages = true;
            Radio.Processor.TransceiveMessageReceived += (sender, e) => received.TrySetResult(((CIVDataEventArgs)e).CIVData);
            // With the setting on, the stub follows each frequency set it acknowledges with a
            // frame to address 00. That frame has command byte 00 and carries the new frequency as
            // its data.
            Assert.True(await Radio.SetBooleanAsync(0x1A, TransceiveSetting, true));
            try
            {
                Assert.True(await Radio.SetOperatingFrequencyAsync(new Frequency(7074000)));
                var message = await Within(received.Task);
                Assert.Equal(0x00, message.Command);
                Assert.Equal(7074000, new Frequency(message.Data.ToArray()).Hz);
            }
            finally
            {
                // Left on, the stub would keep sending transceive frames during later tests.
                await Radio.SetBooleanAsync(0x1A, TransceiveSetting, false);
            }
        }

        [Fact]
        public async Task Echo()
        {
            var echoes = new List<byte[]>();
            Radio.Processor.ProcessEcho = true;
            // Each echo is rebuilt with CIVResult.ToByteArray so it can be compared byte for byte
            // with the frame that was sent.
            Radio.Processor.EchoReceived += (sender, e) => echoes.Add(((CIVDataEventArgs)e).CIVData.ToByteArray());
            // The stub checks the setting before it handles a frame, so the frame that turns echo
            // on is not itself echoed.
            Assert.True(await Radio.SetBooleanAsync(0x1A, EchoBackSetting, true));
            try
            {
                var command = CIVCommandExecutor.BuildCIVCommand(0x94, 0x19, new byte[] { 0x00 }, null);
                Assert.Equal(new byte[] { 0x94 }, await Within(Radio.ProcessCommandWithDataAsync(command)));
                // Exactly one echo is expected: the address read, which the stub writes back
                // unchanged before it answers.
                Assert.Equal(new[] { command.ToByteArray() }, echoes);
            }
            finally
            {
                await Radio.SetBooleanAsync(0x1A, EchoBackSetting, false);
            }
        }
    }
}
