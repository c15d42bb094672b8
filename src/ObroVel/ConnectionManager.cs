/*
 * Manages one networked device connection for the IDE: connecting through a chosen local adapter,
 * running, stopping and monitoring the ladder program, and moving projects and configuration to
 * and from the device. A periodic multimedia timer, started by a successful Connect, calls
 * UpdateStatus on each tick. That method polls device status and decodes the returned update
 * records into register values, which go into both a per-tick dictionary and the shared
 * globalRegisters, then raises OnStatusUpdated. Monitoring shortens the poll period from 100 ms to
 * 25 ms. It ends either through the caller or when the device does not report monitor mode within
 * about five seconds, and a poll that finds the device offline calls Disconnect, which stops the
 * timer before releasing the link.
 */
using Multimedia;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ObroVel
{
	public class ConnectionManager : TelvoTix.ConnectionManager
	{
		/// <summary>
		/// Periodic timer whose ticks drive UpdateStatus; its period is the poll interval.
		/// </summary>
		private Multimedia.Timer timer = new Multimedia.Timer();
		private IPAddress deviceIP;
		private bool online;
		private bool monitoring;
		private bool resetMonitoring;
		private Device.HWInfo deviceHardware = Device.HWInfo.Default;
		private Device.Status deviceStatus = Device.Status.Empty;
		private string programDate = new DateTime(0).ToString();
		private string programChecksum = "";
		/// <summary>
		/// Holds the barcode text copied from the device's barcode words, two characters per word,
		/// so its 40 slots match the 20 word addresses 0x3C to 0x4F decoded in UpdateStatus.
		/// </summary>
		private char[] barcode = new char[40];
		/// <summary>
		/// Number of valid characters in barcode, taken from the word at address 0x38;
		/// DeviceBarcode returns only this many.
		/// </summary>
		private int barcodeLength;
		private bool barcodeChanged;
		/// <summary>
		/// Ticks left before UpdateStatus may end monitoring because the device is not in monitor
		/// mode; MonitorProgram sets it to 5000 divided by the poll interval.
		/// </summary>
		private int monitorTimeoutDelay;
		/// <summary>
		/// Runtime error last reported by the device. While it is set, further exception records
		/// are not shown, and RunProgram offers it to the user to clear before running.
		/// </summary>
		private Exception runtimeException;
		/// <summary>
		/// The static initializer runs the constructor while Instance is still null, so this object
		/// is the only one the constructor lets through.
		/// </summary>
		private static ConnectionManager instance = new ConnectionManager();

		public static ConnectionManager Instance
		{
			get
			{
				return instance;
			}
		}
		public override Exception RuntimeError
		{
			get
			{
				return runtimeException;
			}
		}
		public override Multimedia.Timer UpdateTimer
		{
			get
			{
				return timer;
			}
		}
		public override List<IPAddress> NetworkAdapters
		{
			get
			{
				// Adapters are searched for only while the list is empty, so the first read fills
				// it and later reads reuse it.
				if ( networkAdapters.Count == 0 )
					TelvoTix.ConnectionManager.FindNetworkAdapters();
				return networkAdapters;
			}
		}
		public override IPAddress SelectedAdapter
		{
			get
			{
				return selectedAdapter;
			}
			set
			{
				selectedAdapter = value;
			}
		}
		public override string ConnectionTarget
		{
			get
			{
				if ( deviceIP != null )
					return deviceIP.ToString();
				else
					return "";
			}
		}
		public override bool Connected
		{
			get
			{
				return deviceIP != null;
			}
		}
		public override bool Online
		{
			get
			{
				return online;
			}
		}
		public override bool Monitoring
		{
			get
			{
				return monitoring;
			}
		}
		public override int PollInterval
		{
			get
			{
				return UpdateTimer.Period;
			}
			set
			{
				// A running timer is stopped and restarted around the change, so the new period
				// applies from a fresh start; an idle timer just stores it.
				if ( UpdateTimer.IsRunning )
				{
					UpdateTimer.Stop();
					UpdateTimer.Period = value;
					UpdateTimer.Start();
				}
				else
					UpdateTimer.Period = value;
			}
		}
		public byte DeviceID
		{
			get
			{
				return deviceIP != null ? deviceIP.GetAddressBytes()[ 3 ] : (byte) 0x00;
			}
		}
		public UInt32 DeviceIP
		{
			get
			{
				return (UInt32) ( deviceIP?.Address ?? 0 );
			}
		}
		public Device.HWInfo DeviceHardware
		{
			get
			{
				return deviceHardware;
			}
		}
		public Device.Status DeviceStatus
		{
			get
			{
				return deviceStatus;
			}
		}
		public override string TargetChecksum
		{
			get
			{
				return programChecksum;
			}
		}
		public string DeviceProgramDate
		{
			get
			{
				return programDate;
			}
		}
		public string DeviceBarcode
		{
			get
			{
				// Only the first barcodeLength characters are returned; slots beyond that keep
				// older characters but stay hidden.
				return new string( this.barcode, 0, this.barcodeLength );
			}
		}
		public bool DeviceBarcodeChanged
		{
			get
			{
				// True only for the poll in which the length word changed, because UpdateStatus
				// clears the flag at the start of every tick.
				return this.barcodeChanged;
			}
		}




		/// <summary>
		/// Sets the default 100 ms periodic polling and wires each tick to UpdateStatus; the timer
		/// is not started until a connection succeeds.
		/// </summary>
		ConnectionManager()
		{
			if ( ConnectionManager.Instance != null )
				throw new Exception( "Cannot have more than one instance" );

			this.timer.Mode = TimerMode.Periodic;
			this.timer.Resolution = 5;
			this.timer.Period = 100;
			this.timer.Tick += this.UpdateStatus;
		}

		/// <summary>
		/// Returns true only when the address parses and the device link reports result 0. The IDE
		/// environment stays locked for the whole attempt and is unlocked on each return path;
		/// polling starts only after the unlock and after the OnConnect handlers have run.
		/// </summary>
		public override bool Connect( String address )
		{
			TelvoTix.IDE.LockEnvironment( true , this );

			// When parsing fails, TryParse leaves deviceIP null, so Connected stays false.
			if ( !IPAddress.TryParse( address , out this.deviceIP ) )
			{
				TelvoTix.IDE.LockEnvironment( false , this );
				return false;
			}

			if ( selectedAdapter == null )
			{
				this.deviceIP = null;
				TelvoTix.IDE.LockEnvironment( false , this );
				return false;
			}

			// The call fills deviceHardware, which the next line turns into compiler parameters
			// even when the connection result is a failure.
			int result = Device.s3gConnect( selectedAdapter , this.deviceIP , (UInt32) this.PollInterval , ref this.deviceHardware );
			Compiler.Instance.Parameters = new CompilerParameters( this.deviceHardware );

			// A result of 60000 is still a failure below; the user is only told about it first.
			if ( result == 60000 )
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , "Unsupported hardware version detected. Update to the latest version of this software." );

			bool success = result == 0;
			// A failed attempt leaves no target, and no poll of an earlier connection goes on.
			if ( !success )
			{
				this.UpdateTimer.Stop();
				this.deviceIP = null;
			}

			if ( OnConnect != null )
				OnConnect( success );

			TelvoTix.IDE.LockEnvironment( false , this );

			if ( success )
			{
				// Clearing the stored runtime error means exception records from the new session
				// are shown again.
				this.runtimeException = null;
				this.UpdateTimer.Start();
			}

			return success;
		}

		/// <summary>
		/// Does nothing when already disconnected. The timer is stopped first so no tick polls
		/// while the link is torn down, and monitoring is turned off while the device is still
		/// counted as connected.
		/// </summary>
		public override void Disconnect()
		{
			if ( !this.Connected )
				return;

			this.UpdateTimer.Stop();
			this.MonitorProgram( "" , false );

			this.programChecksum = "";
			this.programDate = "";

			Device.s3gDisconnect();

			this.deviceIP = null;

			this.online = false;

			if ( OnDisconnect != null )
				OnDisconnect( true );
			// The status is reset only after the OnDisconnect handlers run, so they still see the
			// last polled status.
			this.deviceStatus = new Device.Status();
		}

		public override Object GetConfiguration()
		{
			if ( !this.Connected )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
				return null;
			}

			Device.Config config;

			// Returns the configuration boxed as an object, or null when the device call reports a
			// nonzero result.
			int result = Device.GetConfiguration( SelectedAdapter , this.DeviceID , out config , true );

			if ( result != 0 )
				return null;

			return config;
		}

		public override bool SetConfiguration( Object configData )
		{
			// A non-Config argument returns false without contacting the device; no connection
			// check is made here.
			return (configData is Device.Config?) && Device.SetConfiguration( SelectedAdapter , DeviceID , (Device.Config) configData );
		}

		/// <summary>
		/// Refuses to start while the device is in Remote I/O mode. A pending runtime error is
		/// offered to the user first; when it is cleared, the half-second wait comes before the run
		/// command, and when it is not, the run still goes ahead.
		/// </summary>
		public override bool RunProgram( string programName )
		{
			if ( !this.Connected )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
				return false;
			}

			if ( deviceStatus.RemoteIO )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , new Exception( "Device is in Remote I/O Mode" ) );
				return false;
			}

			if ( this.runtimeException != null && ClearCurrentException() )
				Thread.Sleep( 500 );

			if ( this.deviceIP == null )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC );
				return false;
			}

			// A result of 200 gets its own message; any other nonzero result is a generic run
			// failure. In both cases OnLadderRunChanged is not raised.
			int result = Device.s3gSetLadderRun( SelectedAdapter , this.deviceIP , true );

			if ( result == 200 )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , "Ladder Download Error.\n\nDevice missing activation: Arm Enable" );
				return false;
			}
			else if ( result != 0 )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_LADDER_RUN );
				return false;
			}


			if ( OnLadderRunChanged != null )
				OnLadderRunChanged( programName , true );
			return true;
		}

		public override bool StopProgram( string programName )
		{
			if ( !this.Connected )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
				return false;
			}

			// Monitoring is ended before the stop command, which also puts the poll interval back
			// to 100 ms.
			this.MonitorProgram( "" , false );

			if ( this.deviceIP == null )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC );
				return false;
			}

			if ( Device.s3gSetLadderRun( SelectedAdapter , this.deviceIP , false ) != 0 )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_LADDER_STOP );
				return false;
			}


			if ( OnLadderRunChanged != null )
				OnLadderRunChanged( programName , false );
			return true;
		}

		/// <summary>
		/// Reads the project from the device into a fixed buffer, parses it as project XML and
		/// saves it as the project name plus ".ldr" in directoryPath. Returns true after a save,
		/// and also when the user declines to overwrite an existing file; every other path leaves
		/// result nonzero.
		/// </summary>
		public override bool UploadProject( string directoryPath )
		{
			if ( !this.Connected )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
				return false;
			}

			string uploadedProjectBuffer = "";
			int result = 0;

			//----- download from device -----
			byte[] buffer = new byte[ 131122 ];
			result = Device.s3gUploadFile( buffer );
			uploadedProjectBuffer = Encoding.ASCII.GetString( buffer );

			if ( result == 20000 )
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , "ERROR: Could not upload data from device" );
			else
			{
				// From here result stays 40000, meaning failure, unless a branch below resets it
				// to 0.
				result = 40000;

				//----- create a project object with the uploaded data -----
				Exception loadProjectError = null;
				TelvoTix_Project uploadedProject = TelvoTix.FileManager.LoadXMLText( uploadedProjectBuffer , ref loadProjectError );

				//----- See if project object is properly created -----
				if ( uploadedProject == null )
				{
					//----- Catch the error -----
					if ( loadProjectError != null )
						TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , loadProjectError );
					else
						TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , "ERROR: Uploaded project was not in the correct file format" );

					//----- for Debugging -----
					if ( TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.REQUEST_MISC , "Would you like to save the file to disk anyway for debugging?" ) == DialogResult.Yes )
					{
						string failedUploadPath = directoryPath + @"\FailedUpload";

						// Picks the first free name: with FailedUpload.ldr and FailedUpload1.ldr
						// present, counter stops at 2 and the file becomes FailedUpload2.ldr.
						int counter = 1;
						if ( System.IO.File.Exists( failedUploadPath + ".ldr" ) )
						{
							while ( System.IO.File.Exists( failedUploadPath + counter + ".ldr" ) ) counter++;
							failedUploadPath += counter;
						}
						failedUploadPath += ".ldr";

						if ( TelvoTix.FileManager.SaveXMLText( failedUploadPath , uploadedProjectBuffer ) )
							TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.INFO_MISC , "DEBUG File created at:\n\n" + failedUploadPath + "\n\nPlease send this file to support@vendor.example for correction" );
					}
				}
				else
				{
					// This path is used for the overwrite check, messages and the event;
					// SaveXMLFile is given the directory and the project object.
					String uploadedFilePath = directoryPath + "\\" + uploadedProject.Name + ".ldr";

					//----- the project name must be a plain file name inside the target directory -----
					if ( !IsPlainFileName( uploadedProject.Name ) )
						TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , "ERROR: Uploaded project name is not a valid file name" );
					//----- make sure it won't overwrite an existing file -----
					else if ( System.IO.File.Exists( uploadedFilePath ) && TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.REQUEST_FILE_OVERWRITE , uploadedFilePath ) == DialogResult.No )
						result = 0;
					else if ( TelvoTix.FileManager.SaveXMLFile( directoryPath , uploadedProject ) == false )
						TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , "ERROR: Could not open the target file for writing.\n\n" + uploadedFilePath );
					else
					{
						result = 0;
						OnUploadProject?.Invoke( uploadedFilePath );
					}
				}
			}

			return result == 0;
		}

		/// <summary>
		/// On success, clears the stored runtime error and warns when the project uses features the
		/// device cannot run. The feature set is read from the tag of the first ladder program,
		/// which is expected to hold a HashSet of ActivatedFeature.
		/// </summary>
		public override bool DownloadProject( TelvoTix_Project project )
		{
			if ( !this.Connected )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
				return false;
			}

			bool success = Device.DownloadProject( project , true );

			if ( success )
			{
				this.runtimeException = null;

				HashSet<ActivatedFeature> activatedFeatures = project.LadderLibrary.Programs[ 0 ].tag as HashSet<ActivatedFeature>;

				string warning = "";

				if ( activatedFeatures.Contains( ActivatedFeature.Extended_Lookup ) && !this.deviceStatus.ExtendedFeatureActivation )
				{
					warning += "- Extended Barcode Lookup\n";

					// The firmware hint is only added alongside the Extended Barcode Lookup line;
					// at version 7.1 both lines appear, at 7.2 only the first.
					if ( this.DeviceHardware.FirmwareVersion < 7.15f )
						warning += "- Upgrade to firmware 7.15 or greater";
				}

				if ( !string.IsNullOrEmpty( warning ) )
					TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.WARNING_MISC , "Downloaded Project has some features that are unsupported because the ObroVel Device lacks the required activation or firmware version.\n\n" + warning );
			}

			return success;
		}

		/// <summary>
		/// Asking for the state already in effect returns true at once with no event. Turning
		/// monitoring on requires a connection, an active project with exactly one ladder program,
		/// no Remote I/O mode, a compiled ladder and a matching device checksum, and a download is
		/// offered when the checksum differs. Turning it off has no preconditions.
		/// </summary>
		public override bool MonitorProgram( String programName , bool monitor )
		{
			if ( monitor == this.monitoring )
				return true;

			if ( monitor )
			{
				if ( !this.Connected )
				{
					TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
					return false;
				}

				if ( TelvoTix.FileManager.ActiveProject == null )
				{
					TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , new Exception( "This action requires an active Superlogic project" ) );
					return false;
				}

				if ( TelvoTix.FileManager.ActiveProject.LadderLibrary.Programs.Length != 1 )
				{
					TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , new Exception( "This action requires an active Superlogic project with only one ladder program" ) );
					return false;
				}

				if ( deviceStatus.RemoteIO )
				{
					TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , new Exception( "Device is in Remote I/O Mode" ) );
					return false;
				}

				//----- Make sure our ladder is compiled -----
				XMLLadderProgram ladderProgram = TelvoTix.FileManager.ActiveProject.LadderLibrary.Programs[ 0 ];
				// Compiling is attempted only when the ladder is not marked compiled; a null
				// result from the compiler counts as failure.
				if ( !ladderProgram.compiled && Compiler.Instance.Compile( ladderProgram , TelvoTix.FileManager.ActiveProject ) == null )
				{
					TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_LADDER_LOAD , new Exception( "Ladder program compile error." ) );
					return false;
				}

				// The device checksum compared here is the one from the most recent poll.
				if ( !this.CompareProgramChecksum( ladderProgram.Checksum ) )   // if the checksums do not match, then we need to re-download the project
				{
					if ( TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.REQUEST_DOWNLOAD_PROJECT , new Exception( "Ladder Checksum Mismatch. " ) ) == DialogResult.No )
						return false;

					if ( !DownloadProject( TelvoTix.FileManager.ActiveProject ) ) // failed to download
						return false;
				}

				// Clearing the register cache and barcode makes later polls rebuild them from
				// fresh device updates, with no values from before monitoring mixed in.
				this.globalRegisters.Clear();
				Array.Clear( barcode , 0 , barcode.Length );
				this.barcodeLength = 0;
				this.barcodeChanged = false;
			}

			if ( OnMonitorChanged != null )
				OnMonitorChanged( programName , monitor );
			// This holds for both directions: 25 ms while monitoring and 100 ms otherwise. The
			// timeout becomes 200 or 50 ticks, about five seconds either way.
			this.PollInterval = monitor ? 25 : 100;
			this.monitoring = monitor;
			this.monitorTimeoutDelay = 5000 / this.PollInterval;
			// RunProgram's result is not checked, so monitoring stays on even if the run command
			// fails.
			if ( monitor )
				this.RunProgram( "" );
			return true;
		}

		public override bool CompareProgramChecksum( int checksum )
		{
			if ( !this.Connected )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
				return false;
			}

			// When not connected this returns false, the same answer as a mismatch, apart from the
			// notice shown to the user.
			return ( checksum == deviceStatus.programChecksum );
		}

		public override bool SetRegister( FileType fileType , int index , Double value )
		{
			// An unmapped file type throws instead of returning false.
			if ( !Device.firmwareFileTypes.ContainsKey( fileType ) )
				throw new Exception( "File Type not supported" );

			Console.WriteLine( "SetRegister: " + Device.firmwareFileTypes[ fileType ] + "[" + index + "]=" + value );
			// The index is sent as a byte, so only its low eight bits reach the device and callers
			// must keep it within 0 to 255. Success means a device result of 0.
			return Device.s3gSetRegister( (byte) Device.firmwareFileTypes[ fileType ] , (byte) index , value ) == 0;
		}

		public override bool ActivateFeature( int feature , String key )
		{
			if ( !this.Connected )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
				return false;
			}

			return Device.ActivateFeature( SelectedAdapter , this.DeviceID , feature , key );
		}

		/// <summary>
		/// Runs on each timer tick. It polls status and refreshes the shown checksum and date when
		/// the program date changes. It then ends monitoring once the grace period has passed
		/// without monitor mode, disconnects when the poll reports the device offline, and
		/// otherwise decodes the update buffer. OnStatusUpdated is raised only while online, with
		/// null register values when the poll returned no updates.
		/// </summary>
		public override void UpdateStatus( object sender , EventArgs e )
		{
			if ( !this.Connected )
			{
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_CONNECTION_REQUIRED );
				return;
			}

			Dictionary<uint , object> registerValues = null;

			this.barcodeChanged = false;

			Device.Status oldStatus = this.deviceStatus;
			int bufferLength = Device.s3gMonitorStatus( ref this.deviceStatus , Monitoring );
			// A negative length from the poll means offline; zero means online with nothing to
			// decode.
			this.online = bufferLength >= 0;

			if ( oldStatus.programDate != this.deviceStatus.programDate )
			{
				// The checksum is shown as uppercase hexadecimal, so 255 reads "FF"; a checksum of
				// 0 shows the date as "--".
				this.programChecksum = String.Format( "{0:x}" , this.deviceStatus.programChecksum ).ToUpper();
				if ( this.deviceStatus.programChecksum == 0 )
					this.programDate = "--";
				else
				{
					// programDate is a count of seconds added to the 1970 epoch taken as local
					// time, then shown as a short date and short time.
					DateTime displayDate = ( new DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , DateTimeKind.Local ) ).AddSeconds( this.deviceStatus.programDate );
					this.programDate = displayDate.ToShortDateString() + " " + displayDate.ToShortTimeString();
				}
			}

			// The counter stops at zero, so once the grace period has passed the check below runs
			// on every tick.
			if ( this.monitorTimeoutDelay > 0 )
				this.monitorTimeoutDelay--;
			if ( this.monitorTimeoutDelay == 0 && this.monitoring && !deviceStatus.MonitorMode )
			{
				this.MonitorProgram( "" , false );
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.WARNING_MISC , new Exception( "Monitoring Disabled by ObroVel Device" ) );
			}


			if ( !this.online )
			{
				// Disconnect stops the timer, so no further ticks follow this one.
				this.Disconnect();
				TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_MISC , new Exception( "The ObroVel Device is offline" ) );
			}
			else if ( bufferLength > 0 )    //both queries should return 0 if offline
			{
				registerValues = new Dictionary<uint , object>();

				int index = 0;
				Device.FirmwareFile fileType = (Device.FirmwareFile) 0;
				byte endAddress = 0;
				UInt32 address = 0;

				// Each record is a file type byte and an end address byte, followed by a payload
				// whose size depends on the type; index moves past both header bytes here and past
				// the payload in ConvertBytes.
				while ( index < bufferLength )
				{
					//get the record
					fileType = (Device.FirmwareFile) this.deviceStatus.updates[ index++ ];
					endAddress = this.deviceStatus.updates[ index++ ];

					FileType applicationFileType;
					// A file type with no application mapping, such as a runtime exception, keys no
					// register, but its payload is still read below, so the next record starts
					// after it.
					Device.applicationFileTypes.TryGetValue( fileType , out applicationFileType );

					// The key puts the application file type in the high byte and the end address
					// in the low byte; type 3 with end address 0x10 gives 0x0310.
					address = ( (UInt32) ( (byte) applicationFileType ) ) << 8 | endAddress;

					switch ( fileType )
					{
						case Device.FirmwareFile.IN:
						{
							byte @in = 0;
							ConvertBytes( ref @in , this.deviceStatus.updates , ref index );
							Console.WriteLine( "UPDATE: " + fileType + ":" + endAddress + "-" + ( endAddress + sizeof( byte ) * 8 - 1 ) + " = " + Convert.ToString( @in , 2 ) );

							// Each byte fans out to eight bit keys, address through address + 7,
							// with bit 0 going to the lowest key; the same holds for the three bit
							// cases below.
							for ( int i = 0 ; i < ( sizeof( byte ) * 8 ) ; i++ )
								this.UpdateRegisterValue( registerValues , address + (uint) i , ( @in & ( 1 << i ) ) != 0 );
							break;
						}
						case Device.FirmwareFile.OUT:
						{
							byte @out = 0;
							ConvertBytes( ref @out , this.deviceStatus.updates , ref index );
							Console.WriteLine( "UPDATE: " + fileType + ":" + endAddress + "-" + ( endAddress + sizeof( byte ) * 8 - 1 ) + " = " + Convert.ToString( @out , 2 ) );

							for ( int i = 0 ; i < ( sizeof( byte ) * 8 ) ; i++ )
								this.UpdateRegisterValue( registerValues , address + (uint) i , ( @out & ( 1 << i ) ) != 0 );
							break;
						}
						case Device.FirmwareFile.BIN:
						{
							byte bin = 0;
							ConvertBytes( ref bin , this.deviceStatus.updates , ref index );

							for ( int i = 0 ; i < ( sizeof( byte ) * 8 ) ; i++ )
								this.UpdateRegisterValue( registerValues , address + (uint) i , ( bin & ( 1 << i ) ) != 0 );
							break;
						}
						case Device.FirmwareFile.CB:
						{
							byte cb = 0;
							ConvertBytes( ref cb , this.deviceStatus.updates , ref index );

							for ( int i = 0 ; i < ( sizeof( byte ) * 8 ) ; i++ )
								this.UpdateRegisterValue( registerValues , address + (uint) i , ( cb & ( 1 << i ) ) != 0 );
							break;
						}
						case Device.FirmwareFile.REG:
						{
							int reg = 0;
							ConvertBytes( ref reg , this.deviceStatus.updates , ref index );
							this.UpdateRegisterValue( registerValues , address , reg );
							break;
						}
						case Device.FirmwareFile.CW:
						{
							UInt16 cw = 0;
							ConvertBytes( ref cw , this.deviceStatus.updates , ref index );
							this.UpdateRegisterValue( registerValues , address , (int) cw );

							//----- update the internal project's remote barcode length tracker -----
							if ( endAddress == 0x38 )
							{
								// barcodeChanged is set only when the new length differs from the
								// stored one.
								if ( this.barcodeLength != cw )
									barcodeChanged = true;
								this.barcodeLength = cw;
							}

							//----- handle the barcode buffer update when its words are included in the update -----
							if ( endAddress >= 0x3C && endAddress < 0x50 )
							{
								// Each word holds two characters, low byte first; word 0x3C fills
								// slots 0 and 1, and word 0x4F fills slots 38 and 39, the end of
								// the 40-character array.
								int offset = ( endAddress - 0x3C ) * 2;

								this.barcode[ offset ] = (char) ( ( (byte) cw ) & 0xFF );
								this.barcode[ offset + 1 ] = (char) ( ( (byte) ( cw >> 8 ) ) & 0xFF );
							}
							break;
						}
						case Device.FirmwareFile.FLT:
						{
							float flt = 0;
							ConvertBytes( ref flt , this.deviceStatus.updates , ref index );
							this.UpdateRegisterValue( registerValues , address , flt );
							break;
						}
						case Device.FirmwareFile.TMR:
						case Device.FirmwareFile.CNT:
						{
							byte endBit = 0;
							ConvertBytes( ref endBit , this.deviceStatus.updates , ref index );
							int accum = 0;
							ConvertBytes( ref accum , this.deviceStatus.updates , ref index );

							//----- This check is necessary because if a counter changes from 1s to 0.1s, there will be an update to second Timer/Counter for the bits which would over-write old values -----
							LadderTCData tcData = new LadderTCData();
							// Starting from the stored entry lets a status update keep the preset
							// from an earlier preset record, and the preset case below likewise
							// keeps the accumulator and status bits.
							if ( globalRegisters.ContainsKey( address ) )
								tcData = (LadderTCData) globalRegisters[ address ];

							tcData.statusBits = endBit;
							tcData.Accum = accum;

							if ( endAddress == 0 )
								Console.WriteLine( tcData.ToString() );

							this.UpdateRegisterValue( registerValues , address , tcData );

							break;
						}
						case Device.FirmwareFile.TMRpreset:
						case Device.FirmwareFile.CNTpreset:
						{
							int preset = 0;
							ConvertBytes( ref preset , this.deviceStatus.updates , ref index );

							LadderTCData tcData = new LadderTCData();
							if ( globalRegisters.ContainsKey( address ) )
								tcData = (LadderTCData) globalRegisters[ address ];

							tcData.Preset = preset;

							this.UpdateRegisterValue( registerValues , address , tcData );
							break;
						}
						case Device.FirmwareFile.EXCEPTION:
						{
							Device.ExceptionData exceptionData = new Device.ExceptionData();
							ConvertBytes( ref exceptionData , this.deviceStatus.updates , ref index );

							// A new exception is shown only when none is pending; while the user
							// leaves one uncleared, later exception records are read but ignored.
							if ( this.runtimeException == null )
								this.DisplayException( exceptionData );

							break;
						}
					}
				}
			}

			if ( this.Online )
				OnStatusUpdated?.Invoke( online , registerValues );
		}

		/// <summary>
		/// Stops and disposes the poll timer, after which the single instance can no longer poll.
		/// </summary>
		public override void Dispose()
		{
			this.UpdateTimer.Stop();
			this.UpdateTimer.Dispose();
		}

		/// <summary>
		/// A name containing any invalid file name character, or equal to "." or "..", is rejected.
		/// The name therefore cannot carry directory separators or name the current or parent
		/// directory when joined to directoryPath.
		/// </summary>
		private static bool IsPlainFileName( string name )
		{
			if ( string.IsNullOrEmpty( name ) )
				return true;

			return name.IndexOfAny( System.IO.Path.GetInvalidFileNameChars() ) < 0 && name != "." && name != "..";
		}

		/// <summary>
		/// Copies Marshal.SizeOf(obj) bytes, starting at bufferIndex, into unmanaged memory and
		/// marshals them back as the runtime type of obj in the machine's native layout. The obj
		/// argument must be a non-null value, since its size decides how many bytes are read; an
		/// int reads four bytes and moves bufferIndex from 10 to 14. The unmanaged block is freed
		/// even when the copy throws, and the index advances only after a successful read.
		/// </summary>
		private static void ConvertBytes<T>( ref T obj , byte[] buffer , ref int bufferIndex )
		{
			int size = Marshal.SizeOf( obj );

			IntPtr ptr = Marshal.AllocHGlobal( size );
			try
			{
				Marshal.Copy( buffer , bufferIndex , ptr , size );

				obj = (T) Marshal.PtrToStructure( ptr , obj.GetType() );
			}
			finally
			{
				Marshal.FreeHGlobal( ptr );
			}
			bufferIndex += size;
		}

		/// <summary>
		/// Adds or overwrites the value in the given dictionary and mirrors it into
		/// globalRegisters, which thus holds the latest value for every key seen since it was last
		/// cleared. The reference check skips the mirror when the caller passes globalRegisters
		/// itself.
		/// </summary>
		private void UpdateRegisterValue( Dictionary<uint , object> registers , uint index , object value )
		{
			if ( !registers.ContainsKey( index ) )
				registers.Add( index , value );
			else
				registers[ index ] = value;

			//----- if we aren't referencing the globalRegisters already in this method -----
			if ( registers != this.globalRegisters )
			{
				if ( !globalRegisters.ContainsKey( index ) )
					globalRegisters.Add( index , value );
				else
					globalRegisters[ index ] = value;
			}
		}

		/// <summary>
		/// Types that contain every bit of the mask become a LadderProgramException, and all others
		/// a FirmwareException. The user is asked at once whether to clear it, and the half-second
		/// pause follows whether or not they agree.
		/// </summary>
		private void DisplayException( Device.ExceptionData exceptionData )
		{
			//----- Exception only thrown if it comes as a result of a ladder program -----
			if ( ( exceptionData.type & 0xB12C0000 ) == 0xB12C0000 )
				this.runtimeException = new LadderProgramException( exceptionData );
			else
				this.runtimeException = new FirmwareException( exceptionData );

			ClearCurrentException();

			Thread.Sleep( 500 );
		}

		/// <summary>
		/// Returns true when nothing is pending, or when the user accepts and the device error is
		/// cleared. Returns false, keeping the error stored, when the user declines.
		/// </summary>
		private bool ClearCurrentException()
		{
			if ( this.runtimeException != null )
			{
				if ( TelvoTix.IDE.NotifyUser( TelvoTix.NotifyType.ERROR_EXCEPTION , this.runtimeException ) == DialogResult.Yes )
				{
					Device.s3gClearRuntimeError();
					this.runtimeException = null;
					return true;
				}

				return false;
			}

			return true;
		}



	}
}
