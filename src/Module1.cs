/*
 * Removes an installed program from the drive that holds Windows. It backs up and deletes the
 * executable, copies the settings file, deletes two uninstall registry keys and one policy value,
 * then runs an uninstall script if one exists. HomeDrive supplies the drive root that every file
 * path is built from. The two file steps share one try block, and each registry step and the
 * script step has its own, so a failure only prints a message and the later steps still run. The
 * run ends by waiting for a key press so the output stays on screen.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Uninstall_Vista_Toolkit
{
    internal static class Module1
    {
        public static string strHomeDrive = string.Empty;

        [STAThread()]
        public static void Main()
        {
            // HomeDrive can return null. In C# concatenation a null string acts as empty, so the
            // paths then become relative to the current directory, for example
            // "Elitewin\Elite.exe" instead of "C:\Elitewin\Elite.exe".
            string homeDrive = HomeDrive();

            try
            {
                if (File.Exists(homeDrive + "Elitewin\\Elite.exe"))
                {
                    // The copy overwrites any earlier Elite.old and must succeed before the delete
                    // runs. If it throws, Elite.exe stays in place and the catch below reports it.
                    File.Copy(homeDrive + "Elitewin\\Elite.exe", homeDrive + "Elitewin\\Elite.old", true);
                    Console.WriteLine("File Elite.exe renamed to Elite.old");
                    File.Delete(homeDrive + @"Elitewin\Elite.exe");
                    Console.WriteLine("File Elite.exe deleted");
                }
                else
                {
                    Console.WriteLine("File already removed");
                }

                // This check is skipped when the executable step throws, because both file steps
                // share one try block. The original Elite.ini is kept and only a copy named
                // Elite.ino is written.
                if (File.Exists(homeDrive + "Elitewin\\Elite.ini"))
                {
                    File.Copy(homeDrive + "Elitewin\\Elite.ini", homeDrive + "Elitewin\\Elite.ino", true);
                }
                else
                {
                    Console.WriteLine("INI Already removed.");
                }
            }
            catch (Exception e)
            {
                // The error is recorded for VB Err, shown, and then cleared, and the run moves on
                // to the registry step.
                ProjectData.SetProjectError(e);
                Console.WriteLine("File Elite.exe not removed: " + e.Message);
                ProjectData.ClearProjectError();
            }

            // Each delete has its own try block, so a key that is missing or denied does not stop
            // the ones after it. A missing key or value throws ArgumentException; any other error
            // is a failure and is shown as one.
            try
            {
                // Writing under LocalMachine needs administrator rights. Without them the delete
                // throws an exception other than ArgumentException, and the message reports the
                // keys as not removed.
                My.MyProject.Computer.Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\{EliteVistaToolkit}");
                Console.WriteLine("Removing Key One (1)");
            }
            catch (Exception e)
            {
                ProjectData.SetProjectError(e);
                Console.WriteLine(e is ArgumentException ? "Registry keys already removed." : "Registry keys not removed: " + e.Message);
                ProjectData.ClearProjectError();
            }

            try
            {
                My.MyProject.Computer.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{7771D84B-EE86-4E1F-B96E-F64310B86EDF}");
                Console.WriteLine("Removing Key Two (2)");
            }
            catch (Exception e)
            {
                ProjectData.SetProjectError(e);
                Console.WriteLine(e is ArgumentException ? "Registry keys already removed." : "Registry keys not removed: " + e.Message);
                ProjectData.ClearProjectError();
            }

            try
            {
                // EnableLUA is a value of the Policies\System key, not a subkey; CreateSubKey opens
                // that key for writing.
                using (var policies = My.MyProject.Computer.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
                {
                    // CreateSubKey creates the System key if it is missing, so a missing EnableLUA
                    // value surfaces here as the ArgumentException that the catch reports as
                    // already removed.
                    policies.DeleteValue("EnableLUA");
                }
                Console.WriteLine("Removing Key 3");
            }
            catch (Exception e)
            {
                ProjectData.SetProjectError(e);
                Console.WriteLine(e is ArgumentException ? "Registry keys already removed." : "Registry keys not removed: " + e.Message);
                ProjectData.ClearProjectError();
            }

            try
            {
                if (File.Exists(homeDrive + "Elitewin\\uninstall.bat"))
                {
                    // Runs the script with a hidden window. Passing true with Timeout.Infinite blocks
                    // until the script exits.
                    Interaction.Shell(homeDrive + @"Elitewin\uninstall.bat", AppWinStyle.Hide, true, Timeout.Infinite);
                }
                else
                {
                    Console.WriteLine("Un-Installer is partial.");
                }
            }
            catch (Exception e)
            {
                // Errors from the script step are cleared without printing anything.
                ProjectData.SetProjectError(e);
                ProjectData.ClearProjectError();
            }

            Console.ReadKey();
        }

        /// <summary>
        /// Returns the first drive, in the order the drives are listed, whose root holds a
        /// users\public or Windows folder. Drive names include the root separator, such as "C:\".
        /// Returns null when no drive matches.
        /// </summary>
        public static string HomeDrive()
        {
            var driveNames = new List<string>();

            foreach (var drive in My.MyProject.Computer.FileSystem.Drives)
            {
                driveNames.Add(drive.Name);
            }

            for (int i = 0; i <= driveNames.Count - 1; i++)
            {
                // The non-short-circuit | always runs both existence checks.
                if (Directory.Exists(driveNames[i] + @"\users\public") | Directory.Exists(driveNames[i] + @"\Windows"))
                {
                    return driveNames[i];
                }
            }

            return null;
        }
    }
}
