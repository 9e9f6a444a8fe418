// STAND-IN, not part of the program: plays the part of Windows, which writes these registry keys
// when it detects a monitor. It writes what ZalmeRo's EDIDRegistry reads, through the same
// registry API, into the store that MONO_REGISTRY_PATH names:
//   HKLM\SYSTEM\CurrentControlSet\Enum\DISPLAY\<display ID>\<device ID>
//     DeviceDesc                  "@oem.inf,%<display ID>%;<description>"
//     Device Parameters\EDID      the bytes of the EDID file
//     Control                     a subkey, for an active monitor only
using System;
using System.IO;
using Microsoft.Win32;

public static class RegisterMonitor
{
    public const string DISPLAY_REG_SUBKEY = @"SYSTEM\CurrentControlSet\Enum\DISPLAY";

    public static int Main(string[] args)
    {
        if (args.Length != 5 || (args[4] != "active" && args[4] != "inactive"))
        {
            Console.Error.WriteLine("usage: RegisterMonitor.exe <EDID file> <display ID> <device ID> <description> active|inactive");
            return 2;
        }
        using (RegistryKey device = Registry.LocalMachine.CreateSubKey(string.Format(@"{0}\{1}\{2}", DISPLAY_REG_SUBKEY, args[1], args[2])))
        {
            device.SetValue("DeviceDesc", string.Format("@oem.inf,%{0}%;{1}", args[1], args[3]));
            using (RegistryKey parameters = device.CreateSubKey("Device Parameters"))
            {
                parameters.SetValue("EDID", File.ReadAllBytes(args[0]), RegistryValueKind.Binary);
            }
            if (args[4] == "active")
            {
                device.CreateSubKey("Control").Close();
            }
            else
            {
                device.DeleteSubKeyTree("Control", false);
            }
        }
        Console.WriteLine("Registered {0} as DISPLAY\\{1}\\{2} ({3}).", args[0], args[1], args[2], args[4]);
        return 0;
    }
}
