/*
 * Polls a folder on a Windows Forms timer, converts each file found to a PDF in the output folder
 * through Converter, and then hands the file to the archive or error folder depending on whether
 * conversion succeeded. Each tick disables the timer, runs one pass, and re-enables it unless
 * stopped, so passes never overlap. A pass that found files schedules the next one after 1 ms;
 * otherwise the next one waits the 5000 ms interval. Converter's page and log events are relayed
 * to subscribers. The Watcher's own events report batch start and end, per-file progress and stop,
 * and OnStop is raised at most once per StartWatching.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFBatch;

namespace SylaRio
{
    class Watcher
    {
        private string watchFolder = "";
        private string outputFolder = "";
        private string archiveFolder = "";
        private string errorFolder = "";
        /// <summary>
        /// Delay between polls after a pass that found no files or could not list the folder.
        /// </summary>
        private int watchIntervalMilliseconds = 5000;
        private Timer timer;
        private bool stopped;
        /// <summary>
        /// Shared by StopWatching and the end of WatchIteration, so whichever runs first raises
        /// OnStop and the other skips it; only StartWatching clears it.
        /// </summary>
        private bool onStopCalled;
        private Converter converter;

        public delegate void ConversionStartedDelegate();
        private ConversionStartedDelegate ConversionStartedEvent;
        public event ConversionStartedDelegate OnConversionStarted
        {
            // Handlers are added and removed under a lock on this instance, while the raising
            // sites read the field without taking that lock.
            add { lock(this) { ConversionStartedEvent += value; } }
            remove { lock(this) { ConversionStartedEvent -= value; } }
        }

        public delegate void ConversionEndedDelegate();
        private ConversionEndedDelegate ConversionEndedEvent;
        public event ConversionEndedDelegate OnConversionEnded
        {
            add { lock(this) { ConversionEndedEvent += value; } }
            remove { lock(this) { ConversionEndedEvent -= value; } }
        }

        public delegate void FilesProgressDelegate(string filename, int fileIndex, int filesCount);
        private FilesProgressDelegate FilesProgressEvent;
        public event FilesProgressDelegate OnFilesProgress
        {
            add { lock(this) { FilesProgressEvent += value; } }
            remove { lock(this) { FilesProgressEvent -= value; } }
        }

        public delegate void PagesProgressDelegate(int pageIndex);
        private PagesProgressDelegate PagesProgressEvent;
        public event PagesProgressDelegate OnPageProgress
        {
            add { lock(this) { PagesProgressEvent += value; } }
            remove { lock(this) { PagesProgressEvent -= value; } }
        }

        public delegate void LogDelegate(string filename, prnConversionResult result, string message);
        private LogDelegate LogEvent;
        public event LogDelegate OnLog
        {
            add { lock(this) { LogEvent += value; } }
            remove { lock(this) { LogEvent -= value; } }
        }

        public delegate void StopDelegate();
        private StopDelegate StopEvent;
        public event StopDelegate OnStop
        {
            add { lock(this) { StopEvent += value; } }
            remove { lock(this) { StopEvent -= value; } }
        }


        public Watcher(Settings settings)
        {
            converter = new Converter(settings, 36);
            converter.OnPageProgress += new Converter.PagesProgressDelegate(converter_OnPageProgress);
            converter.OnLog += new Converter.LogDelegate(converter_OnLog);
            watchFolder = settings.watchFolder;
            outputFolder = settings.outputFolder;
            archiveFolder = settings.archiveFolder;
            errorFolder = settings.errorFolder;
            // A Windows Forms timer raises Tick on the UI thread, so conversion and every event
            // handler run there; it starts disabled until StartWatching.
            timer = new Timer();
            timer.Enabled = false;
            timer.Interval = watchIntervalMilliseconds;
            timer.Tick += new EventHandler(timer_Tick);
        }

        private void converter_OnPageProgress(int pageIndex)
        {
            // With no subscriber the page index is dropped.
            if (PagesProgressEvent != null)  PagesProgressEvent(pageIndex);
        }

        private void converter_OnLog(string filename, prnConversionResult result, string message)
        {
            if (LogEvent != null)  LogEvent(filename, result, message);
        }

        private void WatchIteration()
        {
            if (stopped)  return;

            string[] files = GetFilesInDirectory(watchFolder);
            // A null result means the listing failed; it is treated like an empty folder and waits
            // the full interval.
            if (files == null || files.Length == 0)
            {
                timer.Interval = watchIntervalMilliseconds;
                return;
            }

            if (ConversionStartedEvent != null)  ConversionStartedEvent();

            int count = 0;
            // Names differing only in case count as the same output, so "a.doc" and "A.txt" give
            // "a.pdf" and "A (2).pdf".
            HashSet<string> outputFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                if (FilesProgressEvent != null)
                {
                    FilesProgressEvent(file, count, files.Length);
                }
                // A progress handler may call StopWatching, so stopping is checked right after it.
                if (stopped)  break;

                // convert; files of this batch that share a base name get numbered outputs,
                // so none overwrites another
                string outputFile = Path.Combine(outputFolder, string.Format("{0}.pdf", Path.GetFileNameWithoutExtension(file)));
                // A third "report" file in the same pass tries "report.pdf", then "report
                // (2).pdf", and ends at "report (3).pdf".
                for (int copy = 2; outputFiles.Contains(outputFile); copy++)
                    outputFile = Path.Combine(outputFolder, string.Format("{0} ({1}).pdf", Path.GetFileNameWithoutExtension(file), copy));
                outputFiles.Add(outputFile);
                bool fileConverted = converter.ConvertOneDoc(
                    file,
                    outputFile
                );

                // archive; the folder checked is the one the file goes to
                string targetFolder = fileConverted ? archiveFolder : errorFolder;
                // The destination keeps the source's full file name, extension included.
                converter.ArchiveOneDoc(
                    file,
                    Path.Combine(targetFolder, Path.GetFileName(file)),
                    targetFolder
                );

                // next
                count++;
            }

            // Raised even when the loop broke early because of a stop.
            if (ConversionEndedEvent != null)  ConversionEndedEvent();

            // Fires only if StopWatching did not already raise OnStop, for example when nothing
            // was subscribed at that moment and a handler was added later during the pass.
            if (stopped && !onStopCalled && StopEvent != null)
            {
                onStopCalled = true;
                StopEvent();
            }

            // This overrides the 5000 ms that timer_Tick set just before, so the folder is listed
            // again almost at once to pick up files that arrived during the batch.
            timer.Interval = 1;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Disabling first keeps the timer from firing again during a long pass, and resetting
            // the interval limits WatchIteration's 1 ms choice to a single tick.
            timer.Enabled = false;
            timer.Interval = watchIntervalMilliseconds;

            WatchIteration();

            // A stop requested during the pass leaves the timer off.
            if (!stopped)
            {
                timer.Enabled = true;
            }
        }

        private string[] GetFilesInDirectory(string inputDir)
        {
            // Only the top level of the folder is listed, so subfolders and their files are
            // ignored. A folder that cannot be listed gives null, and polling goes on.
            try
            {
                return Directory.GetFiles(inputDir, "*.*", SearchOption.TopDirectoryOnly);
            }
            catch
            {
                return null;
            }
        }

        public void StartWatching()
        {
            stopped = false;
            onStopCalled = false;
            // A 1 ms interval makes the first pass run almost immediately.
            timer.Interval = 1;
            timer.Enabled = true;
        }

        public void StopWatching()
        {
            timer.Enabled = false;
            // Setting stopped makes a running pass break before its next file, and timer_Tick will
            // not restart the timer.
            converter.Cancel();
            stopped = true;
            if (!onStopCalled && StopEvent != null)
            {
                onStopCalled = true;
                StopEvent();
            }
        }


    }
}
