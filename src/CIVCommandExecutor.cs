using Serilog;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SerialPortCIVMessageProcessor
{
	// Notes:
	//  The sequence command number for NAKs and ACKs are calculated and fully accounted for by the command processoer.
	//   This executor must make sure that the numbers are unique when it adds a commadn to the queue. This class will have
	//   a static sequence number that will be increment for each new command sent (and guranteed to be unique dsoe)
	//
	//  There are a number of commands (like Set RTS, Set DTR etc) that do not have ACK/NAKs sent in response. These are
	//   called one way commnds. The Send class must unfortunately know and handle these cases directly
	//
	/// <summary>
	/// This class provides the framework for communication over a serial port and for exchanging commands
	/// encapsulated in an abstract CIVCommand class. It manages the serial port and uses a CIVCommandProcessor
	/// to converts CIV commands to the proper binaryformat for the supplied serial port. No assumptions are
	/// made about the receiver so it will probably have to be subclassed to provide the helper methods
	/// to change commands to the proper data values.
	/// </summary>
	public class CIVCommandExecutor
	{
		/// <summary>
		/// Holds the last number handed out; the first command gets 1.
		/// </summary>
		static int SequenceNumber = 0;	// Track the last sequence number used

		private readonly string port;
		private readonly int baudRate;
		protected readonly byte CIVAddress;

		// Keep track of our serial port - the property is here in the base calss
		private SerialPort serialPort;

		// Keep track of our serial port lock - to make sure we share the same lock for all receivers
		private static object serialPortLock = new object();

		/// <summary>
		/// The <c>CIVCommandProcessor</c> used to send/receive/queue commands
		/// </summary>
		public CIVCommandProcessor Processor { get; private set; }

		/// <summary>
		/// Set the data bits to use for serial communication - in just about all cases this will be 8
		/// </summary>
		public byte DataBits { get; set; }

		/// <summary>
		/// Set the parity type to use for serial communcation - in just about all cases will will be none
		/// </summary>
		public Parity ParityType { get; set; }

		/// <summary>
		/// Set the stop bits to use for serial communication - in just about all cases this will be one
		/// </summary>
		public StopBits StopBits { get; set; }

		/// <summary>
		/// Set the handshake type to be used for serial communication - in just about all cases this will be none
		/// </summary>
		public Handshake HandShakeType { get; set; }

		/// <summary>
		/// Set if the DTR signal is enabled or not for the serial port
		/// </summary>
		public bool DTREnable { get; set; }

		/// <summary>
		/// Set if the RTS signal is enabled or not for the serial port
		/// </summary>
		public bool RTSEnable { get; set; }

		/// <summary>
		/// Create an instance of this class.
		/// </summary>
		/// <param name="port"> the serial port to use as a string ("COM1")</param>
		/// <param name="baudRate"> the baud rate to use for serial comunication</param>
		/// <param name="CIVAddress"> the CI-V receiver address of the device the executor is communicating with</param>
		public CIVCommandExecutor(String port, int baudRate, byte CIVAddress)
		{
			Log.Debug("Creating command executor {Port} {Baud} {CIVAddress}",port,baudRate,CIVAddress);
			this.port = port;
			this.baudRate = baudRate;
			this.CIVAddress = CIVAddress;
			// The defaults are 8 data bits, no parity, one stop bit, no handshake, with DTR and
			// RTS off.
			this.DataBits = 8;
			this.ParityType = Parity.None;
			this.StopBits = StopBits.One;
			this.HandShakeType = Handshake.None;
			this.DTREnable = false;
			this.RTSEnable = false;
		}

		public CIVCommandExecutor(string port, int baudRate, byte CIVAddress, 
			byte dataBits, Parity parity, StopBits stopBits, Handshake handShake, bool DTREnable, bool RTSEnable)
		{
			Log.Debug("Creating command executor {Port} {Baud} {CIVAddress} {Bits} {Parity} {StopBits} {HandShake} {DTR} {RTS}",
				port, baudRate, CIVAddress, dataBits, parity, stopBits, handShake, DTREnable, RTSEnable);
			this.port = port;
			this.baudRate = baudRate;
			this.CIVAddress = CIVAddress;
			this.DataBits = dataBits;
			this.ParityType = parity;
			this.StopBits = stopBits;
			this.HandShakeType = handShake;
			this.DTREnable = DTREnable;
			this.RTSEnable = RTSEnable;
		}

		public void Open()
		{
			Log.Debug("Opening command executor");
			try
			{
				// The lock is static, so it serialises this creation step across all executor
				// instances, not just within one.
				lock (serialPortLock)
				{
					// The serial port and processor are created only on the first Open. Later
					// Opens, including one after Close, reuse the same processor with the settings
					// captured the first time, so changes to DataBits, ParityType and the other
					// properties after that have no effect.
					if (Processor == null)
					{
						Log.Debug("Creating serial port and setting parameters");
						serialPort = new SerialPort(port, baudRate, ParityType, DataBits, StopBits);
						serialPort.Handshake = HandShakeType;
						serialPort.DtrEnable = DTREnable;
						serialPort.RtsEnable = RTSEnable;
						Processor = new CIVCommandProcessor(serialPort);
					}
				}

				// Start the CAT communication processor if it is not already running
				Processor.Start();
			}
			catch (System.IO.IOException ex)
			{
				Log.Error(ex, "I/O error opening serial port");
				throw (new CIVException("I/O error opening " + port + " " + ex.Message));
			}
			catch (ArgumentOutOfRangeException ex)
			{
				Log.Error(ex, "Argument out of range opening serial port");
				throw (new CIVException("Argument out of range opening " + port + " " + ex.Message));
			}
			catch (System.UnauthorizedAccessException ex)
			{
				Log.Error(ex, "Unauthorized access error opening serial port");
				throw (new CIVException("Unauthorized access error opening " + port + " " + ex.Message));
			}
			catch (ArgumentException ex)
			{
				Log.Error(ex, "Argument error opening serial port");
				throw (new CIVException("Argument error opening " + port + " " + ex.Message));
			}
			catch (InvalidOperationException ex)
			{
				Log.Error(ex, "Invalid operation opening serial port");
				throw (new CIVException("Invalid operation opening " + port + " " + ex.Message));
			}
			catch (CIVException ex)
			{
				Log.Error(ex, "Error opening serial port");
				throw (new CIVException("Error opening port " + port + " : " + ex.Message));
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Unexpected exception opening serial port");
				throw new CIVException("Unexpected exception opening: " + port + " " + ex.Message);
			}
		}

		/// <summary>
		/// Close the serial port and processor associated with this instance
		/// </summary>
		public void Close()
		{
			// Close stops the processor but keeps the reference, so a later Open can start it
			// again.
			if (Processor != null)
			{
				try
				{
					Log.Debug("Stopping processor");
					Processor.Stop();
				}
				catch (System.IO.IOException ex)
				{
					Log.Error(ex, "Error closing port");
					throw new CIVException("Error closing port " + port + " " + ex.Message);
				}
				catch (Exception ex)
				{
					Log.Error(ex, "Unexpected error closing port");
					throw new CIVException("Unexpected error closing port " + port + " " + ex.Message);
				}
                finally
                {
					Log.Verbose("IC7300 is closed");
                }
			}
		}

		public Boolean IsRunning()
		{
			// Reports false before the first Open, because Processor is null until then.
			return Processor == null ? false : Processor.IsRunning;
		}
 
		public static CIVCommand BuildCIVCommand(byte recipient, byte command, byte[] subCommand, byte[] data)
		{
			// The counter is static, so every executor instance draws from the same sequence and
			// response handlers can tell their own replies apart by number. The value Interlocked
			// returns is used, so two concurrent builders never get the same number.
			var sequenceNumber = Interlocked.Increment(ref SequenceNumber);
			return new CIVCommand(sequenceNumber, CIVCommandProcessor.ControllerAddress, recipient, command, subCommand, data);
		}

		public async Task<string> GetStringAsync(byte command, byte[] subCommand)
		{
			// Build the command
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, null);

			// Send the command and wait for a response
			byte[] CIVData = await ProcessCommandWithDataAsync(civCommand);

			// Data is a string in ASCII format
			return Encoding.UTF8.GetString(CIVData);
		}

		public async Task<Boolean> SetStringAsync(byte command, byte[] subCommand, string value, int maxLength)
		{
			// Data is in ascii format
			byte[] data = Utility.ConvertStringToByteArray(value, maxLength);

			// Build the command
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, data);

			return await ProcessAckNakCommandAsync(civCommand);
		}

		public async Task<Boolean> SetBooleanAsync(byte command, byte[] subCommand, Boolean value)
		{
			CIVCommand civCommand;
			// A boolean is sent as a single data byte, 0x01 for true and 0x00 for false.
			if (value)
				civCommand = BuildCIVCommand(CIVAddress, command, subCommand, new byte[] { 0x01 });
			else
				civCommand = BuildCIVCommand(CIVAddress, command, subCommand, new byte[] { 0x00 });

			return await ProcessAckNakCommandAsync(civCommand);
		}

		public async Task<Boolean> GetBooleanAsync(byte command, byte[] subCommand)
		{
			// Build the command
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, null);

			byte[] CIVData = await ProcessCommandWithDataAsync(civCommand);
			// Only the value 0x01 reads as true; any other first byte reads as false. An empty
			// reply makes the index throw.
			if (CIVData[0] == 0x1)
				return true;
			else
				return false;
		}

		public async Task<byte[]> GetByteArrayAsync(byte command, byte[] subCommand)
		{
			// Build the command
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, null);

			// Send the command and wait for a response
			return await ProcessCommandWithDataAsync(civCommand);
		}

		public async Task<Boolean> SetByteArrayAsync(byte command, byte[] subCommand, byte[] value)
		{
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, value);
			return await ProcessAckNakCommandAsync(civCommand);
		}

		public async Task<byte> GetByteAsync(byte command, byte[] subCommand)
		{
			// Build the command
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, null);

			byte[] CIVData = await ProcessCommandWithDataAsync(civCommand);
			// Only the first byte of the reply is used; any further bytes are dropped.
			return CIVData[0];
		}

		public async Task<Boolean> SetByteAsync(byte command, byte[] subCommand, byte value)
		{
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, new byte[] { value });
			return await ProcessAckNakCommandAsync(civCommand);
		}

		public async Task<byte> GetBCD2DigitAsync(byte command, byte[] subCommand)
		{
			// Build the command
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, null);

			// Send the command and wait for a response
			var CIVData = await ProcessCommandWithDataAsync(civCommand);

			// Packed BCD uses the high nibble for tens and the low nibble for units. For example,
			// 0x47 gives 4*10 + 7 = 47.
			return (Byte)(((CIVData[0] >> 4) * 10) + (CIVData[0] & 0xf));
		}

		public async Task<Boolean> SetBCD2DigitAsync(byte command, byte[] subCommand, Byte value)
		{
			// This command takes a two digit BCD number and encodes it
			string bcdString = value.ToString("00");
			// Each digit character minus '0' (0x30) gives its numeric value, and two digits are
			// packed into one byte. For example, 47 becomes "47" and then 0x47.
			byte[] data = new byte[] { (byte)(((bcdString[0] - 0x30) << 4) | (bcdString[1] - 0x30)) };
            CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, data);
            return await ProcessAckNakCommandAsync(civCommand);
		}

		public async Task<byte> GetBCD3DigitAsync(byte command, byte[] subCommand)
		{
			// Build the command
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, null);

			// Send the command and wait for a response
			var CIVData = await ProcessCommandWithDataAsync(civCommand);

			// The first byte holds the hundreds digit on its own, and the second byte packs tens
			// and units. For example, 0x02, 0x55 gives 200 + 50 + 5 = 255. The result is returned
			// as a byte.
			return (byte)((CIVData[0] * 100) + ((CIVData[1] >> 4) * 10) + (CIVData[1] & 0xf));
		}

		public async Task<Boolean> SetBCD3DigitAsync(byte command, byte[] subCommand, Byte value)
		{
			string bcdString = value.ToString("000");
			// The hundreds digit goes unpacked into the first byte and the last two digits are
			// packed into the second. For example, 123 becomes 0x01, 0x23.
			byte[] data = new byte[] {(byte)(bcdString[0] - 0x30), (byte)(((bcdString[1] - 0x30) << 4) | (bcdString[2] - 0x30))};
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, data);
			return await ProcessAckNakCommandAsync(civCommand);
		}

		public async Task<int> GetBCD4DigitAsync(byte command, byte[] subCommand)
		{
			// Build the command
			CIVCommand civCommand = BuildCIVCommand(CIVAddress, command, subCommand, null);

			// Send the command and wait for a response
			var CIVData = await ProcessCommandWithDataAsync(civCommand);

			// Two packed bytes give four digits. For example, 0x12, 0x34 gives 1000 + 200 + 30 + 4
			// = 1234.
			return ((CIVData[0] >> 4) * 1000) + ((CIVData[0] & 0xf) * 100) + ((CIVData[1] >> 4) * 10) + (CIVData[1] & 0xf);
		}

		public async Task<Boolean> SetBCD4DigitAsync(byte command, byte[] subCommand, Int32 value)
		{
			// "0000" pads with leading zeros so there are always at least four characters. For
			// example, 56 becomes "0056" and is sent as 0x00, 0x56.
			string bcdString = value.ToString("0000");
			byte[] data = new byte[] { (byte)(((bcdString[0] - 0x30) << 4) | (bcdString[1] - 0x30)),
				(byte)(((bcdString[2] - 0x30) << 4) | (bcdString[3] - 0x30))};
			CIVCommand civCommand = BuildCIVCommand(CIVAddress,command, subCommand, data);
			return await ProcessAckNakCommandAsync(civCommand);
		}

		/// <summary>
		/// Sends a CI-V command and awaits an ACK/NAK response. This method takes care of the multi-threading
		/// requirements of responding to a CI-V response packet while awaiting.
		/// </summary>
		/// <param name="command">CI-V command to send</param>
		/// <returns>true or false for ACK/NAK</returns>
		public async Task<Boolean> ProcessAckNakCommandAsync(CIVCommand command)
		{
			// Creates a task completion source to we can asynchronously wait for the response to our command
			var tcs = new TaskCompletionSource<Boolean>();

			Log.Debug("Processing ACK/NAK command {SequenceNumber} {Command}", command.SequenceNumber, Utility.FormatByteArray(command.ToByteArray()));

			// Create the closures for our event handlers to pick up our response or errors

			// The timeout error handler - errors with error message is return if one of OUR commmands times out
			EventHandler<CIVEventArgs> TimeoutErrorHandler = (sender, e) =>
			{
				if (e.Command.SequenceNumber != command.SequenceNumber) return;
				Log.Debug("In executor timeout occurred for command {SequenceNumber}", e.Command.SequenceNumber);
				tcs.TrySetException(new TimeoutException("CI-V command timed out " + e.ErrorMessage));
			};

			// Our event handler for ACK/NAK
			// NOTE: We get the ack/nak arguements as regular CIVEvent (because all the commands share the same
			//       delegate). We need to cast the passed event into CIVAckNakEvent to get the data we need
			//       assuming we cast successfully. If for some reason a command with data is recieved we will not be
			//       able to cast and we set an exception - this should never happen, we sent a ACK/NAK and we should get an ACK/NAK back
			EventHandler<CIVEventArgs> ResponseReceivedHandler = (sender, e) =>
			{
				// ResponseReceived is raised for every response the processor handles, including
				// other callers' commands, so anything with a different sequence number is
				// ignored.
				if (e.Command.SequenceNumber == command.SequenceNumber)             // Is this the response for our command? We get ALL responses
				{
					// Check to see if it is an Ack Nak event returned
					if (e is CIVAckNakEventArgs)
					{
						var ackNakEvent = (CIVAckNakEventArgs)e;
						Log.Debug("In executor received ACK/NAK for command sequence number {SequenceNumber}", ackNakEvent.Command.SequenceNumber);
						// A NAK is returned as false rather than thrown; only timeouts and
						// unexpected data replies become exceptions.
						Boolean result = ackNakEvent.AckNak == CIVAckNakEventArgs.AckNakType.Ack;  // Save the result
						// TrySetResult and TrySetException do nothing once the task has completed,
						// so a late timeout after the answer (or the reverse) does not throw.
						tcs.TrySetResult(result);                                   // We are done, set our result
					}
					else  // It is not an ack/NAK event must be something else
					{
						Log.Information("Received response with data when expecting ACK/NAK for command {SequenceNumber}", e.Command.SequenceNumber);
						tcs.TrySetException(new CIVException("Response with data when expecting ACK/NAK"));
					}
				}
			};

			try
			{
				// Hook the event handler up
				Processor.TimeOutError += TimeoutErrorHandler;
				Processor.ResponseReceived += ResponseReceivedHandler;

				// Send our command
				Processor.SendCommand(command);

				// Wait for our TaskCompletionSource to get signaled (via our handler) then return the result
				return await tcs.Task;
			}
			finally
			{
				// Unhook the event handlers no matter what
				Processor.TimeOutError -= TimeoutErrorHandler;
				Processor.ResponseReceived -= ResponseReceivedHandler;
			}
		}

		/// <summary>
		/// Sends a CI-V command and awaits the CI-V response. This method takes care of the multi-threading
		/// requirements of responding to a CI-V response packet while awaiting the return.
		/// </summary>
		/// <param name="command">CI-V command to send</param>
		/// <returns></returns>
		public async Task<byte[]> ProcessCommandWithDataAsync(CIVCommand command)
		{
			// Creates a task completion source to we can asynchronously wait for the response to our command
			var tcs = new TaskCompletionSource<byte[]>();

			Log.Verbose("Processing command with data returned {SequenceNumber} {Command}", command.SequenceNumber, Utility.FormatByteArray(command.ToByteArray()));

			// Create the closures for our event handlers to pick up our response or errors

			// The timeout error handler - errors with error message is return if one of OUR commmands times out
			EventHandler<CIVEventArgs> TimeoutErrorHandler = (sender, e) =>
			{
				if (e.Command.SequenceNumber != command.SequenceNumber) return;
				Log.Debug("In executor timeout occurred for command {SequenceNumber}", e.Command.SequenceNumber);
				tcs.TrySetException(new TimeoutException("CI-V command timed out " + e.ErrorMessage));
			};

			// Our event handler for a data return event
			// NOTE: We get the data eevnt as regular CIVEvent (because all the commands share the same
			//       delegate). We need to cast the passed event into CIVDataEvent to get the data we need
			//       assuming we cast successfully. If for some reason an ACK/NAK/command is recieved we will not be
			//       able to cast and we set an exception - this should never happen, we sent a command that should have data back
			EventHandler<CIVEventArgs> ResponseReceivedHandler = (sender, e) =>
			{
				// Replies for other sequence numbers are left for the handlers that sent them.
				if (e.Command.SequenceNumber == command.SequenceNumber)             // Is this the response for our command? We get ALL responses
				{
					// Check to see if it is an Data event returned
					if (e is CIVDataEventArgs)
					{
						var dataEvent = (CIVDataEventArgs)e;
						Log.Debug("Received data for command sequence number {SequenceNumber}", dataEvent.Command.SequenceNumber);
						Log.Verbose("{Data}", Utility.FormatByteArray(dataEvent.CIVData.Data.ToArray()));
						// The reply bytes are copied into a new array, so the caller gets its own
						// buffer.
						byte[] result = dataEvent.CIVData.Data.ToArray();			// Save the result
						tcs.TrySetResult(result);                                   // We are done, set our result
					}
					else  // It is not an ack/Data event must be something else
					{
						Log.Information("Response with ACK/NAK when expecting data for command {SequenceNumber}", e.Command.SequenceNumber);
						tcs.TrySetException(new CIVException("Response with ACK/NAK when expecting data"));
					}
				}
			};

			try
			{
				// Hook the event handler up
				Processor.TimeOutError += TimeoutErrorHandler;
				Processor.ResponseReceived += ResponseReceivedHandler;

				// Send our command
				Processor.SendCommand(command);

				// Wait for our TaskCompletionSource to get signaled (via our handler) then return the result
				return await tcs.Task;
			}
			finally
			{
				// Unhook the event handlers no matter what
				Processor.TimeOutError -= TimeoutErrorHandler;
				Processor.ResponseReceived -= ResponseReceivedHandler;
			}
		}

		/// <summary>
		/// Sends a list of CIV Commands and awaits an ACK/NAK response for all. This method takes care of the multi-threading
		/// requirements of responding to a CI-V response packet while awaiting.
		/// </summary>
		/// <param name="commandList">CI-V commands to send</param>
		/// <returns>true or false for ACK/NAK</returns>
		public async Task<Boolean[]> ProcessMultipleAckNakCommandsAsync(List<CIVCommand> commandList, IProgress<int> progress = null, CancellationToken cancellationToken = default(CancellationToken))
		{
			// Creates a task completion source to we can asynchronously wait for the response to our command
			var tcs = new TaskCompletionSource<Boolean[]>();

			Log.Debug("Processing multiple ACK/NAK commands returned");

			// No potential race conditions with the following variables, the only time we alter them is in one
			// delegate handler that will only get called by the comm port thread (i.e. no multi-thread access)
			int completedCount = 0;
			// Results are stored by each command's position in commandList, not by arrival order.
			// resultList[i] always belongs to commandList[i] no matter in what order the
			// acknowledgements come back.
			var resultList = new bool[commandList.Count];

			// Technically we should not receive any events in the cancellation delgate because it is the event that
			// should have canceled us. However, I am including the code just in case we have a timeout or other 
			// event
			// We are in a race condition if we set a timeout and have a cancellation - we could have both
			// responses coming back at once - so if the next delegate runs, tries to cancel, and we are already
			// done it will probably cause a problem. Unlikely but it could happen. Since we don't actually 
			// set a timeout for now not really a big deal

			// Register our cancellation delegate that is called when the cancellation token in our arg list is
			// canceled so we can kill our task completation source and stop waiting for events
			
			var cancellationRegistration = default(CancellationTokenRegistration);
			if (cancellationToken != CancellationToken.None)
			{
				// This runs on the thread that cancels the token. It first tells the processor to
				// drop every command in the batch, then ends the wait with TrySetCanceled, which
				// makes the await throw TaskCanceledException.
				cancellationRegistration = cancellationToken.Register(() =>
				{
					Log.Debug("Cancellation received");
					foreach (var command in commandList)
					{
						Log.Debug("Sending cancellation for command {SequenceNumber}", command.SequenceNumber);
						Processor.CancelCommand(command);
					}
					// Signal any thread waiting for the result and cancel our task
					Log.Verbose("Calling TrySetCancelled()");
					tcs.TrySetCanceled();
				});
			}

			// The timeout error handler - errors with error message is return if one of OUR commmands times out
			EventHandler<CIVEventArgs> TimeoutErrorHandler = (sender, e) =>
			{
				if (FindSequenceNumberPosition(commandList, e.Command.SequenceNumber) == -1) return;
				Log.Debug("Timeout error in ProcessMultipleAckNakCommandsAsync()");

				// Cancel all our commands
				foreach (var command in commandList)
				{
					Log.Verbose("Cancelling command {SequenceNumber}", command.SequenceNumber);
					Processor.CancelCommand(command);
				}
				Log.Debug("In executor timeout occurred for command {SequenceNumber}", e.Command.SequenceNumber);
				tcs.TrySetException(new TimeoutException("CI-V command timed out " + e.ErrorMessage));
			};

			// Our event handler for ACK/NAK
			// NOTE: We get the ack/nak arguements as regular CIVEvent (because all the commands share the same
			//       delegate). We need to cast the passed event into CIVAckNakEvent to get the data we need
			//       assuming we cast successfully. If for some reason a command with data is recieved we will not be
			//       able to cast and we set an exception - this should never happen, we sent a ACK/NAK and we should get an ACK/NAK back
			EventHandler<CIVEventArgs> ResponseReceivedHandler = (sender, e) =>
			{
				// A value of -1 means the response belongs to a command outside this batch, and it
				// is ignored.
				var sequenceNumberPosition = FindSequenceNumberPosition(commandList, e.Command.SequenceNumber);
				if (sequenceNumberPosition != -1)             // Is this the response for our command? We get ALL responses
				{
					// Check to see if it is an Ack Nak event returned
					if (e is CIVAckNakEventArgs)
					{
						var ackNakEvent = (CIVAckNakEventArgs)e;
						Log.Debug("Received response for command sequence {SequenceNumber} {ACKNAK}", ackNakEvent.Command.SequenceNumber, ackNakEvent.AckNak);
						resultList[sequenceNumberPosition] = ackNakEvent.AckNak == CIVAckNakEventArgs.AckNakType.Ack;  // Save the result
						// The task completes only when every command in the list has been
						// answered. A count that never reaches commandList.Count leaves the await
						// waiting until a timeout or cancellation.
						completedCount++;
						if (progress != null)
						{
							// Calculate our percentage. Note we have to multiple by 100 before dividing by the count
							// because of integer division (we would always get zero if we counted commands completed
							// times 100).
							progress.Report(completedCount * 100 / commandList.Count);
						}
						if (completedCount == commandList.Count)            // All done
						{
							Log.Verbose("Completed multiple commands");
							tcs.TrySetResult(resultList);                                   // We are done, set our result
						}
					}
					else  // It is not an ack/NAK event must be something else
					{
						Log.Debug("Received data when expecting ACK/NAK for command {SequenceNumber}", e.Command.SequenceNumber);
						// The first reply of the wrong kind faults the whole batch, even if other
						// results are still pending.
						tcs.TrySetException(new CIVException("Response with data when not expecting any data"));
					}
				}
			};

			try
			{
				// Hook the event handler up
				Processor.TimeOutError += TimeoutErrorHandler;
				Processor.ResponseReceived += ResponseReceivedHandler;

				// Send our commands
				foreach (var command in commandList)
				{
					// All commands are queued back to back without waiting between them; ordering
					// and pacing are left to the processor.
					Processor.SendCommand(command);
				}

				// Wait for our TaskCompletionSource to get signaled (via our handler) then return the result
				return await tcs.Task;
			}
			finally
			{
				// Unhook the event handlers no matter what
				Processor.TimeOutError -= TimeoutErrorHandler;
				Processor.ResponseReceived -= ResponseReceivedHandler;
				cancellationRegistration.Dispose();
			}
		}

		/// <summary>
		/// Sends a list of CI-V commands and awaits all the CI-V responses. This method takes care of the multi-threading
		/// requirements of responding to a CI-V response packet while awaiting the return.
		/// </summary>
		/// <param name="commandList">CI-V commands to send</param>
		/// <returns></returns>
		public async Task<byte[][]> ProcessMultipleCommandsWithDataAsync(List<CIVCommand> commandList, IProgress<int> progress = null, CancellationToken cancellationToken = default(CancellationToken))
		{
			// Creates a task completion source to we can asynchronously wait for the response to our command
			var tcs = new TaskCompletionSource<byte[][]>();

			// No potential race conditions with the following variables, the only time we alter them is in one
			// delegate handler that will only get called by the comm port thread (i.e. no multi-thread access)
			byte[][] resultList = new byte[commandList.Count][];
			int completedCount = 0;

			Log.Debug("Processing multiple commands with data returned");

			// Technically we should not receive any events in the cancellation delgate because it is the event that
			// should have canceled us. However, I am including the code just in case we have a timeout or other 
			// event
			// We are in a race condition if we set a timeout and have a cancellation - we could have both
			// responses coming back at once - so if the next delegate runs, tries to cancel, and we are already
			// done it will probably cause a problem. Unlikely but it could happen. Since we don't actually 
			// set a timeout for now not really a big deal

			// Register our cancellation delegate that is called when the cancellation token in our arg list is
			// canceled so we can kill our task completation source and stop waiting for events
			var cancellationRegistration = default(CancellationTokenRegistration);
			if (cancellationToken != CancellationToken.None)
			{
				cancellationRegistration = cancellationToken.Register(() =>
				{
					Log.Debug("Cancellation received");
					foreach (var command in commandList)
					{
						Log.Debug("Sending cancellation for command {SequenceNumber}", command.SequenceNumber);
						Processor.CancelCommand(command);
					}
					// Signal any thread waiting for the result and cancel our task
					Log.Verbose("Calling TrySetCancelled()");
					tcs.TrySetCanceled();
				});
			}

			// Create the closures for our event handlers to pick up our response or errors

			// The timeout error handler - errors with error message is return if one of OUR commmands times out
			EventHandler<CIVEventArgs> TimeoutErrorHandler = (sender, e) =>
			{
				if (FindSequenceNumberPosition(commandList, e.Command.SequenceNumber) == -1) return;
				// Cancel all our commands
				foreach (var command in commandList)
				{
					Console.WriteLine("Sending cancellation for command " + command.SequenceNumber);
					Processor.CancelCommand(command);
				}
				Log.Debug("Timeout occurred for command {SequenceNumber}", e.Command.SequenceNumber);
				tcs.TrySetException(new TimeoutException("CI-V command timed out " + e.ErrorMessage));
			};

			// Our event handler for a data return event
			// NOTE: We get the data eevnt as regular CIVEvent (because all the commands share the same
			//       delegate). We need to cast the passed event into CIVDataEvent to get the data we need
			//       assuming we cast successfully. If for some reason an ACK/NAK/command is recieved we will not be
			//       able to cast and we set an exception - this should never happen, we sent a command that should have data back
			EventHandler<CIVEventArgs> ResponseReceivedHandler = (sender, e) =>
			{
				var sequenceNumberPosition = FindSequenceNumberPosition(commandList, e.Command.SequenceNumber);
				if (sequenceNumberPosition != -1)             // Is this the response for our command? We get ALL responses
				{
					// Check to see if it is an Data event returned
					if (e is CIVDataEventArgs)
					{
						var dataEvent = (CIVDataEventArgs)e;
						Log.Debug("Response received for command {SequenceNumber}", dataEvent.Command.SequenceNumber);
						Log.Verbose("{Data}", dataEvent.CIVData.ToByteArray());
						// The data bytes are copied, so each slot holds its own array, indexed the
						// same way as commandList.
						resultList[sequenceNumberPosition] = dataEvent.CIVData.Data.ToArray();      // Save the results
						completedCount++;
						if (progress != null)
						{
							// Calculate our percentage. Note we have to multiple by 100 before dividing by the count
							// because of integer division (we would always get zero if we counted commands completed
							// times 100).
							progress.Report(completedCount * 100 / commandList.Count);
						}
						if (completedCount == commandList.Count)            // All done
						{
							tcs.TrySetResult(resultList);                                   // We are done, set our result
						}
					}
					else  // It is not an ack/Data event must be something else
					{
						Log.Debug("Response with ACK/NAK when expecting data for command {SequenceNumber}", e.Command.SequenceNumber);
						tcs.TrySetException(new CIVException("Response with ACK/NAK when expecting data"));
					}
				}
			};

			try
			{
				// Hook the event handler up
				Processor.TimeOutError += TimeoutErrorHandler;
				Processor.ResponseReceived += ResponseReceivedHandler;

				// Send our command
				foreach (var command in commandList)
				{ 
					Log.Debug("Executor: Sending command {SequenceNumber}", command.SequenceNumber);
					Log.Verbose("{Data}", Utility.FormatByteArray(command.ToByteArray()));
					Processor.SendCommand(command);
				}

				// Wait for our TaskCompletionSource to get signaled (via our handler) then return the result
				return await tcs.Task;
			}
			finally
			{
				// Unhook the event handlers no matter what
				Processor.TimeOutError -= TimeoutErrorHandler;
				Processor.ResponseReceived -= ResponseReceivedHandler;
				cancellationRegistration.Dispose();
			}
		}

		private int FindSequenceNumberPosition(List<CIVCommand> commandList, int sequenceNumber)
		{
			// The search is linear and returns the first match. Sequence numbers are unique
			// because they come from the shared counter.
			for (int i=0;i<commandList.Count;i++)

				if (commandList[i].SequenceNumber == sequenceNumber)
				{
					return i;
				}

			return -1;
		}
	}
}
