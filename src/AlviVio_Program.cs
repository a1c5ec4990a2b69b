using System;
using System.Windows.Forms;

namespace RalleVex
{
    static class CProgram
    {
        /// <summary>
        /// Starts the SDK core on the port from the settings and runs its window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(CSDKCore.getInstance(CSDKCoreAuxFuncns.getPortNumberForCore()));
        }
    }
}
