/*
 * Tests Module1's uninstaller by running Main in a fresh temporary working folder and a private
 * registry, then checking its console lines, the files it leaves and the registry keys it removes.
 * Each test gets its own folder from the constructor, and Dispose deletes it. Install runs a shell
 * script that lays down an installed copy, and RunMain captures what Main prints. The tests
 * compare Main's output line by line, so message order matters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Uninstall_Vista_Toolkit.Tests
{
    // The tests share the working folder, the registry and "/", so they stay in one class, which
    // xunit runs one test at a time.
    public class Module1Tests : IDisposable
    {
        /// <summary>
        /// Uninstall keys under LocalMachine that a full run must remove.
        /// </summary>
        private static readonly string[] Keys =
        {
            @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{EliteVistaToolkit}",
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{7771D84B-EE86-4E1F-B96E-F64310B86EDF}",
        };

        /// <summary>
        /// A new random folder for each test; relative paths such as Elitewin\Elite.exe resolve
        /// inside it once it is the working directory.
        /// </summary>
        private readonly string drive = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string startFolder = Environment.CurrentDirectory;

        static Module1Tests()
        {
            // Mono reads this once per process, so the tests' registry is set before any use of it.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        }

        /// <summary>
        /// Wiping LocalMachine Software stops keys from an earlier test leaking in; false means no
        /// error when nothing is there.
        /// </summary>
        public Module1Tests()
        {
            Directory.CreateDirectory(drive);
            Environment.CurrentDirectory = drive;
            Registry.LocalMachine.DeleteSubKeyTree("Software", false);
        }

        public void Dispose()
        {
            // The old working folder is restored first, so the folder being deleted is no longer
            // current.
            Environment.CurrentDirectory = startFolder;
            Directory.Delete(drive, true);
        }

        private static void Run(string file, string arguments)
        {
            // UseShellExecute false starts the program directly, and a nonzero exit code fails the
            // test at its setup step.
            var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        private static void Install()
        {
            // The script sits beside the test assembly and creates the Elitewin files the tests
            // later read.
            Run("sh", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "install.sh"));
        }

        private static string[] RunMain()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Module1.Main();
            }
            finally
            {
                // The console is restored in finally, so a throwing Main does not leave later
                // output captured.
                Console.SetOut(console);
            }
            // Blank lines are dropped, so only the messages themselves are compared.
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool KeyExists(string key)
        {
            using (var opened = Registry.LocalMachine.OpenSubKey(key))
            {
                return opened != null;
            }
        }

        private static bool EnableLuaExists()
        {
            using (var policies = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
            {
                // GetValue gives null once the value has been deleted.
                return policies.GetValue("EnableLUA") != null;
            }
        }

        [Fact]
        public void InstalledCopyIsRemoved()
        {
            Install();
            var exe = File.ReadAllBytes(@"Elitewin\Elite.exe");
            var ini = File.ReadAllBytes(@"Elitewin\Elite.ini");

            Assert.Equal(new[]
            {
                "File Elite.exe renamed to Elite.old",
                "File Elite.exe deleted",
                "Removing Key One (1)",
                "Removing Key Two (2)",
                "Removing Key 3",
            }, RunMain());
            // Elite.old holds the bytes of the original exe, and the INI keeps its bytes under the
            // .ino name.
            Assert.Equal(exe, File.ReadAllBytes(@"Elitewin\Elite.old"));
            Assert.Equal(ini, File.ReadAllBytes(@"Elitewin\Elite.ino"));
            Assert.False(File.Exists(@"Elitewin\Elite.exe"));
            Assert.All(Keys, key => Assert.False(KeyExists(key)));
            Assert.False(EnableLuaExists());
            // A marker file named uninstalled is left in the working folder after a full run.
            Assert.True(File.Exists("uninstalled"));
        }

        [Fact]
        public void NothingInstalledSaysSo()
        {
            Assert.Equal(new[]
            {
                "File already removed",
                "INI Already removed.",
                "Registry keys already removed.",
                "Registry keys already removed.",
                "Registry keys already removed.",
                "Un-Installer is partial.",
            }, RunMain());
        }

        [Fact]
        public void FailedCopySkipsTheFileStepsButNotTheRegistry()
        {
            Install();
            // Mono copies into a folder of that name without throwing; a link into a missing folder throws.
            Run("ln", @"-s missing/Elite.old 'Elitewin\Elite.old'");

            // Only one line comes before the first key message, so the delete and INI messages are
            // absent.
            Assert.Equal("Removing Key One (1)", RunMain()[1]);
            Assert.True(File.Exists(@"Elitewin\Elite.exe"));
            Assert.False(File.Exists(@"Elitewin\Elite.ino"));
        }

        [Fact]
        public void FirstMissingKeyDoesNotStopTheOthers()
        {
            Install();
            Registry.LocalMachine.DeleteSubKeyTree(Keys[0]);

            // Skip(2) drops the two file-step lines; Key One reports already removed, yet Keys Two
            // and 3 are still removed.
            Assert.Equal(new[]
            {
                "Registry keys already removed.",
                "Removing Key Two (2)",
                "Removing Key 3",
            }, RunMain().Skip(2));
            Assert.False(KeyExists(Keys[1]));
            Assert.False(EnableLuaExists());
        }

        [Fact]
        public void HomeDriveIsTheRootHoldingWindows()
        {
            Assert.Null(Module1.HomeDrive());
            // On Unix the backslash is part of the name, so this creates an entry called \Windows
            // directly under the root.
            Directory.CreateDirectory(@"/\Windows");
            try
            {
                Assert.Equal("/", Module1.HomeDrive());
            }
            finally
            {
                // Removed in finally so later tests again see no Windows folder at the root.
                Directory.Delete(@"/\Windows");
            }
        }
    }
}
