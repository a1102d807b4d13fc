/*
 * Exercises the benchmark front end without any server: license fallback when a key is not
 * accepted, the XML definition a BenchmarkPlanner builds from enabled suites, sets and settings,
 * translation of run events into log lines, result file naming under the save folder, starting and
 * stopping the helper through SystemManager, and the round trip of saved options. The tests on
 * save path, current directory and options change process-wide state and put it back in finally
 * blocks so later tests do not see it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Minotec.BenchmarkUtility;
using Minotec.PCMark7.PCMarkEssence;
using Xunit;

namespace Tests
{
    public class PCMarkEssenceTests
    {
        [Fact]
        public void KeyThatIsNotValidStaysBasicAndIsCleared()
        {
            // The key is placed on the static Identifier before the manager is built, and the test
            // then expects construction alone to have rejected it and blanked the key.
            Identifier.Key = "AAAA-BBBB-CCCC-DDDD";
            // A null messenger is passed, so this outcome comes without any online answer.
            LicenseManager manager = new LicenseManager(null, "1.0");
            Assert.Equal(LicenseManager.ProductEdition.Basic, manager.Edition);
            Assert.False(manager.IsLicenseUpgraded());
            Assert.Equal("", Identifier.Key);
        }

        [Fact]
        public void DefinitionHoldsTheEnabledSuitesSetsAndThePlannerSettings()
        {
            BenchmarkPlanner planner = new BenchmarkPlanner();
            planner.Platform = PlatformInfo.Platform_Windows7;
            planner.RepeatCount = 2;
            planner.EnableSuite(BenchmarkSuite.SuiteType.Productivity, true);
            planner.EnableSuite(BenchmarkSuite.SuiteType.Computation, true);
            planner.EnableSuite(BenchmarkSuite.SuiteType.PCMark, false);
            // A single set can be switched off by name even though both of its suites stay
            // enabled.
            planner.EnableSet(Name.TextEditing, false);

            XElement definition = planner.GetDefinition();

            var sets = definition.Element("sets").Elements("set").Select(s => s.Element("name").Value).ToList();
            // The expected order is Productivity's sets, then Computation's sets not already
            // listed, without TextEditing; a set shared by both suites must appear only once, in
            // its first-seen position.
            var expected = BenchmarkSuite.Sets(BenchmarkSuite.SuiteType.Productivity).Concat(BenchmarkSuite.Sets(BenchmarkSuite.SuiteType.Computation)).Distinct().Where(s => s != Name.TextEditing);
            Assert.Equal(expected, sets);
            // Single throws if a setting name is missing or repeated, so each setting must appear
            // exactly once; the lambda captures the variable, so it reads the rebuilt definition
            // after the reassignment below.
            Func<string, string> setting = name => definition.Element("settings").Elements("setting").Single(s => s.Element("name").Value == name).Element("value").Value;
            // Settings are written as strings: repeat count 2 becomes "2" and the Windows 7
            // platform becomes "windows7".
            Assert.Equal("2", setting("repeat_count"));
            Assert.Equal("windows7", setting("platform"));
            Assert.Equal(planner.BenchmarkRunId, setting("benchmark_run_id"));
            Assert.False(planner.DefaultSettings);

            // Clear puts every setting back, so a cleared planner writes what a new one writes.
            planner.Runtime = 1;
            planner.PreWorkSleep = 1;
            planner.EnableStorageMarker = true;
            planner.EnableHardwareMfts = false;
            planner.Clear();
            Assert.True(planner.DefaultSettings);
            // The platform is assigned again after Clear so the second definition is built under
            // the same platform as the first.
            planner.Platform = PlatformInfo.Platform_Windows7;
            definition = planner.GetDefinition();
            // After Clear, runtime is 15000 and pre-work sleep 5000 although both were set to 1
            // above; the storage marker is off as "0" and hardware MFTs on as "1", so booleans are
            // written as 0 or 1.
            Assert.Equal("15000", setting("runtime"));
            Assert.Equal("5000", setting("pre_work_sleep"));
            Assert.Equal("0", setting(Minotec.PCMark7.PCMarkEssence.SettingName.EnableStorageMarker));
            Assert.Equal("1", setting(Minotec.PCMark7.PCMarkEssence.SettingName.EnableHardwareMFTs));
        }

        [Fact]
        public void WebBrowsingWorkloadsFindTheirPagesInTheShippedArchive()
        {
            BenchmarkPlanner planner = new BenchmarkPlanner();
            planner.Platform = PlatformInfo.Platform_Windows7;
            planner.EnableSuite(BenchmarkSuite.SuiteType.PCMark, true);
            planner.EnableSuite(BenchmarkSuite.SuiteType.Lightweight, true);
            planner.EnableSuite(BenchmarkSuite.SuiteType.Entertainment, true);

            Func<XElement, string, string> setting = (workload, name) => workload.Element("settings").Elements("setting").Single(s => s.Element("name").Value == name).Element("value").Value;
            // Picks the workloads whose binary setting names the web browser executable; four are
            // expected across the three enabled suites.
            var browsing = planner.GetDefinition().Descendants("workload").Where(w => setting(w, "binary") == "WebBrowser2.exe").ToList();
            Assert.Equal(4, browsing.Count);
            foreach (XElement workload in browsing)
            {
                // A fresh reader per workload checks each archive on its own; the archive name is
                // resolved against the base data path.
                IArchiveReader reader = BenchmarkUtilityFactory.CreateArchiveReader();
                reader.AddArchiveFile(Path.Combine(PathManager.BaseDataPath(), setting(workload, "archive")));
                // The pages setting is a semicolon-separated list; each page is read at the source
                // folder plus a backslash plus the page name, and an empty read fails the test.
                foreach (string page in setting(workload, "pages").Split(';'))
                {
                    Assert.NotEmpty(reader.ReadFileBytes(setting(workload, "source") + "\\" + page));
                }
            }
        }

        [Fact]
        public void CustomSuiteSettingThatConflictsWithThePlannerIsRejected()
        {
            BenchmarkPlanner planner = new BenchmarkPlanner();
            planner.Platform = PlatformInfo.Platform_Windows7;
            BenchmarkSuite custom = new BenchmarkSuite(BenchmarkSuite.SuiteType.Custom);
            // The custom suite sets repeat_count to 7 in its own definition; Assert.Throws demands
            // exactly Exception from GetDefinition, not a subclass.
            custom.Definition = XElement.Parse("<benchmark><settings><setting><name>repeat_count</name><value>7</value></setting></settings><sets /></benchmark>");
            planner.AddSuite(custom);
            Assert.Throws<Exception>(() => planner.GetDefinition());
        }

        [Fact]
        public void RunEventsAreTranslatedToLogText()
        {
            BenchmarkRunEventArgs args = new BenchmarkRunEventArgs();
            args.Clear();
            args.m_Set = "Text editing";
            args.m_Workload = "Sleeper";
            args.m_SetIndex = 2;
            args.m_TotalSets = 5;
            args.m_RepeatIndex = 2;
            args.m_TotalRepeats = 3;
            // The constructor flag sets verbosity: the quiet translator returns an empty string
            // for workload-init events, while the verbose one prints them.
            BenchmarkRunEventTranslator quiet = new BenchmarkRunEventTranslator(false);
            BenchmarkRunEventTranslator verbose = new BenchmarkRunEventTranslator(true);

            args.m_Type = BenchmarkRunEventArgs.Type.BeginSet;
            // Begin set text is the set index over the total, then the pass as repeat index over
            // total, then the set name.
            Assert.Equal("[Begin set] 2/5 (pass 2/3) Text editing", quiet.Translate(args));
            args.m_Type = BenchmarkRunEventArgs.Type.BeginWorkloadInit;
            Assert.Equal("", quiet.Translate(args));
            // Verbose workload-init text keeps a trailing space after the workload name.
            Assert.Equal("[Begin Workload Init] Sleeper ", verbose.Translate(args));
            args.m_Type = BenchmarkRunEventArgs.Type.Error;
            args.m_Message = "failed";
            // Error events print only their message.
            Assert.Equal("[Error] failed", quiet.Translate(args));
        }

        [Fact]
        public void ResultFileNamesGoToTheSaveFolderWithTheirExtension()
        {
            // A unique folder under the temp path keeps this test off any real save location; it
            // is deleted in finally.
            string folder = Path.Combine(Path.GetTempPath(), "pm-tests-" + Guid.NewGuid().ToString("N"));
            Options.Default.DefaultSavePath = folder;
            try
            {
                // A bare name gets the save folder prepended and its .txt extension replaced by
                // the result extension.
                Assert.Equal(Path.Combine(folder, "run.pcmark-7-result"), PathManager.NormalizeDefaultDirResultFileName("run.txt"));
                // EnsureExtension swaps an existing extension for xml rather than appending to it.
                Assert.Equal(Path.Combine(folder, "run.xml"), PathManager.EnsureExtension(Path.Combine(folder, "run.pcmark-7-result"), "xml"));
                Assert.Equal(Path.Combine(folder, "run.xml"), PathManager.UniquifyFileName("run", "xml"));
                File.WriteAllText(Path.Combine(folder, "run.xml"), "");
                File.WriteAllText(Path.Combine(folder, "run_1.xml"), "");
                // With run.xml and run_1.xml present the numbering moves on to run_2.xml, and the
                // .txt of the input is dropped first.
                Assert.Equal(Path.Combine(folder, "run_2.xml"), PathManager.UniquifyFileName("run.txt", "xml"));
                // An empty name falls back to the machine name followed by an underscore.
                Assert.StartsWith(Path.Combine(folder, Environment.MachineName + "_"), PathManager.UniquifyFileName("", "xml"));
            }
            finally
            {
                // Clears the stored save path so later tests see no save folder.
                Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.DefaultSavePath = "";
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SystemManagerStartsAndStopsTheHelperBesideTheProgram()
        {
            // The program runs from out/bin, where the helper is built, and finds it there.
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetFullPath(Path.Combine(PathManager.BaseBinaryPath(), "..", "bin"));
            try
            {
                // A bound of 10 seconds, below the 30 s wait of an unanswered command, shows that
                // both Start and Stop were answered.
                Stopwatch watch = Stopwatch.StartNew();
                SystemManager manager = new SystemManager();
                manager.Start();
                manager.Stop();
                // Each command that goes unanswered waits 30 s.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), watch.Elapsed.ToString());
            }
            finally
            {
                // The current directory is process-wide, so it is put back even when the test
                // fails.
                Environment.CurrentDirectory = current;
            }
        }

        [Fact]
        public void OptionsSavedAreReadBack()
        {
            // Options.Default is shared, so the original AutoSave is kept and the options are
            // restored and saved again in finally.
            Options options = Options.Default;
            bool autoSave = options.AutoSave;
            try
            {
                // Flipping AutoSave makes the saved value differ from whatever was stored before.
                options.AutoSave = !autoSave;
                options.Server = ServerChoice.Localhost;
                options.Save();
                // The values are changed back in memory without saving; after Reload the saved
                // values must show again, proving Save persisted them.
                options.AutoSave = autoSave;
                options.Server = ServerChoice.Official;
                Minotec.PCMark7.PCMarkEssence.Properties.Settings.Default.Reload();
                Assert.Equal(!autoSave, options.AutoSave);
                Assert.Equal(ServerChoice.Localhost, options.Server);
            }
            finally
            {
                options.AutoSave = autoSave;
                options.Server = ServerChoice.Official;
                options.Save();
            }
        }
    }
}
