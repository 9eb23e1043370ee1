/*
 * Adds or removes a "Sign with Ixnetec" right-click verb for PDF files under
 * HKLM\SOFTWARE\Classes, taking the command from the first argument. Without administrator rights
 * it starts itself again through UAC with the same arguments and does nothing more. With them,
 * install finds the ProgID named by the .pdf key and writes shell\Sign with Ixnetec\Command under
 * it, which runs SolroNo.exe from the given folder. Uninstall deletes that verb's subtree. Every
 * elevated path ends by waiting for a line of input.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;

namespace RegisterContextShellMenu
{
    class Program
    {
        static void Main(string[] args)
        {

            // Only the elevated branch reads or writes the registry; a normal user gets the
            // relaunch instead.
            if (!(new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator)))
            {
                var processInfo = new ProcessStartInfo();

                processInfo.UseShellExecute = true;
                processInfo.WorkingDirectory = Environment.CurrentDirectory;
                processInfo.FileName = Application.ExecutablePath;
                // A trailing backslash before a closing quote would escape that quote when the new
                // process parses its command line, so D:\Tools\ is passed as "D:\Tools".
                processInfo.Arguments = string.Join(" ", Array.ConvertAll(args, arg => "\"" + arg.TrimEnd('\\') + "\""));

                // With UseShellExecute on, the "runas" verb brings up the UAC prompt, and
                // declining it makes Process.Start throw the Win32Exception caught below.
                processInfo.Verb = "runas";

                try
                {
                    Process.Start(processInfo);
                    // Main returns after this, so the elevated copy does all the work.
                    Application.Exit();
                }
                catch (Win32Exception)
                {
                    MessageBox.Show(
                        "This utility requires elevated priviledges to complete correctly.",
                        "Error: UAC Authorisation Required",
                        MessageBoxButtons.OK);
                }
            }
            else
            {
                // Main checks for no arguments here, before any args[0] test that would otherwise
                // throw.
                if (args.Length == 0)
                {
                    Console.WriteLine("No arguments are passed. Please check help.");
                    Console.WriteLine("Press any key to continue . . .");
                    Console.ReadLine();
                    return;
                }
                // "install" with no path is not handled here and falls through to the "No valid
                // arguments." message at the end.
                if (args[0] == "install" && args.Length > 1)
                {
                    // The key is opened writable because CreateSubKey is called on it below.
                    RegistryKey root = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes", true);

                    // The default value of .pdf is the ProgID, so if it holds X, the verb is
                    // written to X\shell in the lines that follow.
                    string pdfApplication = (string)root.OpenSubKey(".pdf").GetValue("");
                    Console.WriteLine("Pdf default application defined:" + pdfApplication + "\n");


                    Console.WriteLine("Adding context menu extension registry.");

                    String regShell = string.Format(@"{0}\shell", pdfApplication);

                    // CreateSubKey opens the key if it already exists, so running install twice
                    // leaves a single entry, and it makes the ProgID's shell key if it has none.
                    RegistryKey shell = root.CreateSubKey(regShell).CreateSubKey("Sign with Ixnetec");

                    // The verb key is opened again writable by its full path, and its Command
                    // child's default value is the command line the shell runs.
                    RegistryKey command = root.OpenSubKey(
                        string.Format(@"{0}\shell\Sign with Ixnetec", pdfApplication), true).CreateSubKey("Command");

                    // Quotes are stripped because the relaunch wraps every argument in quotes; the
                    // exe's path and "%1" are then quoted each on their own.
                    String applicationPath = args[1].Replace("\"", "");
                    // For example, "C:\My Tools" gives: "C:\My Tools\SolroNo.exe" "%1", where the
                    // shell substitutes the clicked file for %1.
                    command.SetValue("", "\"" + applicationPath + "\\SolroNo.exe\" \"%1\"");


                    Console.ForegroundColor = ConsoleColor.Green;
                    Console.WriteLine(@"++++++++++++++++++++++++++++++++++++++++++++++++++++++");
                    Console.WriteLine(@"Installed succesfully");
                    Console.ResetColor();
                    Console.WriteLine("Press any key to continue . . .");
                    Console.ReadLine();

                    return;
                }
                if (args[0] == "uninstall")
                {
                    // This key is read-only, and only the shell key opened at the delete asks for
                    // write access.
                    RegistryKey root = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes");

                    string pdfApplication = (string)root.OpenSubKey(".pdf").GetValue("");
                    Console.WriteLine("Pdf default application defined:" + pdfApplication + "\n");


                    Console.WriteLine("Deleting context menu extension registry.");


                    // A null here means install never ran for the current ProgID, so nothing is
                    // deleted.
                    if (root.OpenSubKey(
                        string.Format(@"{0}\shell\Sign with Ixnetec", pdfApplication), true) == null)
                    {
                        Console.WriteLine("No Sign with Ixnetec extension detected");
                        Console.WriteLine("Press any key to continue . . .");
                        Console.ReadLine();
                        return;
                    }
                    
                    // DeleteSubKeyTree removes the verb together with its Command child in one
                    // call.
                    root.OpenSubKey(
                            string.Format(@"{0}\shell", pdfApplication), true).DeleteSubKeyTree("Sign with Ixnetec");
                    
                    

                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine(@"-------------------------------------------------");
                    Console.WriteLine(@"Uninstalled succesfully");
                    Console.ResetColor();
                    Console.WriteLine("Press any key to continue . . .");
                    Console.ReadLine();

                    return;
                }
                if (args[0] == "help")
                {
                    Console.WriteLine("Available commands: \n install <application path> \n uninstall \n\n Example: 'install D:\\Projects\\wsign\\IxnetecSign\\bin\\Debug'");
                    Console.WriteLine("Press any key to continue . . .");
                    Console.ReadLine();

                    return;
                }

                // Reached by any other first argument, including "install" with no path.
                Console.WriteLine("No valid arguments.");
                Console.WriteLine("Press any key to continue . . .");
                Console.ReadLine();
            }
        }
    }
}
