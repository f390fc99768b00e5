/*
 * Matches the first argument against each network profile's ProfileName and passes the matching
 * profile's subkey name to rundll32, returning a distinct exit code for each failure.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;

namespace WiFiLocation
{
    class Program
    {
        static int Main(string[] args)
        {
            // Exit codes: 1 no argument, 2 no Profiles key, 3 a subkey that cannot be opened, 4
            // access denied, 5 no match, 0 started.
            if (args.Length == 0)
                return 1;

            string guid = null;

            string fullKeyName = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkList\Profiles";
            try {

                RegistryKey rk = Registry.LocalMachine.OpenSubKey(fullKeyName);
                if (rk == null)
                    return 2;

                string[] subKeyNames = rk.GetSubKeyNames();
                foreach (string keyName in subKeyNames)
                {
                    RegistryKey rk2 = Registry.LocalMachine.OpenSubKey(fullKeyName + "\\" + keyName);
                    if (rk2 == null)
                        return 3;
                        
                    string profileName = (string)rk2.GetValue("ProfileName");
                    // This is an ordinal, case-sensitive comparison, and the first matching subkey
                    // wins.
                    if (args[0] == profileName) {
                        guid = keyName;
                        break;
                    }
                }
            } catch (System.Security.SecurityException) {
                return 4;
            }
            if (guid == null)
                return 5;

            string dllArgs = "pnidui.dll,NwCategoryWiz " + guid + " 0";
            // The process is not awaited, so a return of 0 means only that it was launched.
            Process.Start("rundll32.exe", dllArgs);

            return 0;
        }
    }
}
