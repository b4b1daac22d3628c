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
            // Throws NullReferenceException if res was never assigned, since nothing shown sets
            // it.
            res.ShowRapidResumeDialog(showAll);
        }

        #region IDisposable
        protected virtual void Dispose(bool p)
        {
            // Only one branch ever runs: disposing frees managed state, and the finalizer path
            // frees unmanaged state. Dispose() therefore never calls ReleaseUnmanaged.
            if (p)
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
            // This suppresses the finalizer, so after Dispose() the unmanaged release path is
            // never reached.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
