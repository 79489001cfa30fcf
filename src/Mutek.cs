using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using System;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Garnelia.Common
{
    /// <summary>
    /// Single-instance guard built on a named system mutex. The mutex handle is kept in a static
    /// field for the life of the process.
    /// </summary>
    public class Mutek
    {
        /// <summary>
        /// Must stay referenced. If the mutex were collected or closed, it would be released and a
        /// second copy could start.
        /// </summary>
        private static Mutex mutexMustStayInMemory;

        /// <summary>
        /// PROGRAM YANG LOADING WINFORM NYA LAMA... BIASANYA POP UP MENTAL-MENTAL APP INI DOUBLE CLICK... Gunakan buat cegah double click
        /// </summary>
        /// <param name="affectedAllUserOS">true = aplikasi harus hanya 1x terload seluruh windows OS/user</param>
        /// <param name="unikStringByUser">tentukan sendiri string nama Mutek yang unik. Jika kosong, maka diisi nama assembly entry</param>
        /// <exception cref="Exception"></exception>
        public static bool SudahAdaInstanceProgramIniRunning (bool affectedAllUserOS, bool raiseError = true, string unikStringByUser = null)
        {
            //:::::::::::::::::::::::::::::::::::::MOD-2016/03/09 (Kalo di debug SELALU notifikasi ini muncul...) :::::::::::::::::::::::::
            if (Debugger.IsAttached) { return false; }
            //:::::::::::::::::::::::::::::::::::::MOD-2016/03/09 (Kalo di debug SELALU notifikasi ini muncul...) :::::::::::::::::::::::

            if (SudahAdaMutexStringUnikIni(affectedAllUserOS, out Mutek.mutexMustStayInMemory, unikStringByUser))
            {
                //Sudah ada mutex string unik seperti itu
                if (raiseError)
                {
                    // The two messages differ only in scope. One covers the whole machine, the
                    // other covers only the current Windows user session.
                    if (affectedAllUserOS)
                    {
                        MessageBox.Show("There is already this program (" + Assembly.GetEntryAssembly().GetName().Name + ") active in memory!" + Environment.NewLine +
                            "This program can only run as 1 instance on this computer." + Environment.NewLine + Environment.NewLine +
                            "Please kill the running program using Task Manager or restart your computer to try again.",
                            "Another instance already running", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show("There is already this program (" + Assembly.GetEntryAssembly().GetName().Name + ") active in memory!" + Environment.NewLine +
                            "This program can only run as 1 instance per OS/Windows User." + Environment.NewLine + Environment.NewLine +
                            "Please kill the running program using Task Manager or restart your computer to try again.",
                            "Another instance already running", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // True means another instance owns the name. The caller is expected to exit
                // without loading any forms.
                return true; // < === TERIAK/ALERT KALAU SUDAH ADA PROGRAM LAIN ====
            }
            else
            {
                //Belum ada mutex string unik seperti itu... berarti ini instance itu yang pertama
                return false; //Silakan lanjutkan
            }
        }

        /// <summary>
        /// Returns true when a mutex with this name already existed, meaning this process did not
        /// create it.
        /// </summary>
        private static bool SudahAdaMutexStringUnikIni (bool affectedAllUserOS, out Mutex createdMutex, string unikStringByUser)
        {
            string prefix = string.Empty;
            // "Local\\" scopes the name to the current session. "Global\\" makes it visible across
            // all users and sessions on the machine.
            if (affectedAllUserOS == false) { prefix = "Local\\"; }
            else { prefix = "Global\\"; }

            MutexSecurity mutexSecurity = new MutexSecurity();
            // Everyone gets full control of the mutex. Without this, an instance started by a
            // different user could be refused access to the global name instead of seeing it as
            // taken.
            MutexAccessRule mutexAccessRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            mutexSecurity.AddAccessRule(mutexAccessRule);

            string stringUnik;
            if (string.IsNullOrEmpty(unikStringByUser))
            {
                // Falls back to the entry assembly name when the name is null or empty. Every copy
                // of the same executable then shares one mutex name.
                stringUnik = Assembly.GetEntryAssembly().GetName().Name;
            }
            else
            {
                stringUnik = unikStringByUser;
            }
            // Requests initial ownership. createdNew is false when the name already exists, and in
            // that case this process does not own the mutex.
            createdMutex = new Mutex(true, prefix + stringUnik, out bool createdNew, mutexSecurity);
            return !createdNew;
        }
    }
}
