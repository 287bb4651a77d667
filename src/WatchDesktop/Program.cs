/*
 * Runs the desktop converter. It reads the batch settings from the current user's hive, routes the
 * Watcher's events into a FormProgress, writes log lines to the console, and shows the form until
 * it closes.
 */
using System;
using System.Windows.Forms;
using SylaRio;
using TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFBatch;

namespace WatchDesktop
{
    static class Program
    {
        /// <summary>
        /// Watches the folder of the user's settings and shows the progress in FormProgress.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Settings settings = new Settings(false);
            settings.ReadFromRegistry(true);

            Watcher watcher = new Watcher(settings);
            FormProgress form = new FormProgress();
            watcher.OnConversionStarted += new Watcher.ConversionStartedDelegate(form.Reset);
            watcher.OnFilesProgress += new Watcher.FilesProgressDelegate(form.OverallProgress);
            watcher.OnPageProgress += new Watcher.PagesProgressDelegate(form.DocumentProgress);
            watcher.OnConversionEnded += new Watcher.ConversionEndedDelegate(form.WatchProgress);
            watcher.OnLog += delegate(string filename, prnConversionResult result, string message)
            {
                Console.WriteLine("{0}: {1}", filename, message);
            };
            // Cancels the form's display and stops the watcher before Application.Run returns.
            form.FormClosing += delegate
            {
                form.Cancel();
                watcher.StopWatching();
            };

            // Starts in the idle watching state, the same one each ended batch returns to.
            form.WatchProgress();
            watcher.StartWatching();
            Application.Run(form);
        }
    }
}
