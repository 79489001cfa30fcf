using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Garnelia.Common
{
    /// <summary>
    /// Runs shell commands through a hidden cmd.exe and reports failure from what the commands
    /// write to stderr.
    /// </summary>
    public class ProcessWrapper
    {
        //https://stackoverflow.com/questions/48291057/run-bat-file-in-a-process-and-return-messages

        public void RunWaitExternalExeDirectly ()
        {

        }

        /// <summary>
        /// Dapat memberi feedback pesan error yang 'diterima' setelah dijalankan. <para/>
        /// Command CMD... Contoh variahble yang valid: <para/>
        ///     df -k | awk '$NF == "/" { printf "%s", $5 }' <para/>
        /// Contoh yang valid: <para/>
        ///     zbackup.exe restore C:\BackupData\master "mybup-master-20210926|20210926.zbackup" * | tar -x -C D:\Restore <para/>
        ///     robocopy "M:\BackupData\master" "D:\Restore" /mir /mov /r:30 /fft /z /np /unicode /non /NDL <para/>
        /// </summary>
        public Kembali RunWaitExternalExeViaCMD (string command)
        {
            // Wraps the single command in a list so both overloads share one execution path.
            var c = new System.Collections.Generic.List<string>();
            c.Add(command);
            return RunWaitExternalExeViaCMD(c);
        }

        /// <summary>
        /// Dapat memberi feedback pesan error yang 'diterima' setelah dijalankan. <para/>
        /// Command CMD... Contoh yang valid: <para/>
        /// zbackup.exe restore C:\BackupData\master "mybup-master-20210926|20210926.zbackup" * | tar -x -C D:\Restore <para/>
        /// robocopy "M:\BackupData\master" "D:\Restore" /mir /mov /r:30 /fft /z /np /unicode /non /NDL <para/>
        /// </summary>
        public Kembali RunWaitExternalExeViaCMD (System.Collections.Generic.List<string> commandPerLineBerurutan)
        {
            // Each command is written as a line on cmd's stdin, so the commands run one after
            // another in a single shell.
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            // All three streams are redirected. UseShellExecute must be false for redirection to
            // work.
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.Start();

            foreach (var command in commandPerLineBerurutan)
            {
                process.StandardInput.WriteLine(command);
            }
            // Closing stdin ends the shell once the last command finishes. Without this, ReadToEnd
            // would wait forever.
            process.StandardInput.Close();

            //String = "" > kalau tidak ada pesan outputnya
            // Stderr is read alongside stdout, so a full stderr pipe cannot stall the commands.
            var stdErrTask = process.StandardError.ReadToEndAsync();
            string stdOut = process.StandardOutput.ReadToEnd();
            string stdErr = stdErrTask.Result;
            process.WaitForExit();
            process.Dispose();

            //Kalau true tidak ada error
            var k = new Kembali();
            // Success is assumed by default. Only "Access is denied" in stderr, matched without
            // regard to case, turns it to false. Any other stderr text still counts as success.
            k.Sukses = true;

            //08:23:41 WARNING(3): RestoreIndexRecords = Access is denied
            //08:23:41 ERROR(3): CreateFileW(path = "...\restore\data\base01.dbt") > Access is denied
            //08:23:41 INFO(2): Reference count file written.
            if (StringTool.Contains(stdErr, "Access is denied", StringComparison.OrdinalIgnoreCase))
            {
                k.Sukses = false;
            }
            // The full stderr text is returned even when Sukses is true. It is an empty string
            // when nothing was written.
            k.PesanError = stdErr;

            return k;
        }
    }
}
