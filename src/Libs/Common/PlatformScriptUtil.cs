/*
 * WriteRestartScript saves how this process was started (the executable, any assembly a runtime
 * host was given, the other arguments and the working directory) as a sh script at the app root.
 * ExecuteRestartScript runs that script with /bin/sh, so it must be written first; both methods
 * log failures instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Debug = UnityEngine.Debug;

namespace Assets.Libs.Common
{
    /// <summary>
    /// A shell script under the app root that waits for this process to end and then starts the
    /// program again with the same arguments.
    /// </summary>
    public static class PlatformScriptUtil
    {
        private static string ScriptPath => PathManager.Instance.GetAppRootPath() + "restart.sh";

        private static string Quote(string text)
        {
            // Ends the quote, adds an escaped quote, reopens: it's becomes 'it'\''s', so sh reads
            // any text as one word.
            return "'" + text.Replace("'", "'\\''") + "'";
        }

        public static void WriteRestartScript()
        {
            try
            {
                Process process = Process.GetCurrentProcess();
                string program = process.MainModule.FileName;
                string[] args = Environment.GetCommandLineArgs();
                var command = new List<string> { program };
                // Under a runtime host the first argument is the program's assembly.
                string first = Path.GetFullPath(args[0]);
                // If args[0] already resolves to the executable, adding it would pass the program
                // its own path as an extra argument.
                if (first != program)
                {
                    command.Add(first);
                }
                command.AddRange(args.Skip(1));

                // kill -0 sends no signal and only tests that the pid exists, so the new instance
                // starts after this one has exited.
                File.WriteAllText(ScriptPath, "#!/bin/sh\n" +
                    $"while kill -0 {process.Id} 2>/dev/null; do sleep 0.2; done\n" +
                    $"cd {Quote(Environment.CurrentDirectory)}\n" +
                    "exec " + string.Join(" ", command.Select(Quote)) + "\n");
            }
            catch (Exception e)
            {
                Debug.Log("WriteRestartScript Exception:" + e.Message);
            }
        }

        public static void ExecuteRestartScript()
        {
            try
            {
                Process.Start(new ProcessStartInfo("/bin/sh", "\"" + ScriptPath + "\"") { UseShellExecute = false });
            }
            catch (Exception e)
            {
                Debug.Log("ExecuteRestartScript Exception:" + e.Message);
            }
        }
    }
}
