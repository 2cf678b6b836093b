#!/bin/sh
# Stand-in for a Windows drive on which the toolkit is installed: lays out in the working folder
# what Module1.Main looks for, and creates the two HKLM keys and the EnableLUA value of Main in
# Mono's registry (under $MONO_REGISTRY_PATH when that is set). Paths keep their backslash: under
# Mono each is one file name. There is no cmd.exe here, so uninstall.bat is a shell script that
# leaves the mark file "uninstalled" a moment after it starts; Main starts Elitewin/uninstall.bat,
# and the symlink Elitewin\uninstall.bat lets File.Exists see it.
set -e
printf 'toolkit exe\n' > 'Elitewin\Elite.exe'
printf '[Elite]\ninstalled=1\n' > 'Elitewin\Elite.ini'
mkdir -p Elitewin
printf '#!/bin/sh\nsleep 1\ntouch uninstalled\n' > Elitewin/uninstall.bat
chmod +x Elitewin/uninstall.bat
ln -sf Elitewin/uninstall.bat 'Elitewin\uninstall.bat'
csharp -e 'foreach (var key in new[] {
    @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{EliteVistaToolkit}",
    @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{7771D84B-EE86-4E1F-B96E-F64310B86EDF}" })
    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key).Close();
using (var policies = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
    policies.SetValue("EnableLUA", 0);'
