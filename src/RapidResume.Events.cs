using Evritra.PowerManager.PWMDllLib;

namespace Evritra.PowerManager.PWMUICtl
{
    public partial class RapidResume
    {
        internal const string CONFIG_CHANGE_EVENT = "PWMRapidResumeConfigChange";
        internal const string DISABLED_EVENT = "PWMRapidResumeDisabled";

        public unsafe RapidResume()
        {
            res = new Resource();
            // The events are looked up by these names, e.g. in the tests' set counts.
            m_pRapidResumeConfigChangeEvent = EventNative.CreateEvent(CONFIG_CHANGE_EVENT);
            m_pRapidResumeDisabledEvent = EventNative.CreateEvent(DISABLED_EVENT);
        }

        ~RapidResume()
        {
            Dispose(false);
        }

        /// <summary>
        /// Frees the managed state, then the unmanaged, as a C++/CLI destructor calls the finalizer.
        /// </summary>
        private void ReleaseManaged()
        {
            // res is cleared so that a later call skips it.
            if (res != null)
            {
                res.Dispose();
                res = null;
            }
            ReleaseUnmanaged();
        }

        /// <summary>
        /// Frees the two events once; the pointers are cleared.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            // The null checks and clearing let a second Dispose pass without deleting an event
            // twice; the open count drops by two only once.
            if (m_pRapidResumeConfigChangeEvent != null)
            {
                EventNative.DeleteEvent(m_pRapidResumeConfigChangeEvent);
                m_pRapidResumeConfigChangeEvent = null;
            }
            if (m_pRapidResumeDisabledEvent != null)
            {
                EventNative.DeleteEvent(m_pRapidResumeDisabledEvent);
                m_pRapidResumeDisabledEvent = null;
            }
        }
    }
}
