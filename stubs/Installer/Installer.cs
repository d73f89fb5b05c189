// Stand-in for the product's installer: it makes what Install Designer expects the installer to
// have made. The install folder (the program's folder, given as the argument) gets the tips
// file; the registry gets HKLM SOFTWARE\unSigned\Install Designer and its Wow6432Node twin with
// Path = the install folder, and HKCU SOFTWARE\unSigned\Install Designer\Settings with the
// subkeys NSIS and Inno Setup; the app-data folder %LOCALAPPDATA%\Fabrikam\Install Designer is
// made. Settings already there are kept. Under Mono the registry lives in files.
using System;
using System.IO;
using Microsoft.Win32;

static class Installer
{
    static int Main(string[] args)
    {
        if (args.Length != 1 || !File.Exists(Path.Combine(args[0], "InstallDesigner.exe")))
        {
            Console.Error.WriteLine("usage: Installer.exe <folder of InstallDesigner.exe>");
            return 2;
        }

        string installFolder = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar);
        File.Copy(Path.Combine(installFolder, "Data", "Tips.txt"), Path.Combine(installFolder, "Tips.txt"), true);

        foreach (string key in new[] { @"SOFTWARE\unSigned\Install Designer", @"SOFTWARE\Wow6432Node\unSigned\Install Designer" })
        {
            using (RegistryKey product = Registry.LocalMachine.CreateSubKey(key))
                product.SetValue("Path", installFolder);
        }

        using (RegistryKey settings = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\unSigned\Install Designer\Settings"))
        {
            settings.CreateSubKey("NSIS").Close();
            settings.CreateSubKey("Inno Setup").Close();
        }

        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fabrikam", "Install Designer"));

        Console.WriteLine("Install Designer is installed in " + installFolder);
        return 0;
    }
}
