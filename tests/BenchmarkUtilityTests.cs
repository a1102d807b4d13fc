/*
 * xUnit tests that reach the library only through BenchmarkUtilityFactory and its interfaces:
 * result packages, archives, checksums, the timer, workload result building, result export and the
 * benchmark log. Each test instance gets a fresh temporary folder, created in the constructor and
 * deleted with everything in it in Dispose, so tests can write files without sharing paths.
 * WriteArchive builds archive files byte by byte in memory, so the archive tests need no prepared
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Minotec.BenchmarkUtility;
using Xunit;

namespace Tests
{
    public class BenchmarkUtilityTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the new GUID gives each test its own
        /// folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "bu-tests-" + Guid.NewGuid().ToString("N"));

        public BenchmarkUtilityTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Recursive, so files a failing test leaves behind are removed too.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ResultPackageSavedIsLoadedBack()
        {
            IResultPackage package = BenchmarkUtilityFactory.CreateResultPackage();
            package.Result = "<benchmark><scores /></benchmark>";
            package.ResultVersion = "2";
            package.SystemInfoData = Encoding.UTF8.GetBytes("<systemInfo><cpu>x</cpu></systemInfo>");
            package.SystemInfoVersion = "4.1";
            package.ProductId = "24";
            package.ProductName = "Bench";
            package.ProductVersion = "1.4.0";
            string file = Path.Combine(dir, "run.result");
            package.Save(file);

            IResultPackage loaded = BenchmarkUtilityFactory.CreateResultPackage();
            // Loads into a second package, so every asserted value must have come through the
            // file.
            loaded.Load(file);
            Assert.Equal(package.Result, loaded.Result);
            Assert.Equal("2", loaded.ResultVersion);
            Assert.Equal(package.SystemInfoData, loaded.SystemInfoData);
            Assert.Equal("x", loaded.SystemInfoXml.Element("cpu").Value);
            // CustomVersion was never set and is expected back as ""; FileName is expected to be
            // the path that was loaded.
            Assert.Equal(new[] { "4.1", "24", "Bench", "1.4.0", "", file },
                new[] { loaded.SystemInfoVersion, loaded.ProductId, loaded.ProductName, loaded.ProductVersion, loaded.CustomVersion, loaded.FileName });

            // Clear is expected to reset Result to "" but SystemInfoXml to null.
            loaded.Clear();
            Assert.Equal("", loaded.Result);
            Assert.Null(loaded.SystemInfoXml);
        }

        /// <summary>
        /// The archive format: identifier, version, file count, then each name (zero-terminated)
        /// with its size, then the data; every byte xored with 218.
        /// </summary>
        private string WriteArchive(params KeyValuePair<string, string>[] files)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // BinaryWriter writes each uint as four little-endian bytes; the whole name table
            // comes before any file data.
            writer.Write(1161908803u);
            writer.Write(42u);
            writer.Write((uint)files.Length);
            foreach (var file in files)
            {
                // The byte-array overload adds no length prefix, unlike Write(string), so the zero
                // byte alone ends the name.
                writer.Write(Encoding.UTF8.GetBytes(file.Key + "\0"));
                // The size counts UTF-8 bytes, matching the data written below, not characters.
                writer.Write((uint)Encoding.UTF8.GetByteCount(file.Value));
            }
            foreach (var file in files)
            {
                writer.Write(Encoding.UTF8.GetBytes(file.Value));
            }
            // The name is the same on every call, so a second archive in one test overwrites the
            // first.
            string path = Path.Combine(dir, "test.dat");
            // The xor covers the whole stream after it is built, header included.
            File.WriteAllBytes(path, stream.ToArray().Select(b => (byte)(b ^ 218)).ToArray());
            return path;
        }

        [Fact]
        public void ArchiveIsReadAndExtracted()
        {
            IArchiveReader reader = BenchmarkUtilityFactory.CreateArchiveReader();
            reader.AddArchiveFile(WriteArchive(new KeyValuePair<string, string>("first.txt", "one"), new KeyValuePair<string, string>("second.xml", "<two />")));

            // Asks in upper case for the entry stored as second.xml, so lookup is expected to
            // ignore case.
            Assert.Equal("<two />", Encoding.UTF8.GetString(reader.ReadFileBytes("SECOND.XML")));
            // Extract is expected to create the missing out folder and return the path it wrote.
            string extracted = reader.Extract("first.txt", Path.Combine(dir, "out"));
            Assert.Equal("one", File.ReadAllText(extracted));
            reader.DeleteExtractedFiles();
            Assert.False(File.Exists(extracted));
            // DeleteExtractedFiles is expected to remove the folder it created as well as the
            // file.
            Assert.False(Directory.Exists(Path.Combine(dir, "out")));
        }

        [Fact]
        public void ArchiveEntryOutsideTheDestinationIsNotExtracted()
        {
            IArchiveReader reader = BenchmarkUtilityFactory.CreateArchiveReader();
            // Joined naively with out, "../escape.txt" would land in dir itself; the test expects
            // an IOException and no file there.
            reader.AddArchiveFile(WriteArchive(new KeyValuePair<string, string>("../escape.txt", "x")));
            Assert.Throws<IOException>(() => reader.ExtractAll(Path.Combine(dir, "out")));
            Assert.False(File.Exists(Path.Combine(dir, "escape.txt")));
        }

        [Fact]
        public void ArchiveWithAnotherIdentifierIsRejected()
        {
            string path = Path.Combine(dir, "bad.dat");
            // Twelve bytes are exactly as long as the three header fields that WriteArchive
            // writes.
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 });
            Assert.ThrowsAny<Exception>(() => BenchmarkUtilityFactory.CreateArchiveReader().AddArchiveFile(path));
        }

        [Fact]
        public void ChecksumsOfFiles()
        {
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            File.WriteAllText(a, "abc");
            // An empty file checks the digest of zero bytes; File.WriteAllText writes UTF-8
            // without a byte order mark, so "abc" is three bytes.
            File.WriteAllText(b, "");
            IFileChecksumCalculator calculator = BenchmarkUtilityFactory.CreateFileChecksumCalculator();
            calculator.AddFile(a);
            calculator.AddFiles(new[] { b });
            calculator.CalculateChecksums();
            Dictionary<string, string> sums = calculator.GetChecksums();
            // Keys are the paths exactly as added, and AddFile and AddFiles feed the same list.
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", sums[a]);
            Assert.Equal("e3b0c44298fc1c149afbf4c8996fb92427ae41e4649b934ca495991b7852b855", sums[b]);
        }

        [Fact]
        public void TimerMeasuresTheIntervalBetweenStartAndStop()
        {
            ITimer timer = BenchmarkUtilityFactory.CreateTimer();
            timer.Start();
            Thread.Sleep(200);
            timer.Stop();
            // Elapsed is expected in milliseconds. The lower bound allows for timer granularity
            // and the upper bound for a slow machine.
            Assert.InRange(timer.Elapsed(), 190, 1000);
        }

        [Fact]
        public void WorkloadResultsAreBuilt()
        {
            IWorkloadResultBuilder builder = BenchmarkUtilityFactory.CreateWorkloadResultBuilder();
            builder.AddPrimaryResult("fps", 12.5);
            builder.AddSecondaryResultValue("load", "ms", 3L);
            builder.AddQuantity("load", "Load time");
            builder.Log("starting");
            builder.LogVerbose("hidden");
            builder.VerboseLog = true;
            builder.LogVerbose("load", "ms", 7, 2.5);

            XElement results = XElement.Parse(builder.GetXMLString());
            // The double 12.5 is expected as "12.5" whatever the machine's culture.
            Assert.Equal("12.5", results.Element("result").Value);
            Assert.Equal("fps", (string)results.Element("result").Attribute("unit"));
            XElement secondary = results.Element("secondaryResults").Element("secondaryResult");
            Assert.Equal(new[] { "3", "load", "ms" }, new[] { secondary.Value, (string)secondary.Attribute("resultName"), (string)secondary.Attribute("unit") });
            // The verbose line logged while verbose logging was off is left out.
            Assert.Equal(new[] { "1:starting", "2:2.5" }, results.Element("log").Elements("logLine").Select(l => (string)l.Attribute("sequenceNumber") + ":" + l.Value));

            builder.Clear();
            // After Clear, GetResults is expected to return null rather than an empty element.
            Assert.Null(builder.GetResults());
        }

        [Fact]
        public void ResultExporterFlattensScoresResultsAndLog()
        {
            IWorkloadResultBuilder builder = BenchmarkUtilityFactory.CreateWorkloadResultBuilder();
            builder.AddPrimaryResult("fps", 12.5);
            builder.AddSecondaryResultValue("load", "ms", 3L);
            builder.AddSecondaryResultValue("load", "ms", 4L);
            builder.Log("started");
            XElement workload = builder.GetResults();
            // The index attribute is the repeat index that RepeatIndices adds to exported names: 2
            // here, and 1 on the hand-built workload below.
            workload.SetAttributeValue("index", 2);

            // Three scores: a named one, one worth 0, and one with an empty overloadId. Set "Set
            // A" has two runs: the first has the same clientId as the set, and the second has a
            // non-numeric result.
            XElement result = new XElement("benchmark",
                new XElement("scores",
                    new XElement("score", new XElement("overloadId", "PCMark score"), new XElement("clientId", "PCMarkScore"), new XElement("score", "2500.5")),
                    new XElement("score", new XElement("overloadId", "Zero"), new XElement("clientId", "Zero score"), new XElement("score", "0")),
                    new XElement("score", new XElement("overloadId", ""), new XElement("clientId", "Unnamed"), new XElement("score", "3"))),
                new XElement("workloads", new XElement("workload", new XElement("clientId", "Set A"), new XElement("runs",
                    new XElement("run", new XElement("clientId", "Set A"), new XElement("workloads", workload)),
                    new XElement("run", new XElement("clientId", "Other"), new XElement("workloads", new XElement("workload", new XAttribute("index", 1), new XElement("result", new XAttribute("unit", "s"), "n/a"))))))));

            ResultExporterDetailLevel details = ResultExporterDetailLevel.ScoresPrimarySecondaryResults | ResultExporterDetailLevel.Log | ResultExporterDetailLevel.RepeatIndices;
            XElement exported = BenchmarkUtilityFactory.CreateResultExporter().Export(result, details);

            List<XElement> results = exported.Element("results").Elements("result").ToList();
            Assert.Equal(2, results.Count);
            Assert.Empty(results[1].Elements());
            // Reading the expected names: spaces become underscores ("Set A" gives Set_A, "Zero
            // score" gives Zero_score). The run named like its set adds no part, while "Other"
            // adds its own. The index follows, then the unit ("__fps", "__s"). The value "n/a" is
            // exported empty, the zero score gives only its name line, and the score with an empty
            // overloadId is left out.
            Assert.Equal(new[]
            {
                "PCMarkScore=PCMark score", "PCMarkScore_PerFrameMs=2500.5", "Zero_score=Zero",
                "Set_A_2__fps=12.5", "Set_A_2_LogLine1__1=started",
                "Set_A_2_SecondaryResult1_load_ms=3", "Set_A_2_SecondaryResult2_load_ms=4", "Set_A_Other_1__s=",
            }, results[0].Elements().Select(e => e.Name + "=" + e.Value));

            // Without the flags, only the scores are left.
            XElement scoresOnly = BenchmarkUtilityFactory.CreateResultExporter().Export(result, ResultExporterDetailLevel.Scores);
            // The three elements are the same score lines as in the detailed export; the flattened
            // results and the log lines are gone.
            Assert.Equal(3, scoresOnly.Element("results").Element("result").Elements().Count());
        }

        [Fact]
        public void LogWritesEntriesAndKeepsOnlyTheNewestLogs()
        {
            IBenchmarkLog log = BenchmarkUtilityFactory.CreateBenchmarkLog();
            List<string> echoed = new List<string>();
            log.OnBenchmarkLogEvent += (sender, args) => echoed.Add(args.Message);
            foreach (string run in new[] { "run1", "run2", "run3" })
            {
                // The arguments are the run folder, the log file name, false, 1 and null. With 1,
                // run1's folder is expected to be gone after three runs while run2 and run3
                // remain.
                log.BeginBenchmark(dir, run, "main.log", false, 1, null);
                log.AddEntry("entry of " + run);
                // An empty entry is expected to be neither echoed nor written, as the checks on
                // echoed and on run3's file show.
                log.AddEntry("");
                log.EndBenchmark();
            }
            // Checked right after the loop, so each event is expected to be raised before AddEntry
            // returns.
            Assert.Equal(new[] { "entry of run1", "entry of run2", "entry of run3" }, echoed);
            Assert.False(Directory.Exists(Path.Combine(dir, "run1")));
            Assert.Equal(new[] { "entry of run3" }, File.ReadAllLines(Path.Combine(dir, "run3", "main.log")));
            Assert.True(File.Exists(Path.Combine(dir, "run2", "main.log")));

            // With 0, run3 is expected to be deleted while run4's own log is kept.
            log.BeginBenchmark(dir, "run4", "main.log", false, 0, null);
            log.AddEntry("entry of run4");
            log.EndBenchmark();
            Assert.False(Directory.Exists(Path.Combine(dir, "run3")));
            Assert.True(File.Exists(Path.Combine(dir, "run4", "main.log")));
        }
    }
}
