using System;
using System.IO;

namespace Evritra.PowerManager.PWMUICtl
{
    public partial class PWMUICtlDll
    {
        /// <summary>
        /// Opens the library's help file, PWMUICtl.htm beside the library, at the topic (its first
        /// page when empty) and returns the viewer's window.
        /// </summary>
        public unsafe IntPtr ShowHelpFile(string topic)
        {
            string library = new Uri(typeof(PWMUICtlDll).Assembly.CodeBase).LocalPath;
            string path = Path.Combine(Path.GetDirectoryName(library), "PWMUICtl.htm");
            if (topic.Length != 0)
            {
                path += "::" + topic;
            }
            fixed (char* file = path)
            {
                // Command 0 displays the topic.
                return PWMUICtl.HtmlHelpW(0, (long)file, 0, 0);
            }
        }
    }
}
