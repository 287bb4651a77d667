/*
 * xUnit tests that drive the watch service against the real local-machine registry, file system
 * and PDF printer. Each test instance gets its own temp root, and the constructor notes how long
 * Master.log already is. Helpers write registry values and folder-set keys and record them, so
 * that Dispose removes them afterwards. The tests either run a Worker on its own thread or apply
 * settings through a Watcher directly. They then poll the per-set logs and Master.log, because
 * conversion happens in the background.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using SylaRio;
using TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv;
using WatchShared;
using Xunit;

// The tests share the service's registry key and Master.log, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WatchService.Tests
{
    public class ServiceTests : IDisposable
    {
        /// <summary>
        /// Both product keys live under HKLM, so writing to them needs a process with rights to
        /// change the local-machine hive.
        /// </summary>
        private const string ServerKey = @"SOFTWARE\TORMENEX Technologies\easyPDF Server\6";
        private const string BatchKey = @"SOFTWARE\TORMENEX Technologies\easyPDF Batch\6";
        /// <summary>
        /// A fresh GUID per test instance keeps folders from different tests and runs apart;
        /// Dispose deletes the whole tree.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "watchservice-" + Guid.NewGuid().ToString("N"));
        private readonly List<string[]> writtenValues = new List<string[]>();
        private readonly List<string> writtenKeys = new List<string>();
        /// <summary>
        /// Byte length of Master.log when the test began; MasterLog seeks past it so assertions see
        /// only lines added by this test. For example, a 4096-byte log is read from byte 4096 on.
        /// </summary>
        private readonly long masterLogStart;

        public ServiceTests()
        {
            Directory.CreateDirectory(root);
            FileInfo masterLog = new FileInfo(Settings.GetMasterLogFilename());
            masterLogStart = masterLog.Exists ? masterLog.Length : 0;
        }

        // Removes what the test wrote to the registry, and nothing else.
        public void Dispose()
        {
            // Only the values are deleted, and the keys that hold them stay; passing false means a
            // value that is already gone raises no error.
            foreach (string[] value in writtenValues)
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(value[0], true))
                    key.DeleteValue(value[1], false);
            // Folder-set keys are unique per call, so the whole subtree can go, and false ignores
            // a key that no longer exists.
            foreach (string key in writtenKeys)
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            Directory.Delete(root, true);
        }

        private void SetValue(string keyName, string name, object value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
                key.SetValue(name, value);
            // Recorded after the write succeeds, so Dispose deletes only values this test actually
            // set.
            writtenValues.Add(new[] { keyName, name });
        }

        // A watch folder set under Folders, with its folders made unless they are named missing.
        private FolderItem AddFolderSet(string name, string missing = "")
        {
            // The GUID suffix makes each set its own subkey under Folders, even when two tests use
            // the same name.
            string keyName = ServerKey + @"\Folders\" + name + "-" + Guid.NewGuid().ToString("N");
            writtenKeys.Add(keyName);
            FolderItem item = new FolderItem();
            item.WatchFolder = Path.Combine(root, name, "in");
            item.OutputFolder = Path.Combine(root, name, "out");
            item.ArchiveFolder = Path.Combine(root, name, "archive");
            item.ErrorFolder = Path.Combine(root, name, "error");
            item.LogFile = Path.Combine(root, name + ".log");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                foreach (string value in new[] { "WatchFolder", "OutputFolder", "ArchiveFolder", "ErrorFolder" })
                {
                    // Each registry value name is used as a FolderItem field name through
                    // reflection, so the two must match; an unknown name makes GetField return
                    // null and this line throw.
                    string folder = (string)typeof(FolderItem).GetField(value).GetValue(item);
                    key.SetValue(value, folder);
                    // The missing folder's path is still written to the registry; only the
                    // directory is left uncreated. The log file itself is never created here.
                    if (value != missing)
                        Directory.CreateDirectory(folder);
                }
                key.SetValue("LogFile", item.LogFile);
            }
            return item;
        }

        private string MasterLog()
        {
            return ReadLog(Settings.GetMasterLogFilename(), masterLogStart);
        }

        // Shares the file for writing, as the service may be writing the log while the test reads it.
        private static string ReadLog(string file, long start = 0)
        {
            // A log that does not exist yet reads as empty, so polling loops simply keep waiting.
            if (!File.Exists(file))
                return "";
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(start, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        [Fact]
        public void InvalidFolderIsLoggedAndNothingIsWatched()
        {
            FolderItem item = AddFolderSet("bad", "WatchFolder");

            Worker worker = new Worker();
            Thread thread = new Thread(worker.Run);
            thread.Start();
            // Run is expected to return on its own when no set is valid. RequestStop follows the
            // join so that a worker still running is stopped before the assertion fails.
            bool returned = thread.Join(TimeSpan.FromSeconds(30));
            worker.RequestStop();
            Assert.True(returned, "Run watched an invalid folder set");

            foreach (string log in new[] { ReadLog(item.LogFile), MasterLog() })
            {
                // Carriage returns are stripped so the \n anchors work on CRLF logs. Because .*
                // does not cross lines, this matches three consecutive lines in this order.
                Assert.Matches("Service started\n.*Error: Invalid watch folder\n.*Service stopped\n", log.Replace("\r", ""));
                // The watch-folder error must be the only one reported, so the output folder is
                // not checked once the watch folder has failed.
                Assert.DoesNotContain("Invalid output folder", log);
            }
        }

        [Fact]
        public void EachSetIsWatchedUntilStop()
        {
            FolderItem first = AddFolderSet("first");
            FolderItem second = AddFolderSet("second");
            // The first set gets a file with an embedded NUL, and the second gets x.txt in a
            // subfolder and x.csv at its top level.
            string input = Path.Combine(Directory.CreateDirectory(Path.Combine(second.WatchFolder, "sub")).FullName, "x.txt");
            File.WriteAllText(input, "hello\n");
            File.WriteAllText(Path.Combine(second.WatchFolder, "x.csv"), "world\n");
            string bad = Path.Combine(first.WatchFolder, "bad.txt");
            File.WriteAllText(bad, "not\0text");

            // Removing a page-start handler before any was added changes nothing.
            new Printer().PrintJob.PrintJobMonitor.OnPageStart -= (uID, page) => -1;

            Worker worker = new Worker();
            Thread thread = new Thread(worker.Run);
            thread.Start();
            Stopwatch clock = Stopwatch.StartNew();
            // The loop waits until both sets have logged a result, or until 30 seconds pass. A
            // timeout is not asserted here; the checks further down fail instead.
            while (!(ReadLog(second.LogFile).Contains("x.csv: Conversion succeeded") && ReadLog(first.LogFile).Contains(bad + ": "))
                && clock.Elapsed < TimeSpan.FromSeconds(30))
                Thread.Sleep(50);
            // A watch folder that goes away is skipped, and the other set is still watched tick after tick.
            Directory.Delete(first.WatchFolder, true);
            // Each late file is written only after the previous one was logged, which shows the
            // second set is rescanned on later ticks after the first watch folder vanished. Both
            // share the 50-second limit on the same clock.
            foreach (string late in new[] { "late1.txt", "late2.txt" })
            {
                File.WriteAllText(Path.Combine(second.WatchFolder, late), "late\n");
                while (!ReadLog(second.LogFile).Contains(late + ": ") && clock.Elapsed < TimeSpan.FromSeconds(50))
                    Thread.Sleep(50);
            }
            worker.RequestStop();
            Assert.True(thread.Join(TimeSpan.FromSeconds(30)));
            Assert.True(File.Exists(Path.Combine(second.OutputFolder, "late2.pdf")));

            // x.txt in a subfolder and x.csv share a base name, and each keeps its own PDF.
            string[] pdfs = new[] { "x.pdf", "x (2).pdf" }.Select(pdf => File.ReadAllText(Path.Combine(second.OutputFolder, pdf))).ToArray();
            Assert.Single(pdfs, pdf => pdf.Contains("(hello)"));
            Assert.Single(pdfs, pdf => pdf.Contains("(world)"));
            // The archived copy lands at the archive root, not under "sub".
            Assert.True(File.Exists(Path.Combine(second.ArchiveFolder, "x.txt")));
            Assert.False(File.Exists(input));
            string line = input + ": Conversion succeeded";
            Assert.Contains(line, ReadLog(second.LogFile));
            Assert.Contains(line, MasterLog());
            Assert.DoesNotContain(line, ReadLog(first.LogFile));

            // The failed file goes to its own set's error folder, with its line in that set's log and Master.log.
            Assert.True(File.Exists(Path.Combine(first.ErrorFolder, "bad.txt")));
            Assert.False(File.Exists(bad));
            Assert.Empty(Directory.GetFiles(first.OutputFolder));
            string failed = bad + ": Input file is not a text document";
            Assert.Contains(failed, ReadLog(first.LogFile));
            Assert.Contains(failed, MasterLog());
            Assert.EndsWith("Service stopped\n", ReadLog(first.LogFile).Replace("\r", ""));
            Assert.EndsWith("Service stopped\n", ReadLog(second.LogFile).Replace("\r", ""));
        }

        // Reads the settings as Worker does and gives them to a Watcher, which applies them to the printer.
        private static Watcher ApplyFromRegistry()
        {
            // The constructor argument and the ReadFromRegistry flag are the values Worker uses;
            // the returned Watcher is needed only by the first caller.
            Settings settings = new Settings(true);
            settings.ReadFromRegistry(false);
            return new Watcher(settings);
        }

        [Fact]
        public void SettingsReachThePrinter()
        {
            SetValue(ServerKey, "metadataTitle", "Service report");
            SetValue(ServerKey, "paperOrientation", 1);
            SetValue(ServerKey, "hasOwnerPassword", 1);
            SetValue(ServerKey, "ownerPassword", "owner");
            SetValue(ServerKey, "openPassword", "unused");
            FolderItem item = AddFolderSet("settings");
            File.WriteAllText(Path.Combine(item.WatchFolder, "a.txt"), "alpha\n");

            Watcher watcher = ApplyFromRegistry();
            ManualResetEvent ended = new ManualResetEvent(false);
            // The event is set when a conversion batch ends, so the test waits on it rather than
            // polling the output folder.
            watcher.OnConversionEnded += delegate { ended.Set(); };
            watcher.StartWatching();
            bool converted = ended.WaitOne(TimeSpan.FromSeconds(30));
            // StopWatching runs before the assertion so that the watcher is stopped even when the
            // wait timed out.
            watcher.StopWatching();
            Assert.True(converted, "the batch did not end");
            // The pdfinfo tool must be on the PATH. UseShellExecute must be false for
            // RedirectStandardOutput to work.
            ProcessStartInfo start = new ProcessStartInfo("pdfinfo", "\"" + Path.Combine(item.OutputFolder, "a.pdf") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string info = process.StandardOutput.ReadToEnd();
                Assert.Contains("Service report", info);
                Assert.Contains("792 x 612 pts", info);
            }

            // The owner password alone gives Security, the open password whose flag is off is empty;
            // quality is held to 10.
            PrinterSetting saved = new Printer().PrinterSetting;
            Assert.True(saved.Security);
            Assert.Equal("", saved.SecurityUserPassword);
            Assert.Equal("owner", saved.SecurityOwnerPassword);
            Assert.Equal(10, saved.ImageQuality);

            // PDF/X switches Security off and sets the selected CMYK profile.
            SetValue(ServerKey, "imageQuality", 75);
            SetValue(ServerKey, "standardPdfX", 1);
            SetValue(ServerKey, "selectedCMYK", 3);
            ApplyFromRegistry();
            saved = new Printer().PrinterSetting;
            Assert.False(saved.Security);
            Assert.Equal("JapanColor2001Uncoated.icc", saved.StandardCmykProfile);
            Assert.Equal(75, saved.ImageQuality);

            // So does PDF/A.
            SetValue(ServerKey, "standardPdfX", 0);
            SetValue(ServerKey, "standardPdfA", 1);
            ApplyFromRegistry();
            Assert.False(new Printer().PrinterSetting.Security);
        }

        [Fact]
        public void SettingsAreReadByFieldName()
        {
            SetValue(ServerKey, "metadataTitle", "Title");
            SetValue(ServerKey, "imageQuality", 80);
            SetValue(ServerKey, "useCMYK", 1);
            FolderItem item = AddFolderSet("read");

            Settings settings = new Settings(true);
            settings.ReadFromRegistry(false);

            Assert.Equal("Title", settings.metadataTitle);
            Assert.Equal(80, settings.imageQuality);
            Assert.True(settings.useCMYK);
            // Fields with no registry value keep their defaults: an empty string for text and 0
            // for numbers.
            Assert.Equal("", settings.metadataAuthor);
            Assert.Equal(0, settings.selectedCMYK);
            // Exactly one set is expected, which relies on Dispose removing other tests' set keys
            // and on tests never running in parallel.
            FolderItem read = Assert.Single(settings.folders);
            Assert.Equal(item.WatchFolder, read.WatchFolder);
            Assert.Equal(item.OutputFolder, read.OutputFolder);
            Assert.Equal(item.ArchiveFolder, read.ArchiveFolder);
            Assert.Equal(item.ErrorFolder, read.ErrorFolder);
            Assert.Equal(item.LogFile, read.LogFile);
        }

        [Fact]
        public void SerialNumberIsReadForEachProduct()
        {
            // Each product reads its serial from its own key, and both are set with different
            // values so a mix-up would show.
            SetValue(BatchKey, "SerialNumber", "BATCH-1");
            SetValue(ServerKey, "SerialNumber", "SERVER-2");

            Assert.Equal("BATCH-1", Validation.ReadSerialNumber(Validation.PRODUCT_ID_WATCH_DESKTOP));
            Assert.Equal("SERVER-2", Validation.ReadSerialNumber(Validation.PRODUCT_ID_WATCH_SERVICE));
            // The third check expects an empty serial for product id 1.
            Assert.Equal("", Validation.ReadSerialNumber(1));
        }
    }
}
