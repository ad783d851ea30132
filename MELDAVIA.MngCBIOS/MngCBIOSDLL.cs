using System;
using System.Runtime.InteropServices;

namespace MELDAVIA.MngCBIOS
{
    /// <summary>
    /// Entry points of the key's native library that start and stop its CBIOS layer.
    /// </summary>
    public sealed class MngCBIOSDLL
    {
        [DllImport("MngCBIOS")]
        public static extern uint CBIOS_Startup();

        [DllImport("MngCBIOS")]
        public static extern uint CBIOS_Cleanup();
    }
}
