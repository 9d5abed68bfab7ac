using System;
using System.IO;
using System.Reflection;

namespace HospitalToaThuoc
{
    /// <summary>The running application.</summary>
    public static class ClsAppRun
    {
        /// <summary>File name of the running executable (e.g. "HosPrinter.BangKe.exe").</summary>
        public static string nameExeRunning
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                return entry != null ? Path.GetFileName(entry.Location) : AppDomain.CurrentDomain.FriendlyName;
            }
        }
    }
}
