/*
 * Reads folder settings from the registry and checks that every folder a setting names exists.
 * Only if all of them do, it starts a Watcher and blocks the calling thread until RequestStop
 * signals it, then stops the watcher. Each log line goes both to a folder's own log file and to
 * the master log file, and Watcher log events are routed the same way. Run must be called first,
 * and RequestStop must come from another thread, because Run waits on the event that RequestStop
 * sets.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Configuration.Install;
using System.ServiceProcess;
using TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv;

namespace SylaRio
{
	class Worker
	{
		private string masterLogFile				= "";
		private const bool regCurrentUser				= false;
		private ManualResetEvent mre = new ManualResetEvent(false);
		private Watcher watcher;

		/// <summary>
		/// Returns false for a null or empty path, or for a directory that does not exist at the
		/// moment of the call.
		/// </summary>
		private static bool CheckFolder(string dirname)
		{
			if(	(dirname == null) || 
				(dirname == "")	|| 
				(Directory.Exists(dirname) == false) )
				return false;

			return true;
		}

		public void Run()
		{
			this.masterLogFile	= Settings.GetMasterLogFilename();
			Settings settings	= new Settings(true);
			settings.ReadFromRegistry(	Worker.regCurrentUser);

			// Log
			LogAll(settings, "Service started");

			// Check settings for blanks
			bool RunService = true;

			// Every folder is checked, even after one fails, so each bad setting is logged; a
			// single failure anywhere prevents watching for all folders.
			foreach(FolderItem item in settings.folders)
			{
				if(CheckFolder(item.WatchFolder) == false)
				{
					Log(item, "Error: Invalid watch folder");
					RunService = false;
				}
				if(CheckFolder(item.OutputFolder) == false)
				{
					Log(item, "Error: Invalid output folder");
					RunService = false;
				}
				if(CheckFolder(item.ArchiveFolder) == false)
				{
					Log(item, "Error: Invalid archive folder");
					RunService = false;
				}
				if(CheckFolder(item.ErrorFolder) == false)
				{
					Log(item, "Error: Invalid error folder");
					RunService = false;
				}
			}

			if(RunService)
			{
				// Watch folders
				try
				{
					// Start watching all folders in separate threads
					this.watcher							= new Watcher(settings);
					this.watcher.OnConversionStarted		+= new Watcher.ConversionStartedDelegate(watcher_OnConversionStarted);
					this.watcher.OnConversionEnded			+= new Watcher.ConversionEndedDelegate(watcher_OnConversionEnded);
					this.watcher.OnFilesProgress			+= new Watcher.FilesProgressDelegate(watcher_OnFilesProgress);
					this.watcher.OnPageProgress				+= new Watcher.PagesProgressDelegate(watcher_OnPageProgress);
					this.watcher.OnLog						+= new Watcher.LogDelegate(watcher_OnLog);
					this.watcher.OnStop						+= new Watcher.StopDelegate(watcher_OnStop);
					this.watcher.StartWatching();

					// Block thread until exit event is signaled
					this.mre.Reset();
					// Returns only after RequestStop sets the event; StopWatching then cancels the
					// converter and fires OnStop.
					this.mre.WaitOne();
					this.watcher.StopWatching();
				}
				catch (System.Exception e)
				{
					// Log
					LogAll(settings, "Fatal error: easyPDF could not be initialized");
					// A failure while creating or starting the Watcher is logged to every log, and
					// Run then returns after logging that the service stopped.
					LogAll(settings, e.Message);
				}
			}
			// Log
			LogAll(settings, "Service stopped");
		}

		public void RequestStop()
		{
			this.mre.Set();
		}

		private void watcher_OnLog(FolderItem folder, string filename, prnConversionResult result, string message)
		{
			// The conversion result value is not written; only the file name and the message are.
			Log(folder, string.Format("{0}: {1}", filename, message));
		}

		/// <summary>
		/// The handlers below are subscribed but do nothing, so the Watcher's progress, start, end
		/// and stop events have no effect here.
		/// </summary>
		private void watcher_OnConversionStarted()
		{
		}

		private void watcher_OnConversionEnded()
		{
		}

		private void watcher_OnStop()
		{
		}

		private void watcher_OnFilesProgress(string filename, int fileIndex, int filesCount)
		{
		}

		private void watcher_OnPageProgress(int pageIndex)
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void LogMessage(string filename, string message)
		{
			// Opens and closes the file for every message so other readers can see each line at
			// once; seeking to the end appends rather than overwrites. Synchronized, so the
			// service thread and the timer thread never open a log at the same time.
			using (FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write))
			{
				using (StreamWriter writer = new StreamWriter(fs))
				{
					writer.BaseStream.Seek(0, SeekOrigin.End);
					writer.WriteLine(string.Format("{0} - {1}", DateTime.Now, message));
					writer.Flush();
					writer.Close();
				}
				fs.Close();
			}
		}

		/// <summary>
		/// Writes to the log file of every configured folder, then to the master log.
		/// </summary>
		private void LogAll(Settings settings, string s)
		{
			foreach(FolderItem item in settings.folders)
				LogMessage(item.LogFile, s);

			LogMessage(this.masterLogFile, s);
		}

		/// <summary>
		/// Writes to the log of one folder only, then to the master log.
		/// </summary>
		private void Log(FolderItem folder, string s)
		{
			// Log
			LogMessage(folder.LogFile, s);

			// Log
			LogMessage(this.masterLogFile, s);
		}
	}
}
