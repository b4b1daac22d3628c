/*
 * Owns the native splash window and passes about and help requests on to native code. At most one
 * splash window exists at a time, because starting a new one first destroys the old one. Ending
 * it, disposing the object, or finalizing it destroys the window and sets the pointer back to
 * null, so a second call does nothing.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public partial class PWMUICtlDll : IDisposable
    {
        private Resource res;
        /// <summary>
        /// Null whenever no splash window exists. Every destroy path sets it back to null so the
        /// same window is never destroyed twice.
        /// </summary>
        private unsafe CAboutDlg2* splashDlg;

        public unsafe PWMUICtlDll()
        {
            splashDlg = null;
            res = new Resource();
        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~PWMUICtlDll()
        {
            Dispose(false);
        }

        private unsafe void DisposeSplashWindow()
        {
            if (splashDlg != null)
            {
                res.DestroySplashWindow(splashDlg);
                splashDlg = null;
            }
        }

        private unsafe void FinalizeSplashWindow()
        {
            if (splashDlg != null)
            {
                res.DestroySplashWindow(splashDlg);
                splashDlg = null;
            }
        }

        public void ShowAboutDialog()
        {
            res.ShowAboutDialog();
        }

        public IntPtr ShowHelpFile()
        {
            return ShowHelpFile("");
        }

        public unsafe void CloseHelpFile()
        {
            // Calls native HtmlHelpW with command 18 and zero for the window, file and data
            // arguments.
            PWMUICtl.HtmlHelpW(0, 0, 18, 0);
        }

        public unsafe void StartSplashWindow()
        {
            // Any existing window is destroyed first, so its pointer is not overwritten and lost.
            if (splashDlg != null)
            {
                res.DestroySplashWindow(splashDlg);
                splashDlg = null;
            }
            splashDlg = res.CreateSplashWindow();
        }

        public unsafe void EndSplashWindow()
        {
            if (splashDlg != null)
            {
                res.DestroySplashWindow(splashDlg);
                splashDlg = null;
            }
        }

        /// <summary>
        /// Both branches destroy the splash window, through two helpers that do the same work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeSplashWindow();
            }
            else
            {
                FinalizeSplashWindow();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
