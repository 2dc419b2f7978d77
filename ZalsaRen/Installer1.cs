namespace ZalsaRen
{
    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.Collections;
    using Microsoft.Win32;

    /// <summary>
    /// RunInstaller(true) lets the setup's custom actions find and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #region Installer stuff
        public Installer1()
        {
            // Required for Designer support.
            InitializeComponent();
        }

        public void killProcess(String name)
        {
            // An error in listing the processes is ignored; one that has exited or can't be
            // killed is skipped and the rest are still killed.
            try
            {
                Process[] allProc = Process.GetProcessesByName(name);
                foreach (Process proc in allProc)
                {
                    // Skips the setup process itself in case it shares the target name.
                    if (proc.Id != Process.GetCurrentProcess().Id)
                    {
                        try
                        {
                            proc.Kill();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void setManagerStartup(Boolean state, String path)
        {
            try
            {
                using (RegistryKey rkApp = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
                {
                    if (rkApp != null)
                    {
                        if (state)
                        {
                            // The check, the write and the delete use one value name, so this check finds
                            // the value written below. An existing entry keeps its old path.
                            if( rkApp.GetValue("ObmevelManager") == null)
                                rkApp.SetValue("ObmevelManager", path , RegistryValueKind.String);
                        }
                        else
                        {
                            if (rkApp.GetValue("ObmevelManager") != null)
                                rkApp.DeleteValue("ObmevelManager");
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            if (Context.Parameters.ContainsKey("FileToRun"))
            {
                // The startup entry gets the parameter plus ".exe", so "x" is stored as "x.exe".
                setManagerStartup(true, Context.Parameters["FileToRun"] + ".exe");

                Process process = new Process();
                process.StartInfo.FileName = Context.Parameters["FileToRun"];
                if (Context.Parameters.ContainsKey("FileToRunArgs"))
                    process.StartInfo.Arguments = Context.Parameters["FileToRunArgs"];

                // A failed launch is ignored so it cannot fail the commit.
                try
                {
                    process.Start();
                }
                catch
                {
                }
            }
        }

        public override void Install(IDictionary stateSaver)
        {
            // Runs before base.Install so the program is closed before the package's files are
            // written.
            if (Context.Parameters.ContainsKey("ProcessToKill"))
            {
                killProcess(Context.Parameters["ProcessToKill"]);
            }
            base.Install(stateSaver);
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            if (Context.Parameters.ContainsKey("ProcessToKill"))
            {
                killProcess(Context.Parameters["ProcessToKill"]);
            }
            // Always removes the startup entry, even without ProcessToKill. The path is unused
            // when removing.
            setManagerStartup(false, "");
        }
        #endregion
    }
}
