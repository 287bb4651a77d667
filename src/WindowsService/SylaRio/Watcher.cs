using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;
using TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv;

namespace SylaRio
{
	class Watcher
	{
		private const int watchIntervalMilliseconds = 5*1000;

		// Watch timer
		private Timer timer;
		private bool stopped		= false;
		private bool onStopCalled	= false;

		// Current vars
		private Converter converter;
		private Settings settings;
		private FolderItem currFolder;

		// CTOR
		public Watcher(Settings settings)
		{
			this.settings				= settings;
			// Subscribed here, so converter messages and page progress arrive only through this
			// Watcher's events.
			this.converter				= new Converter(settings, true, 37);
			this.converter.OnPageProgress			+= new Converter.PagesProgressDelegate(converter_OnPageProgress);
			this.converter.OnLog					+= new Converter.LogDelegate(converter_OnLog);
			// Created disarmed (due Infinite); nothing is scanned until StartWatching.
			this.timer					= new Timer(new TimerCallback(this.timer_Tick), null, Timeout.Infinite, watchIntervalMilliseconds);
		}

		// Delegates
		//	-	Define
		public delegate void ConversionStartedDelegate();
		public delegate void ConversionEndedDelegate();
		public delegate void FilesProgressDelegate(string filename, int fileIndex, int filesCount);
		public delegate void PagesProgressDelegate(int pageIndex);
		public delegate void StopDelegate();
		public delegate void LogDelegate(FolderItem folder, string filename, prnConversionResult result, string message);

		//	-	Add handlers
		private event ConversionStartedDelegate OnConversionStartedHandler;
		private event ConversionEndedDelegate OnConversionEndedHandler;
		private event FilesProgressDelegate OnFilesProgressHandler;
		private event PagesProgressDelegate OnPageProgressHandler;
		private event LogDelegate OnLogHandler;
		private event StopDelegate OnStopHandler;

		// Events
		public event ConversionStartedDelegate OnConversionStarted 
		{
			// Synchronized accessors lock on this instance, so concurrent subscribers do not lose
			// one another's handlers.
			[MethodImpl(MethodImplOptions.Synchronized)] add { OnConversionStartedHandler+= value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { OnConversionStartedHandler-= value; }
		}

		public event ConversionEndedDelegate OnConversionEnded 
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { OnConversionEndedHandler+= value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { OnConversionEndedHandler-= value; }
		}

		public event FilesProgressDelegate OnFilesProgress 
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { OnFilesProgressHandler+= value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { OnFilesProgressHandler-= value; }
		}

		public event PagesProgressDelegate OnPageProgress 
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { OnPageProgressHandler+= value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { OnPageProgressHandler-= value; }
		}

		public event LogDelegate OnLog
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { OnLogHandler+= value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { OnLogHandler-= value; }
		}

		public event StopDelegate OnStop
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { OnStopHandler+= value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { OnStopHandler-= value; }
		}

		#region Converter events
		private void converter_OnPageProgress(int pageIndex)
		{
			// Call handler
			if(OnPageProgressHandler != null)
				this.OnPageProgressHandler(pageIndex);
		}

		private void converter_OnLog(string filename, prnConversionResult result, string message)
		{
			// Call handler
			if(OnLogHandler != null)
				this.OnLogHandler(this.currFolder, filename, result, message);
		}
		#endregion

		#region Watch logic

		// Watch iteration
		private bool WatchIteration(FolderItem folder)
		{
			// Recorded before any check so converter_OnLog can tag converter messages with the
			// folder in progress.
			this.currFolder = folder;

			// Cancelled
			if(this.stopped == true)
				return false;

			// Scan folder for input files
			string[] filesArray = Watcher.GetFilesInDirectory(folder.WatchFolder);
			if((filesArray == null) || (filesArray.Length == 0))
				return false;

			// Call handler
			if(OnConversionStartedHandler != null)
				this.OnConversionStartedHandler();

			// For each file
			int currfile = 0;
			HashSet<string> outputFilenames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach(string inputFilename in filesArray)
			{
				// Inform progress
				if(this.OnFilesProgressHandler != null)
				{
					this.OnFilesProgressHandler(inputFilename, currfile, filesArray.Length);
				}

				// Cancelled
				if(this.stopped == true)
					break;

				// Convert file; files of this folder that share a base name (other extension or
				// subfolder) get numbered outputs, so none overwrites another
				string outputFilename = Path.Combine(folder.OutputFolder, string.Format("{0}.pdf", Path.GetFileNameWithoutExtension(inputFilename)));
				for(int copy = 2; outputFilenames.Contains(outputFilename); copy++)
					outputFilename = Path.Combine(folder.OutputFolder, string.Format("{0} ({1}).pdf", Path.GetFileNameWithoutExtension(inputFilename), copy));
				outputFilenames.Add(outputFilename);
				bool conversionOK = this.converter.ConvertOneDoc(inputFilename, outputFilename);
				// The source is always moved out of the watch folder, to the archive folder on
				// success or the error folder on failure, so the next scan does not pick it up
				// again; the folder checked is the one it goes to.
				string targetFolder = conversionOK? folder.ArchiveFolder: folder.ErrorFolder;
				this.converter.ArchiveOneDoc(inputFilename, Path.Combine(targetFolder, Path.GetFileName(inputFilename)), targetFolder);

				// Next
				currfile++;
			}

			// Call handler
			if(OnConversionEndedHandler != null)
				this.OnConversionEndedHandler();

			// Call handler	- Only once
			if((this.stopped == true) && (this.onStopCalled == false) && (this.OnStopHandler != null))
			{
				this.onStopCalled = true;
				this.OnStopHandler();
			}

			return true;
		}

		// Watch iteration
		private bool WatchIteration()
		{
			// True when at least one folder had files, which makes the timer rescan without
			// waiting.
			bool filesConverted = false;
			foreach(FolderItem folder in settings.folders)
				if(WatchIteration(folder) == true)
					filesConverted = true;
			return filesConverted;
		}

		// Timer control
		private void timer_Tick(object sender)
		{
			// Disarms the timer before scanning so a long conversion cannot start a second tick on
			// top of this one.
			this.timer.Change(Timeout.Infinite, Timeout.Infinite);

			// Check for files
			bool filesConverted = this.WatchIteration();

			// Reschedule timer
			// If stopped, do nothing
			if(this.stopped == false)
			{
				// While any folder yielded files, the next tick runs at once (due 0), draining the
				// backlog; after an idle pass it waits the full 5000 ms interval.
				if(filesConverted == true)
					this.timer.Change(0, Timeout.Infinite);
				else
					this.timer.Change(watchIntervalMilliseconds, Timeout.Infinite);
			}
		}

		// Watch folder for files
		private static string[] GetFilesInDirectory(string inputDir)
		{
			// Searches subfolders too; a null or empty result means nothing to do, and the caller
			// returns false for that folder. A folder that cannot be listed gives null.
			try
			{
				return Directory.GetFiles(inputDir, "*.*", SearchOption.AllDirectories);
			}
			catch
			{
				return null;
			}
		}
		#endregion

		#region Start and stop watch
		// This function starts watching the specified folder for changes
		// This function should be called first from the main execution thread
		public void StartWatching()
		{
			// Reset
			this.stopped = false;
			this.onStopCalled = false;
			
			this.timer.Change(0, Timeout.Infinite);
		}

		// Stops watching the specified folder for changes
		public void StopWatching()
		{
			// Cancel adjustment
			this.converter.Cancel();

			// Stop timer
			this.timer.Change(Timeout.Infinite, Timeout.Infinite);

			// Stop
			this.stopped = true;

			// Call handler	- Only once
			if((this.onStopCalled == false) && (this.OnStopHandler != null))
			{
				this.onStopCalled = true;
				this.OnStopHandler();
			}
		}
		#endregion
	}
}
