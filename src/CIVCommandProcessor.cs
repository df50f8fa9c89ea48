/*
 * Runs a request and reply exchange over a serial port. Commands are written as framed packets,
 * and received bytes are parsed one at a time into messages. Each message is sorted into a reply
 * to the last command, an echo of it, or an unsolicited message, and the matching event is raised.
 * Only one command is outstanding at a time; later ones wait in a locked list and are sent from
 * the timer handler after a reply, a final failure or a pacing gap. One one-shot timer serves as
 * reply timeout, retry delay and pacing gap, and currentState decides which. Start must precede
 * SendCommand, which throws on a closed port.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Timers;
using System.Threading;
using Serilog;

namespace SerialPortCIVMessageProcessor
{
    public class CIVCommandProcessor
    {
        /// <summary>
        /// Parser position within a frame: two preamble bytes, recipient, sender, then a command
        /// byte (or an ack byte), then data until the end byte.
        /// </summary>
        private enum MessageStates
        {
            WaitPreamble1,
            WaitPreamble2,
            WaitToAddress,
            WaitFromAddress,
            WaitCommand,
            WaitFinal
        }

        /// <summary>
        /// Each frame starts with two PreambleByte values and ends with EndMessage; a JammingByte
        /// anywhere in the stream discards the frame being parsed.
        /// </summary>
        private static readonly byte PreambleByte = 0xfe;
        public static readonly byte ControllerAddress = 0xe0;
        private static readonly byte BroadcastAddress = 0x00;
        private static readonly byte JammingByte = 0xfc;
        private static readonly byte EndMessage = 0xfd;

        private readonly SerialPort serialPort;

        /// <summary>
        /// Tells TimerExpiredHandler what an elapsed timer means: a reply timeout, the end of a
        /// retry delay, or the pacing gap before the next queued command.
        /// </summary>
        private enum ProcessingStates
        {
            Idle,
            WaitingForResponse,
            RetryCommand
        }

        public event EventHandler<CIVEventArgs> TimeOutError;

        protected virtual void OnTimeoutError(CIVEventArgs e)
        {
            Log.Verbose("OnTimeoutError()");
            TimeOutError?.Invoke(this, e);
        }

        public event EventHandler<CIVEventArgs> ResponseReceived;

        protected virtual void OnResponseReceived(CIVEventArgs e)
        {
            Log.Verbose("OnResponseReceived()");
            ResponseReceived?.Invoke(this, e);
        }

        public event EventHandler<CIVEventArgs> TransceiveMessageReceived;

        protected virtual void OnTransceiveMessageReceived(CIVEventArgs e)
        {
            Log.Verbose("OnTransceiveMessageReceived()");
            TransceiveMessageReceived?.Invoke(this, e);
        }

        public event EventHandler<CIVEventArgs> EchoReceived;

        protected virtual void OnEchoReceived(CIVEventArgs e)
        {
            Log.Verbose("OnEchoReceived()");
            EchoReceived?.Invoke(this, e);
        }

        private void NotifyTransceiveMessage(CIVResult message)
        {
            // Frames addressed to ControllerAddress that match neither the last command nor its
            // echo are dropped here without any event.
            if (ProcessTransceiveMessages && message.Recipient != ControllerAddress)
                OnTransceiveMessageReceived(new CIVDataEventArgs {Command = null, CIVData = message});
        }

        private void NotifyEcho(CIVResult message)
        {
            if (ProcessEcho)
                OnEchoReceived(new CIVDataEventArgs { Command = null, CIVData = message });
        }

        /// <summary>
        /// Besides enabling the event, this makes the parser accept frames from any sender address.
        /// </summary>
        public bool ProcessTransceiveMessages { get; set; }
        /// <summary>
        /// Besides enabling the event, this lets the parser accept frames addressed to the last
        /// command's recipient and sent from ControllerAddress, which is how the processor's own
        /// writes are read back.
        /// </summary>
        public bool ProcessEcho { get; set; }
        public bool IsRunning { get; set; }
        /// <summary>
        /// Counts every write of a command, the first included: with 3, the first send is followed
        /// by at most two retries, and the third failure raises TimeOutError.
        /// </summary>
        public int RetryCount { get; set; } = 3;
        /// <summary>
        /// The delay after a framing error is retryCounter times this, read before RetryCommand
        /// increments it, so the defaults give 0, 150 and then 300 ms.
        /// </summary>
        public int CollisionRetryMultiplier { get; set; } = 150;
        /// <summary>
        /// Sets the gap before the next queued command and the delay before a timeout or
        /// write-error retry, in ms; at zero or below, retries and follow-up sends call the timer
        /// handler directly.
        /// </summary>
        public int PacingInterval { get; set; } = 25;
        /// <summary>
        /// How long, in ms, after each write a missing reply counts as a failed attempt.
        /// </summary>
        public int CommandTimeoutInterval { get; set; } = 500;

        /// <summary>
        /// A List rather than a queue so CancelCommand can remove any entry; index 0 is sent next,
        /// and all access goes through sendQueueLock.
        /// </summary>
        private readonly List<CIVCommand> sendQueue = new List<CIVCommand>();
        /// <summary>
        /// Filled by ProcessReceivedByte and drained right away by ProcessMessage, both on the
        /// data-received thread.
        /// </summary>
        private readonly ConcurrentQueue<CIVResult> receiveQueue = new ConcurrentQueue<CIVResult>();
        private readonly object sendQueueLock = new object();

        private ProcessingStates currentState;
        /// <summary>
        /// Replies, echoes and the parser's address checks are all matched against this command,
        /// and retries rewrite it.
        /// </summary>
        private CIVCommand lastMessageSent;
        /// <summary>
        /// The frame being assembled; replaced whenever a recipient byte is accepted or a jamming
        /// byte arrives.
        /// </summary>
        private CIVResult result = new CIVResult();

        private System.Timers.Timer timeoutTimer;
        private int retryCounter;
        private MessageStates messageState;
        private int openCounter;
        /// <summary>
        /// Text of the latest failed write or read, passed as ErrorMessage with TimeOutError; only
        /// a direct send from SendCommand clears it.
        /// </summary>
        private string lastExceptionMessage = "";

        /// <summary>
        /// Only stores the port; handlers are hooked and the port opened in Start.
        /// </summary>
        public CIVCommandProcessor(SerialPort sp)
        {
            serialPort = sp;
            currentState = ProcessingStates.Idle;
            lastMessageSent = new CIVCommand(0, 0, 0, 0, null, null);
        }

        /// <summary>
        /// Throws CIVException when the port is null or its name is not among the system's current
        /// port names.
        /// </summary>
        public void Start()
        {
            Log.Debug("Starting command processor");
            if (serialPort == null)
            {
                throw new CIVException("Serial port is null");
            }

            if (!Array.Exists(SerialPort.GetPortNames(), element => element == serialPort.PortName))
            {
                Log.Information("Port {Port} does not exist", serialPort.PortName);
                throw new CIVException($"Port {serialPort.PortName} does not exist");
            }

            // Reference counted. Only the first Start, or a Start after a Stop, hooks the handlers
            // and opens the port. A port the caller already opened is used as it is.
            if (Interlocked.Increment(ref openCounter) == 1 || IsRunning == false)
            {
                Log.Debug("Opening serial port");
                serialPort.DataReceived += DataReceivedHandler;
                serialPort.ErrorReceived += ErrorReceivedHandler;
                if (!serialPort.IsOpen)
                    serialPort.Open();
            }

            IsRunning = true;
        }

        /// <summary>
        /// Only the Stop that brings the count back to zero unhooks and closes the port; close
        /// errors are logged rather than thrown, so IsRunning is still cleared and both queues are
        /// still emptied.
        /// </summary>
        public void Stop()
        {
            Log.Debug("Stopping command processor");
            if (Interlocked.Decrement(ref openCounter) == 0)
            {
                try
                {
                    Log.Debug("Closing serial port");
                    serialPort.DataReceived -= DataReceivedHandler;
                    serialPort.ErrorReceived -= ErrorReceivedHandler;
                    serialPort.DiscardInBuffer();
                    serialPort.Close();
                }
                catch (System.Exception e)
                {
                    Log.Error(e, "Error closing serial port");
                }

                IsRunning = false;
                Thread.Sleep(500);
                lock (sendQueueLock)
                {
                    Log.Debug("Clearing the send queue");
                    sendQueue.Clear();
                }

                while (receiveQueue.Count > 0)
                {
                    Log.Debug("Clearing the receive queue");
                    receiveQueue.TryDequeue(out var result);
                }
            }
        }

        /// <summary>
        /// Only removes a command still waiting in the list; a command already written keeps its
        /// timer and retries.
        /// </summary>
        public void CancelCommand(CIVCommand command)
        {
            Log.Debug("Cancelling command {SequenceNumber}", command.SequenceNumber);
            lock (sendQueueLock)
            {
                try
                {
                    if (sendQueue.Remove(command))
                    {
                        Log.Debug("Command {SequenceNumber} was found and removed from queue", command.SequenceNumber);
                    }
                }
                catch (System.Exception e)
                {
                    Log.Error(e, "Trapped exception in CancelCommand()");
                }
            }
        }

        /// <summary>
        /// Writes at once only when the list is empty and the state is Idle; otherwise the command
        /// is appended and sent later from the timer handler. A failed direct write enters the same
        /// retry path as a timeout.
        /// </summary>
        public void SendCommand(CIVCommand command)
        {
            Log.Debug("Processor: Sending command {SequenceNumber}", command.SequenceNumber);
            Log.Verbose("{Command}", Utility.FormatByteArray(command.ToByteArray()));


            if (serialPort == null || !serialPort.IsOpen)
                throw new CIVException("Serial port is not open in SendMessage()");

            lock (sendQueueLock)
            {
                if (sendQueue.Count > 0 || currentState != ProcessingStates.Idle)
                {
                    Log.Debug("Queueing command {SequenceNumber}", command.SequenceNumber);
                    sendQueue.Add(command);
                    return;
                }

                // Claimed under the lock, so a second caller finds the processor busy and queues
                // while this direct send runs after the lock is released.
                currentState = ProcessingStates.WaitingForResponse;
            }

            // Each fresh command starts its retry count from zero.
            retryCounter = 0;
            lastExceptionMessage = "";
            Log.Debug("Processor: Queue empty, sending command {SequenceNumber}", command.SequenceNumber);
            try
            {
                WriteMessageToSerialPort(command);
            }
            catch (Exception e)
            {
                lastExceptionMessage = e.Message;
                Log.Error(e, "Error sending command {SequenceNumber}", command.SequenceNumber);
                RetryCommand(PacingInterval);
            }
        }

        /// <summary>
        /// State and lastMessageSent are set before the write so a reply parsed on the data thread
        /// can be matched. The timer starts only after Write returns, so a throwing write leaves no
        /// timeout pending and the callers' catch blocks move on to RetryCommand.
        /// </summary>
        private void WriteMessageToSerialPort(CIVCommand message)
        {
            var packet = message.ToByteArray();

            currentState = ProcessingStates.WaitingForResponse;
            lastMessageSent = message;
            Log.Debug("Setting last message sent to {Message}", Utility.FormatByteArray(message.ToByteArray()));

            serialPort.Write(packet, 0, packet.Length);
            StartTimer(CommandTimeoutInterval);
        }

        /// <summary>
        /// Runs on the port's event thread and feeds each byte to the parser, which may raise
        /// events on this same thread; the loop ends when the buffer is empty or the port closes.
        /// </summary>
        private void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            Log.Verbose("In DataReceivedHandler()");
            var sp = (SerialPort) sender;
            try
            {
                while (sp.IsOpen && sp.BytesToRead > 0)
                {
                    var m = (byte)sp.ReadByte();
                    ProcessReceivedByte(m);
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(ex, "Error in DataReceivedHandler");
                lastExceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// A framing error while a command is outstanding is handled as a collision: four jamming
        /// bytes are written, then a retry is scheduled. The finally block schedules that retry
        /// even if the jamming write fails.
        /// </summary>
        private void ErrorReceivedHandler(object sender, SerialErrorReceivedEventArgs e)
        {
            Log.Verbose("In ErrorReceivedHandler()");
            var sp = (SerialPort)sender;

            if (currentState != ProcessingStates.Idle)
            {
                Log.Debug("Error received {EventType}", e.EventType);
            }

            if (currentState != ProcessingStates.Idle && e.EventType == SerialError.Frame)
            {
                Log.Debug("Framing error, sending jamming signal");
                try
                {
                    byte[] s = {JammingByte, JammingByte, JammingByte, JammingByte};

                    sp.Write(s, 0, s.Length);
                }
                catch (System.Exception ex)
                {
                    lastExceptionMessage = ex.Message;
                    Log.Error(ex, "Exception sending jamming signal");
                }
                finally
                {
                    RetryCommand(retryCounter * CollisionRetryMultiplier);
                }
            }
        }

        /// <summary>
        /// Also called directly with null arguments when PacingInterval is zero or below.
        /// </summary>
        private void TimerExpiredHandler(Object source, ElapsedEventArgs e)
        {
            Log.Verbose("In TimerExpiredHandler()");
            switch (currentState)
            {
                // Rewriting the command sets the state back to WaitingForResponse and starts a new
                // timeout.
                case ProcessingStates.RetryCommand:
                    Log.Debug("Retry timer elapsed - retrying command {SequenceNumber}", lastMessageSent.SequenceNumber);
                    try
                    {
                        WriteMessageToSerialPort(lastMessageSent);
                    }
                    catch (Exception ex)
                    {
                        lastExceptionMessage = ex.Message;
                        Log.Error(ex, "Error sending command");
                        RetryCommand(PacingInterval);
                    }
                    break;
                case ProcessingStates.WaitingForResponse:
                    Log.Debug("Timed out waiting for response to command {SequenceNumber}", lastMessageSent.SequenceNumber);
                    RetryCommand(PacingInterval);
                    break;
                // Reached after a pacing gap; an empty list just leaves the processor Idle.
                case ProcessingStates.Idle:
                    Log.Debug("Idle timer expired, processing send queue");
                    ProcessSendQueue();
                    break;
            }
        }

        /// <summary>
        /// Classification order: a frame with sender and recipient swapped relative to the last
        /// command is a reply; otherwise an exact byte match with the last command is an echo;
        /// anything else is unsolicited. A reply whose command or subcommand differs raises no
        /// event and leaves the timeout running.
        /// </summary>
        private void ProcessMessage()
        {
            Log.Verbose("In process message");
            while (receiveQueue.TryDequeue(out var m))
            {
                Log.Debug("Dequeuing received message in ProcessMessage()");
                Log.Debug("{Result}", Utility.FormatByteArray(m.ToByteArray()));

                if (m.Recipient == lastMessageSent.Sender && m.Sender == lastMessageSent.Recipient)
                {
                    // The parser stores 0xfb or 0xfa as the first data byte in place of a command
                    // byte.
                    if (m.Data.Count > 0 && (m.Data[0] == 0xfb || m.Data[0] == 0xfa))
                    {
                        Log.Debug("ACK/NAK received");
                        ProcessAckNakMessage(m);
                    }
                    
                    else if (m.Command == lastMessageSent.Command)
                    {
                        if (CompareSubcommand(m, lastMessageSent))
                        {
                            Log.Debug("Data Response");

                            // Moves the subcommand bytes off the front of Data: after command
                            // subcommand {05 01}, reply data {05 01 12} becomes SubCommand {05 01}
                            // and Data {12}. CompareSubcommand has already checked that Data
                            // starts with those bytes, so each RemoveAt(0) has an item to remove.
                            if (lastMessageSent.SubCommand != null)
                            {
                                m.SubCommand = new byte[lastMessageSent.SubCommand.Length];
                                for (var i = 0; i < m.SubCommand.Length; i++)
                                {
                                    m.SubCommand[i] = lastMessageSent.SubCommand[i];
                                    m.Data.RemoveAt(0);
                                }
                            }
                            else
                            {
                                m.SubCommand = null;
                            }

                            Log.Debug("Response received");
                            ProcessMessageWithData(m);
                        }
                    }
                }
                else if (CompareToCommand(m, lastMessageSent))
                {
                    Log.Debug("Echo received");
                    NotifyEcho(m);
                }
                else
                {
                    Log.Debug("Received unsolicited message");
                    NotifyTransceiveMessage(m);
                }
            }
        }

        /// <summary>
        /// Stops the timeout before raising the event and returns to Idle after handlers return. If
        /// commands are waiting, the next is sent after PacingInterval, or at once; the direct call
        /// re-enters sendQueueLock on the same thread, which C# lock allows.
        /// </summary>
        private void ProcessMessageWithData(CIVResult message)
        {
            Log.Debug("In ProcessMessageWithData() sending ResponseReceived for data");
            StopTimer();
            OnResponseReceived(new CIVDataEventArgs { Command = lastMessageSent, CIVData = message });
            currentState = ProcessingStates.Idle;

            lock (sendQueueLock)
                if (sendQueue.Count > 0)
                    if (PacingInterval > 0)
                        StartTimer(PacingInterval);
                    else
                        TimerExpiredHandler(null, null);
        }

        private void ProcessAckNakMessage(CIVResult message)
        {
            StopTimer();
            // 0xfb maps to Ack; any other first byte, which the parser limits to 0xfa, maps to
            // Nak.
            OnResponseReceived(new CIVAckNakEventArgs
                {Command = lastMessageSent, AckNak = message.Data[0] == 0xfb ? CIVAckNakEventArgs.AckNakType.Ack : CIVAckNakEventArgs.AckNakType.Nak});
            currentState = ProcessingStates.Idle;

            lock (sendQueueLock)
                if (sendQueue.Count > 0)
                    if (PacingInterval > 0)
                        StartTimer(PacingInterval);
                    else
                        TimerExpiredHandler(null, null);
        }

        /// <summary>
        /// Advances the frame state machine by one byte; a frame that breaks the expected pattern
        /// is dropped and the parser waits for a new preamble.
        /// </summary>
        private void ProcessReceivedByte(byte b)
        {
            if (b == JammingByte)
            {
                Log.Debug("Received jamming byte");
                result = new CIVResult();
                messageState = MessageStates.WaitPreamble1;
                return;
            }

            Log.Verbose("Received byte {Byte} message state {MessageState}", $"{b:X2}", messageState);

            switch (messageState)
            {
                case MessageStates.WaitPreamble1:
                    if (b == PreambleByte)
                        messageState = MessageStates.WaitPreamble2;
                    break;
                case MessageStates.WaitPreamble2:
                    if (b == PreambleByte)
                        messageState = MessageStates.WaitToAddress;
                    else
                        messageState = MessageStates.WaitPreamble1;
                    break;
                case MessageStates.WaitToAddress:
                    // Accepts frames addressed to the controller or to the broadcast address and,
                    // with ProcessEcho set, frames addressed to the last command's recipient.
                    if (b == ControllerAddress || b == BroadcastAddress || (ProcessEcho && b == lastMessageSent.Recipient ))
                    {
                        result = new CIVResult {Recipient = b};
                        messageState = MessageStates.WaitFromAddress;
                    }
                    else
                        messageState = MessageStates.WaitPreamble1;

                    break;
                case MessageStates.WaitFromAddress:
                    if (b == lastMessageSent.Recipient || ProcessTransceiveMessages || (ProcessEcho && b == ControllerAddress ))
                    {
                        result.Sender = b;
                        messageState = MessageStates.WaitCommand;
                    }
                    else
                        messageState = MessageStates.WaitPreamble1;

                    break;
                case MessageStates.WaitCommand:
                    // Only bytes below 0x30 count as commands; an ack byte is stored as data
                    // instead, and any other byte abandons the frame.
                    if (b < 0x30)
                    {
                        result.Command = b;
                        messageState = MessageStates.WaitFinal;
                    }
                    else if (b == 0xfb || b == 0xfa) // acknowledge messages
                    {
                        result.Data.Add(b);
                        messageState = MessageStates.WaitFinal;
                    }
                    else
                        messageState = MessageStates.WaitPreamble1;
                    break;
                case MessageStates.WaitFinal:
                    // Every byte before the end byte is stored as data, a preamble byte included,
                    // so Data never holds EndMessage. A finished frame is queued and classified
                    // straight away on this thread.
                    if (b == EndMessage)
                    {
                        Log.Debug("Enqueuing received message in ProcessReceivedByte()");
                        Log.Debug("{Result}", Utility.FormatByteArray(result.ToByteArray()));
                        receiveQueue.Enqueue(result);
                        messageState = MessageStates.WaitPreamble1;

                        ProcessMessage();
                    }
                    else
                        result.Data.Add(b);
                    break;
            }

            Log.Verbose("Message state on exit is {MessageState}", messageState);
        }

        /// <summary>
        /// Pops the front command and writes it; with an empty list, it sets the state to Idle.
        /// </summary>
        private void ProcessSendQueue()
        {
            retryCounter = 0;

            lock (sendQueueLock)
            {
                if (sendQueue.Count > 0)
                {
                    var message = sendQueue[0];
                    sendQueue.RemoveAt(0);

                    Log.Debug("Sending queued command {SequenceNumber}", message.SequenceNumber);

                    try
                    {
                        WriteMessageToSerialPort(message);
                    }
                    catch (System.Exception e)
                    {
                        lastExceptionMessage = e.Message;
                        Log.Error(e, "Error sending command");
                        RetryCommand(PacingInterval);
                    }
                }
                else
                {
                    currentState = ProcessingStates.Idle;
                }
            }
        }

        /// <summary>
        /// Counts the failed attempt, then either schedules a rewrite of lastMessageSent after the
        /// given delay or, once retryCounter reaches RetryCount, raises TimeOutError. With
        /// RetryCount 3, failures one and two retry and the third gives up.
        /// </summary>
        private void RetryCommand(int interval)
        {
            StopTimer();
            retryCounter++;

            if (retryCounter < RetryCount)
            {
                Log.Debug("Queuing retry");
                currentState = ProcessingStates.RetryCommand;

                if (PacingInterval > 0)
                    StartTimer(interval);
                else
                    TimerExpiredHandler(null, null);
            }
            else
            {
                Log.Debug("RetryCount exceeded");
                OnTimeoutError(new CIVEventArgs {Command = lastMessageSent, ErrorMessage = lastExceptionMessage});
                currentState = ProcessingStates.Idle;

                // Giving up does not clear the list; the next queued command is sent when this
                // timer fires in the Idle state.
                lock (sendQueueLock)
                {
                    if( sendQueue.Count > 0)
                        StartTimer(PacingInterval);
                }
            }
        }

        /// <summary>
        /// Creates the shared timer on first use; with AutoReset off, each start produces at most
        /// one Elapsed call.
        /// </summary>
        private void StartTimer(int ms)
        {
            Log.Verbose("Setting timer for {Millis} millis", ms);

            if (timeoutTimer == null)
            {
                timeoutTimer = new System.Timers.Timer();
                timeoutTimer.Elapsed += TimerExpiredHandler;
                timeoutTimer.AutoReset = false;
            }

            // The timer refuses a zero interval, so a zero backoff waits the shortest one it takes.
            timeoutTimer.Interval = Math.Max(ms, 1);
            timeoutTimer.Enabled = true;
        }

        /// <summary>
        /// Does nothing before the first StartTimer.
        /// </summary>
        private void StopTimer()
        {
            if (timeoutTimer != null)
            {
                Log.Debug("Stopping timer");
                timeoutTimer.Stop();
            }
        }

        /// <summary>
        /// True when the command has no subcommand; otherwise the reply data must begin with every
        /// subcommand byte in order.
        /// </summary>
        private bool CompareSubcommand(CIVResult result, CIVCommand message)
        {
            Log.Verbose("In CompareSubcommand()");

            if (message.SubCommand == null)
                return true;

            for (var i = 0; i < message.SubCommand.Length; i++)
            {
                if (result.Data.Count <= i) return false;
                if (result.Data[i] == EndMessage) return false;
                if (result.Data[i] != message.SubCommand[i]) return false;
            }

            return true;
        }

        /// <summary>
        /// An echo is a received frame whose serialized bytes equal the last command's exactly,
        /// with equal length and every byte the same.
        /// </summary>
        private bool CompareToCommand(CIVResult result, CIVCommand command)
        {
            Log.Verbose("In CompareToCommand()");
            var cb = command.ToByteArray();
            var rb = result.ToByteArray();

            if (cb.Length != rb.Length)
                return false;

            for (var i = 0; i < cb.Length; i++)
                if (cb[i] != rb[i])
                    return false;

            return true;
        }
    }
}
