using System;
using Evritra.PowerManager.PWMDllLib;

namespace Evritra.PowerManager.PWMUICtl
{
    public partial class RapidResume: IDisposable
    {
        Resource res;

        /// <summary>
        /// Raw pointers make the class unsafe, so this file only compiles with unsafe code enabled.
        /// </summary>
        unsafe CEvent *m_pRapidResumeConfigChangeEvent;
        unsafe CEvent* m_pRapidResumeDisabledEvent;

        /// <summary>
        /// show RapidResume configuration dialog, and do nothing if the dialog has been shown
        /// </summary>
        /// <param name="showAll">if true, show dialog with options of all Resumes on S5</param>
        public void ShowSettingDialog(bool showAll)
        {
            res.ShowRapidResumeDialog(showAll);
        }

        #region IDisposable
        protected virtual void Dispose(bool disposing)
        {
            // Disposing frees managed state and, through ReleaseManaged, the unmanaged state; the
            // finalizer path frees the unmanaged state only.
            if (disposing)
            {
                ReleaseManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The unmanaged state is already released, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
