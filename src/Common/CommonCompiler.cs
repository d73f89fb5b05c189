/*
 * Builds an installer script from an embedded template for NSIS or Inno Setup, runs the external
 * compiler on it in a per-platform temp folder, and reports the outcome in a CompileResults. On
 * success it records the expected installer path and can launch it. On failure it parses the
 * compiler log for an error message and script line, and opens the raw log in the shell's default
 * viewer if parsing finds nothing. NSIS writes its own log through /O. For Inno Setup, stdout and
 * stderr are captured asynchronously into _innoSetupOutput by the two event handlers, and
 * ReadInnoSetupLogErrorDetails later scans that list. Because the list is instance state,
 * concurrent compiles on one instance would share it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using InstallDesigner.Properties;
using InstallDesigner.Scripts;
using System.Windows.Forms;

namespace InstallDesigner.Common
{
    class CommonCompiler
    {
        #region Private Fields

        /// <summary>
        /// Appended to the error text when an abort marker is found in the compiler output, to
        /// suggest likely causes.
        /// </summary>
        const string coRunningAdminMessage = "Possible reasons:" +
             "  ● Setup is already running" +
             "  ● Install Designer was not launched as Administrator";

        /// <summary>
        /// InnoSetup compiler does not support reading of compiler output from stdout (OutputData)
        /// so we need to write it to file, and then read it. 
        /// </summary>
        List<string> _innoSetupOutput;

        #endregion

        #region methods

        #region CompileAndGetResults

        /// <summary>
        /// Compile and get results
        /// </summary>
        /// <param name="compileDetails">compile details</param>
        /// <param name="compileResults">compile results</param>
        /// <returns>Compiled successfully or not</returns>
        public bool CompileAndGetResults(
            CompileDetails compileDetails,
            out CompileResults compileResults)
        {
            try
            {
                // Ends with a separator so that file names can be joined by plain concatenation,
                // for example the temp path plus "InstallDesigner_Nsis\" plus "Nsis.nsi";
                // CreateDirectory does nothing if the folder already exists.
                var tempPath = Path.GetTempPath() + "InstallDesigner_" +
                    compileDetails.DesignerPlatform.ToString() + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(tempPath);

                var templateFile = tempPath;
                var logFile = tempPath + "compile-log.txt";
                string args = string.Empty;
                // Stays null for a platform with no case below; the first Replace then throws, and
                // the catch reports the message in ErrorText.
                string template = null;

                switch (compileDetails.DesignerPlatform)
                {
                    case DesignerPlatform.Nsis:
                        templateFile += "Nsis.nsi";

                        template = Resources.Nsis;
                        // /V4 gives makensis full verbosity, and /O sends its output to logFile,
                        // which ReadNsisLogErrorDetails reads on failure.
                        args = string.Format("/V4 /O\"{0}\" \"{1}\"", logFile,
                            templateFile);
                        break;

                    case DesignerPlatform.InnoSetup:
                        templateFile += "InnoSetup.iss";
                        template = Resources.InnoSetup;
                        // For Inno Setup, /O sets the output folder to the temp folder, so the
                        // built installer lands beside the script.
                        args = string.Format(
                            "/O\"{0}\" \"{1}\"", tempPath, templateFile);
                        break;
                }

                //Include file
                template = template.Replace(
                    "@INCLUDE_FILE@", compileDetails.ScriptFile);

                //Custom Page functions
                template = template.Replace(
                    "@CUSTOM_PAGE_FUNCTIONS@",
                     compileDetails.CustomPageFunctions);

                //For Inno Setup
                template = template.Replace(
                   "@OUTPUT_DIR@", tempPath);

                //Save file
                if (compileDetails.DesignerPlatform == DesignerPlatform.InnoSetup)
                {
                    // The placeholders have already been substituted, so this is the final script;
                    // it overwrites the script from the previous compile.
                    File.WriteAllText(templateFile, template, Encoding.UTF8);
                }
                else
                {
                    File.WriteAllText(templateFile, template, Encoding.UTF8);
                }

                //Launch process
                var process = Process.Start(
                        new ProcessStartInfo()
                        {
                            FileName = compileDetails.CompilerPath,
                            WorkingDirectory = tempPath,
                            Arguments = args,
                            UseShellExecute = false,
                            CreateNoWindow = true,
                            WindowStyle = ProcessWindowStyle.Hidden,
                            RedirectStandardError = true,
                            RedirectStandardOutput = true
                        }
                 );

                //Workaround to get process output in Inno Setup case
                if (compileDetails.DesignerPlatform == DesignerPlatform.InnoSetup)
                {
                    // A fresh list per compile keeps the output of an earlier run from being
                    // scanned for errors.
                    _innoSetupOutput = new List<string>();
                    process.OutputDataReceived +=
                        new DataReceivedEventHandler(process_OutputDataReceived);
                    process.ErrorDataReceived +=
                        new DataReceivedEventHandler(process_ErrorDataReceived);
                    // Asynchronous reading can start only after the process has started with
                    // redirected streams; lines then arrive through the two handlers.
                    process.BeginErrorReadLine();
                    process.BeginOutputReadLine();
                }

                //Wait
                process.WaitForExit();

                //Write the Inno Setup output to log file
                if (compileDetails.DesignerPlatform == DesignerPlatform.InnoSetup)
                {
                    // The parameterless WaitForExit waits for the asynchronous streams to finish,
                    // so the list is complete here; writing it to logFile lets the failure path
                    // open it just like the NSIS log.
                    var output = _innoSetupOutput.ToArray();
                    File.WriteAllLines(logFile, output);
                }

                //Set results
                compileResults = new CompileResults();
                // Success is decided only by a zero exit code from the compiler.
                compileResults.Success = process.ExitCode == 0;
                compileResults.DesignerPlatform = compileDetails.DesignerPlatform;
                compileResults.TemplateFile = templateFile;

                if (process.ExitCode == 0)
                {
                    //Create process start info for running the compiled exe
                    var psi = new ProcessStartInfo();
                    // The installer is looked for under a fixed name in the temp folder; ExeFile
                    // is set even when Run is false.
                    psi.FileName = tempPath + "Example.exe";
                    compileResults.ExeFile = psi.FileName;
                    psi.WorkingDirectory = Path.GetTempPath();
                    psi.UseShellExecute = false;

                    //If we need to run after successful compile
                    if (compileDetails.Run)
                    {
                        //Run in new process
                        Process.Start(psi);
                    }
                }
                else
                {
                    // Prepared to open the log with its shell association, but it is started only
                    // if the platform parser finds no error details.
                    var psi = new ProcessStartInfo();
                    psi.FileName = logFile;
                    compileResults.LogFile = logFile;
                    psi.WorkingDirectory = tempPath;
                    psi.UseShellExecute = true;
                    psi.Verb = "open";

                    switch (compileDetails.DesignerPlatform)
                    {
                        case DesignerPlatform.Nsis:
                            // A true result means ErrorText (and possibly ErrorLine) were filled
                            // from the log, so the user is not shown the raw file.
                            if (!this.ReadNsisLogErrorDetails(compileResults))
                            {
                                Process.Start(psi);
                            }
                            break;

                        case DesignerPlatform.InnoSetup:
                            if (!this.ReadInnoSetupLogErrorDetails(compileResults))
                            {
                                Process.Start(psi);
                            }
                            break;
                    }


                }

                // Matches compileResults.Success.
                return process.ExitCode == 0;
            }

            catch (Exception exception)
            {
                // On an exception, ErrorText tells why; ErrorLine and LogFile stay at their defaults.
                compileResults = new CompileResults();
                // ErrorLine remains 0 here.
                compileResults.Success = false;
                compileResults.DesignerPlatform = compileDetails.DesignerPlatform;
                compileResults.ErrorText = exception.Message;
            }

            return false;
        }

        #endregion

        #region ReadNsisLogErrorDetails

        /// <summary>
        /// Read Nsis log error details
        /// </summary>
        /// <param name="compileResults">compile results</param>
        /// <returns>Log found</returns>
        bool ReadNsisLogErrorDetails(CompileResults compileResults)
        {
            // Marker texts searched for in the makensis log.
            var errorString = "Error: ";
            var lineString = "on line ";
            var scriptError = "Error in script";
            var includeString = "!include:";
            var abortString = "Error - aborting creation process";

            try
            {
                // LogFile was set by the caller just before this method runs.
                var log = File.ReadAllLines(compileResults.LogFile);

                // Scans from the end, so the last error in the log is the one reported; the loop
                // stops before index 0, which keeps log[i - 1] in range.
                for (int i = log.Length - 1; i > 0; i--)
                {
                    //Look for an error message, Set line from next line.
                    if (log[i].Contains(errorString))
                    {
                        compileResults.ErrorText = log[i] + Environment.NewLine + log[i + 1];

                        //on line 6
                        if (log[i + 1].Contains(lineString))
                        {
                            var lineNumber = string.Empty;
                            for (int j = log[i + 1].IndexOf(lineString) +
                                lineString.Length; j < log[i + 1].Length &&
                                log[i + 1][j] != ' '; j++)
                            {
                                lineNumber += log[i + 1][j].ToString();
                            }
                            // Non-numeric text makes int.Parse throw; the catch returns false, and
                            // the raw log is opened.
                            compileResults.ErrorLine = int.Parse(lineNumber.Trim());
                        }

                        return true;
                    }

                    else if (log[i].Contains(abortString))
                    {
                        // This branch does not return, so the scan continues upward. A later match
                        // of either other marker replaces this text. If none is found, the method
                        // returns false, and the log opens with this text still in ErrorText.
                        compileResults.ErrorText = log[i] + ": " + log[i - 1] + " " + Environment.NewLine +
                            Environment.NewLine + coRunningAdminMessage;

                        compileResults.ErrorLine = 0;
                    }

                    else if (log[i].Contains(scriptError))
                    {
                        // When the line before is an !include line, that line and the one before
                        // it are added for context.
                        if (log[i - 1].Contains(includeString))
                        {
                            compileResults.ErrorText = log[i - 2] + Environment.NewLine +
                                log[i - 1] + Environment.NewLine + log[i];
                        }
                        else
                        {
                            compileResults.ErrorText = log[i - 1] + Environment.NewLine + log[i];
                        }


                        // The line number is taken from the line before when that line has "on
                        // line "; otherwise it comes from the matched line itself.
                        int j = i;
                        if (log[j - 1].Contains(lineString)) j -= 1;

                        //Compilation terminated, error at: "5, 1" - on line 9
                        if (log[j].Contains(lineString))
                        {
                            var lineNumber = string.Empty;
                            for (int k = log[j].IndexOf(lineString) +
                                lineString.Length; k < log[j].Length && log[j][k] != ' '; k++)
                            {
                                // Same digit collection as above, stopping at a space or the end
                                // of the line.
                                lineNumber += log[j][k].ToString();
                            }
                            compileResults.ErrorLine = int.Parse(lineNumber.Trim());
                        }

                        return true;
                    }
                }

                // No marker matched, so the caller falls back to opening the log.
                return false;
            }
            catch (Exception)
            {
            }

            return false;
        }

        #endregion

        #region ReadInnoSetupLogErrorDetails

        /// <summary>
        /// Read Inno Setup log error details
        /// </summary>
        /// <param name="compileResults">compile results</param>
        /// <returns>Log found</returns>
        bool ReadInnoSetupLogErrorDetails(CompileResults compileResults)
        {
            // Marker texts searched for in the captured Inno Setup output.
            var errorString = "Error on line ";
            var abortString = "Error 32:";

            try
            {
                // Scans the captured lines from the end, so the last error wins; index 0 is not
                // examined.
                for (int i = _innoSetupOutput.Count - 1; i > 0; i--)
                {
                    //Look for an error message, Set line from next line.
                    if (_innoSetupOutput[i].Contains(errorString))
                    {
                        var lineNumber = string.Empty;
                        for (int j = errorString.Length; _innoSetupOutput[i][j] != ' '; j++)
                        {
                            lineNumber += _innoSetupOutput[i][j].ToString();
                        }
                        // The line after the error is included as well.
                        compileResults.ErrorText = _innoSetupOutput[i] + Environment.NewLine +
                            _innoSetupOutput[i + 1];
                        // ErrorLine is the script line reported by the compiler.
                        compileResults.ErrorLine = int.Parse(lineNumber.Trim());

                        return true;
                    }

                    else if (_innoSetupOutput[i].Contains(abortString))
                    {
                        // Combines the marker line, the line after it and the administrator hint;
                        // ErrorLine 0 means there is no line to point to.
                        compileResults.ErrorText = _innoSetupOutput[i] + " " +
                            _innoSetupOutput[i + 1] + " " + Environment.NewLine +
                            Environment.NewLine + coRunningAdminMessage;

                        compileResults.ErrorLine = 0;

                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
            }

            return false;
        }

        #endregion

        #region process_ErrorDataReceived

        void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // The list exists only during an Inno Setup compile; the check ignores events when it
            // has not been created.
            if (_innoSetupOutput != null)
            {
                // A null Data marks the end of a stream; it is stored as an empty line, so both
                // end markers add blank entries. The two streams come on two threads.
                lock (_innoSetupOutput)
                    _innoSetupOutput.Add((e.Data == null) ? string.Empty : e.Data);
            }
        }

        #endregion

        #region process_OutputDataReceived

        void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (_innoSetupOutput != null)
            {
                // Same handling as the error stream; locking the shared list keeps the two
                // streams' concurrent Add calls from corrupting it.
                lock (_innoSetupOutput)
                    _innoSetupOutput.Add((e.Data == null) ? string.Empty : e.Data);
            }
        }

        #endregion

        #endregion
    }
}
