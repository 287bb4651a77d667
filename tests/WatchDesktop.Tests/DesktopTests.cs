/*
 * xUnit tests run a Watcher over real temporary folders and check what one batch leaves behind:
 * PDFs, archived and failed files, log entries and progress counts. They also check the printer
 * settings that constructing a Watcher saves, and the labels FormProgress shows. WatchOneBatch
 * pumps Windows Forms messages until the first OnConversionEnded. PDFs are inspected with the
 * pdftotext and pdfinfo tools, which must be on the path and exit with 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SylaRio;
using TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFBatch;
using Xunit;

// The printer's saved settings are shared by every Watcher, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WatchDesktop.Tests
{
    public class DesktopTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID gives each test folders of its
        /// own.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "watchdesktop-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        /// <summary>
        /// CreateDirectory returns an existing folder unchanged, so a second call in one test gets
        /// the same four folders with their files.
        /// </summary>
        private Settings NewSettings()
        {
            Settings settings = new Settings(false);
            settings.watchFolder = Folder("in");
            settings.outputFolder = Folder("out");
            settings.archiveFolder = Folder("archive");
            settings.errorFolder = Folder("error");
            return settings;
        }

        private string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(root, name)).FullName;
        }

        private static string Lines(int count)
        {
            return string.Join("\n", Enumerable.Range(1, count).Select(i => "line " + i)) + "\n";
        }

        // Runs the Forms timer until the first batch has ended, and stops watching there.
        private static void WatchOneBatch(Watcher watcher)
        {
            // The handler both marks the end and stops the watcher, so no second batch starts
            // while the loop below still pumps messages.
            bool ended = false;
            watcher.OnConversionEnded += delegate { ended = true; watcher.StopWatching(); };
            watcher.StartWatching();
            Stopwatch clock = Stopwatch.StartNew();
            while (!ended && clock.Elapsed < TimeSpan.FromSeconds(30))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Stops again in case the 30 seconds ran out, so a failing test does not leave the
            // watcher running.
            watcher.StopWatching();
            Assert.True(ended, "the batch did not end");
        }

        private static string Run(string tool, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(tool, arguments);
            // Output can only be redirected without the shell, and reading it all before
            // WaitForExit keeps a full pipe from blocking the tool.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        private static string PdfText(string folder, string name)
        {
            // The path is quoted against spaces, and "-" sends the text to standard output.
            return Run("pdftotext", "\"" + Path.Combine(folder, name) + "\" -");
        }

        [Fact]
        public void WatchConvertsEachFileThenArchivesIt()
        {
            Settings settings = NewSettings();
            File.WriteAllText(Path.Combine(settings.watchFolder, "a.txt"), "alpha\nbeta\n");
            File.WriteAllText(Path.Combine(settings.watchFolder, "a.csv"), "delta\n");
            File.WriteAllText(Path.Combine(settings.watchFolder, "b.txt"), "gamma\n");
            File.WriteAllText(Path.Combine(settings.watchFolder, "c.txt"), "not\0text");
            string oldArchive = Path.Combine(settings.archiveFolder, "a.txt");
            File.WriteAllText(oldArchive, "old");
            File.SetAttributes(oldArchive, FileAttributes.ReadOnly);

            // The watch folder appears only after the first scan: polling goes on and finds it.
            string watchFolder = settings.watchFolder;
            settings.watchFolder = Path.Combine(root, "later");
            // The folder is renamed whole one second in, so all four files appear at once.
            new Thread(() => { Thread.Sleep(1000); Directory.Move(watchFolder, settings.watchFolder); }).Start();

            Watcher watcher = new Watcher(settings);
            List<string> progress = new List<string>();
            List<string> logged = new List<string>();
            watcher.OnFilesProgress += (file, index, count) => progress.Add(index + "/" + count);
            watcher.OnLog += (file, result, message) => logged.Add(Path.GetFileName(file) + ": " + result);
            WatchOneBatch(watcher);

            // The index is zero-based and counts every file, including the failed c.txt, so four
            // files give 0/4 to 3/4.
            Assert.Equal(new[] { "0/4", "1/4", "2/4", "3/4" }, progress);
            // The log is sorted because the order files are taken in is not asserted. The .csv is
            // converted too.
            Assert.Equal(new[] { "a.csv: prnConversionResultOk", "a.txt: prnConversionResultOk", "b.txt: prnConversionResultOk", "c.txt: prnConversionResultFailed" }, logged.OrderBy(s => s));
            // Two files of one base name each keep their own PDF.
            string[] texts = new[] { "a.pdf", "a (2).pdf" }.Select(pdf => PdfText(settings.outputFolder, pdf)).OrderBy(t => t).ToArray();
            // "alpha" sorts before "delta", so texts[0] is a.txt's PDF whichever of the two names
            // it got.
            Assert.Contains("alpha\nbeta\n", texts[0]);
            Assert.Contains("delta", texts[1]);
            Assert.Contains("gamma", PdfText(settings.outputFolder, "b.pdf"));
            Assert.False(File.Exists(Path.Combine(settings.outputFolder, "c.pdf")));
            Assert.Equal("alpha\nbeta\n", File.ReadAllText(oldArchive));
            Assert.True(File.Exists(Path.Combine(settings.archiveFolder, "b.txt")));
            Assert.True(File.Exists(Path.Combine(settings.errorFolder, "c.txt")));
            Assert.Empty(Directory.GetFiles(settings.watchFolder));
        }

        [Fact]
        public void SettingsReachThePrinter()
        {
            Settings settings = NewSettings();
            settings.metadataTitle = "Quarterly report";
            // Orientation 1 is landscape, which pdfinfo reports as 792 x 612 points. At 50 lines a
            // page, 120 lines make 3 pages.
            settings.paperOrientation = 1;
            File.WriteAllText(Path.Combine(settings.watchFolder, "a.txt"), Lines(120));
            WatchOneBatch(new Watcher(settings));
            string info = Run("pdfinfo", "\"" + Path.Combine(settings.outputFolder, "a.pdf") + "\"");
            Assert.Contains("Quarterly report", info);
            Assert.Contains("Pages:           3", info);
            Assert.Contains("792 x 612 pts", info);

            // One password gives Security, the other password empty; quality is held to 10.
            settings = NewSettings();
            settings.hasOpenPassword = true;
            settings.openPassword = "secret";
            settings.ownerPassword = "unused";
            settings.imageCompression = 2;
            settings.standardPdfX = 1;
            settings.selectedCMYK = 1;
            // Constructing a Watcher saves the printer settings, and a new Printer copies what was
            // saved, so no batch runs here.
            new Watcher(settings);
            PrinterSetting saved = new Printer().PrinterSetting;
            // With PDF/X chosen, Security is expected off despite the password. selectedCMYK 1,
            // CoatedFOGRA39 in CMYKSet, is expected as an .icc name, and quality 0 rises to 10.
            Assert.False(saved.Security);
            Assert.Equal("CoatedFOGRA39.icc", saved.StandardCmykProfile);
            Assert.Equal(10, saved.ImageQuality);

            settings.standardPdfX = 0;
            // Compression 7 lies past the three CMYKSet-style compression values, and ZIP is
            // expected for it.
            settings.imageCompression = 7;
            settings.imageQuality = 75;
            new Watcher(settings);
            saved = new Printer().PrinterSetting;
            Assert.True(saved.Security);
            Assert.Equal("secret", saved.SecurityUserPassword);
            // The owner password is expected empty because hasOwnerPassword is false, whatever
            // ownerPassword holds.
            Assert.Equal("", saved.SecurityOwnerPassword);
            Assert.Equal("", saved.StandardCmykProfile);
            Assert.Equal(prnImageCompression.prnImageCompressionZIP, saved.ImageCompression);
            Assert.Equal(75, saved.ImageQuality);

            // PDF/A switches Security off even with a password.
            settings.standardPdfA = 1;
            new Watcher(settings);
            Assert.False(new Printer().PrinterSetting.Security);
        }

        [Fact]
        public void FormProgressShowsEachStep()
        {
            using (FormProgress form = new FormProgress())
            {
                form.Show();
                form.OverallProgress("report.txt", 3, 8);
                // Controls[name] searches direct children only, so these controls must sit on the
                // form itself.
                Assert.Equal("Converting file report.txt", form.Controls["labelConvertingFile"].Text);
                // Index 3 is zero-based, so it shows as document 4. Three of 8 is 37.5%, shown and
                // set as 38.
                Assert.Equal("Document 4 of 8", form.Controls["labelDocumentsProgress"].Text);
                Assert.Equal("38%", form.Controls["labelDocumentsProgressPercentage"].Text);
                Assert.Equal(38, ((ProgressBar)form.Controls["progressBarDocumentsProgress"]).Value);

                form.DocumentProgress(1);
                Assert.Equal("Converting page 2 of document report.txt", form.Controls["labelConvertingFile"].Text);

                form.WatchProgress();
                Assert.Equal("Watching folder for documents...", form.Controls["labelConvertingFile"].Text);
                Assert.False(form.Controls["labelDocumentsProgress"].Visible);
                Assert.False(form.Controls["progressBarDocumentsProgress"].Visible);

                Assert.False(form.Controls["labelPleaseWait"].Visible);
                form.Cancel();
                Assert.True(form.Controls["labelPleaseWait"].Visible);
            }
        }

        [Fact]
        public void StopDuringAPageCancelsThatFileAndTheRest()
        {
            Settings settings = NewSettings();
            foreach (string name in new[] { "a.txt", "b.txt", "c.txt" })
                File.WriteAllText(Path.Combine(settings.watchFolder, name), Lines(120));

            // Removing a page-start handler before any was added changes nothing.
            new Printer().PrintJob.PrintJobMonitor.OnPageStart -= (uID, page) => -1;

            Watcher watcher = new Watcher(settings);
            int stops = 0;
            List<string> logged = new List<string>();
            watcher.OnFilesProgress += delegate { };
            // Stops at page index 1 of whichever file comes first. Each file has 3 pages, so the
            // stop falls inside a file.
            watcher.OnPageProgress += page => { if (page == 1) watcher.StopWatching(); };
            watcher.OnStop += () => stops++;
            watcher.OnLog += (file, result, message) => logged.Add(Path.GetFileName(file) + ": " + result);
            WatchOneBatch(watcher);

            // StopWatching is called here, in the end handler and by WatchOneBatch, yet only one
            // OnStop is expected.
            Assert.Equal(1, stops);
            Assert.Single(logged);
            // Which file goes first is not fixed, so its name is taken from the log.
            string cancelled = logged[0].Split(':')[0];
            Assert.EndsWith("prnConversionResultCanceled", logged[0]);
            Assert.Empty(Directory.GetFiles(settings.outputFolder));
            Assert.Equal(new[] { cancelled }, Directory.GetFiles(settings.errorFolder).Select(Path.GetFileName));
            Assert.Equal(2, Directory.GetFiles(settings.watchFolder).Length);
        }

        [Fact]
        public void MissingArchiveFolderLeavesTheSource()
        {
            Settings settings = NewSettings();
            // This folder is never created, so archiving fails.
            settings.archiveFolder = Path.Combine(root, "missing");
            File.WriteAllText(Path.Combine(settings.watchFolder, "a.txt"), "alpha\n");
            File.WriteAllText(Path.Combine(settings.watchFolder, "c.txt"), "not\0text");

            Watcher watcher = new Watcher(settings);
            List<string> logged = new List<string>();
            watcher.OnLog += (file, result, message) => logged.Add(Path.GetFileName(file) + ": " + message);
            WatchOneBatch(watcher);

            // The converted file logs twice, first its success and then the archive error, and it
            // stays in the watch folder.
            Assert.Equal(new[] { "a.txt: Conversion succeeded", "a.txt: Error archiving file", "c.txt: Input file is not a text document" }, logged.OrderBy(s => s));
            Assert.True(File.Exists(Path.Combine(settings.watchFolder, "a.txt")));
            // A failed file still goes to the error folder.
            Assert.Equal(new[] { "c.txt" }, Directory.GetFiles(settings.errorFolder).Select(Path.GetFileName));
        }
    }
}
