/*
 * Each test gets its own registry folder. Run starts RegisterContextShellMenu.exe under mono
 * pointed at that folder, and the assertions read the folders and values.xml files Mono writes
 * there, whose key names are lower case. The .pdf key's default value names the ProgID whose shell
 * key receives the verb. Run requires exit code 0 even for refused arguments, and Dispose deletes
 * the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace RegisterContextShellMenu.Tests
{
    // Runs the tool as its user does, with Mono's registry in a folder laid out like a Windows
    // machine whose PDF reader registered the ProgID Reader.Document.
    public class CommandTests : IDisposable
    {
        private readonly string _registry = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string _classes;

        public CommandTests()
        {
            _classes = Path.Combine(_registry, "LocalMachine", "software", "classes");
            Directory.CreateDirectory(Path.Combine(_classes, ".pdf"));
            Directory.CreateDirectory(Path.Combine(_classes, "reader.document", "shell", "open"));
            // The empty value name is the key's default value, which names the ProgID.
            File.WriteAllText(Path.Combine(_classes, ".pdf", "values.xml"),
                              "<values><value name=\"\" type=\"string\">Reader.Document</value></values>");
        }

        private string Verb => Path.Combine(_classes, "reader.document", "shell", "sign with ixnetec");

        private string Run(params string[] args)
        {
            // Arguments are joined with spaces, so a path with spaces must come already quoted, as
            // "/opt/my signer" does.
            var info = new ProcessStartInfo("mono", "RegisterContextShellMenu.exe " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = _registry;
            using (var process = Process.Start(info))
            {
                // Input is closed at once, so any read from the console ends instead of waiting.
                process.StandardInput.Close();
                // Output is read to the end before waiting, so a full pipe cannot stall the tool.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        [Fact]
        public void InstallAddsOneVerbWithTheCommand()
        {
            Run("install", "\"/opt/my signer\"");
            // A second install must not add a second verb.
            Run("install", "\"/opt/my signer\"");

            var shell = Path.GetDirectoryName(Verb);
            var verbs = Array.ConvertAll(Directory.GetDirectories(shell), Path.GetFileName);
            Array.Sort(verbs);
            Assert.Equal(new[] { "open", "sign with ixnetec" }, verbs);
            // The command is the folder plus \SolroNo.exe, quoted, followed by "%1", with the
            // quotes stored as &quot; in the XML.
            Assert.Contains("&quot;/opt/my signer\\SolroNo.exe&quot; &quot;%1&quot;",
                            File.ReadAllText(Path.Combine(Verb, "command", "values.xml")));
        }

        [Fact]
        public void InstallMakesTheShellKeyWhenTheProgIdHasNone()
        {
            // The ProgID's key and its shell key are gone, and install must create them.
            Directory.Delete(Path.Combine(_classes, "reader.document"), true);
            Run("install", "/opt/signer");
            Assert.True(File.Exists(Path.Combine(Verb, "command", "values.xml")));
        }

        [Fact]
        public void UninstallRemovesTheVerbAndSaysWhenThereIsNone()
        {
            Run("install", "/opt/signer");

            Assert.Contains("Uninstalled succesfully", Run("uninstall"));
            Assert.False(Directory.Exists(Verb));
            // A second uninstall finds nothing to remove.
            Assert.Contains("No Sign with Ixnetec extension detected", Run("uninstall"));
        }

        [Fact]
        public void HelpListsTheCommandsAndOtherArgumentsAreRefused()
        {
            Assert.Contains("install <application path> \n uninstall", Run("help"));
            Assert.Contains("No arguments are passed", Run());
            Assert.Contains("No valid arguments.", Run("sign"));
        }

        public void Dispose()
        {
            Directory.Delete(_registry, true);
        }
    }
}
