/*
 * Tracks the hibernation switch together with disk figures for a detail dialog. Refresh reads the
 * switch, the hibernation file size from the native device, and the total and free space of the
 * drive that holds the runtime directory. ShowHiberDetailDialog passes those stored figures on, so
 * it needs a Refresh first to have real values.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Evritra.PowerManager.PWMUICtl
{
    public class HibernationItem : SettingItem, IDisposable
    {
        private Resource res;
        private bool isCapable;
        private bool isChecked;
        private string rootPath;
        private ulong driveSize;
        private ulong freeSize;
        private ulong fileSize;
        private bool hiberFileCreated;

        public HibernationItem()
        {
            res = new Resource();
        }

        /// <summary>
        /// Reads capability and value from the host.
        /// </summary>
        internal void Refresh()
        {
            ReadSwitch("Hibernation", out isCapable, out isChecked);
            fileSize = PwmgrNative.PwmgrInterface_GetSize(PwmgrNative.theDevice("Hibernation"));
            // A file size of 0 counts as no hibernation file, and any nonzero size counts as
            // created.
            hiberFileCreated = fileSize != 0;
            // The drive is taken from the root of the runtime directory path; for example, a
            // runtime under C:\Windows gives C:\. Reading TotalSize or AvailableFreeSpace throws
            // if that drive is not ready, and by then the switch values have already been updated.
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(RuntimeEnvironment.GetRuntimeDirectory()));
            rootPath = drive.RootDirectory.FullName;
            driveSize = (ulong)drive.TotalSize;
            // AvailableFreeSpace counts only the space the current user can use, so it can be less
            // than the drive's total free space.
            freeSize = (ulong)drive.AvailableFreeSpace;
        }

        /// <summary>
        /// Sends nothing when the item is not capable.
        /// </summary>
        internal void Apply()
        {
            WriteSwitch("Hibernation", isCapable, isChecked);
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public override bool IsCapable()
        {
            return isCapable;
        }

        public override bool CanAccess()
        {
            return true;
        }

        public void ShowHiberDetailDialog()
        {
            // Passes the values stored by the last Refresh; before any Refresh they are null and
            // zero.
            res.ShowHiberDetailDialog(rootPath, hiberFileCreated, driveSize, fileSize, freeSize);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
