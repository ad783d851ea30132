using System;
using System.Runtime.InteropServices;

namespace MELDAVIA.MngCBIOS
{
    /// <summary>
    /// The TEOS data-object entry points of the key's native library. Each returns a status code
    /// of MngTEOSDOConstant or MngCBIOSConstant, except TEOS_DoRefCount, which returns a count.
    /// </summary>
    public sealed unsafe class MngTEOSDODLL
    {
        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoLoadMap(byte* pMap, uint uiSize);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoLoadMapFile(sbyte* szFileName);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoSaveMapFile(sbyte* szFileName);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoCreateReference(uint uiDoID, uint uiDoType, uint uiRAMNumber, uint uiOffset, uint uiReserved);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoDeleteReference(uint uiDoID);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoClearReferences();

        [DllImport("MngCBIOS")]
        public static extern int TEOS_DoRefCount();

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoRefSetBaseParameters(uint uiDoID, uint uiRAMNumber, uint uiOffset, uint uiReserved);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoRefSetParameter(uint uiDoID, uint uiParameterID, byte* pData, uint uiDataSize);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoOperation(uint uiDoID, uint uiOperation, byte* pData, uint uiDataSize, uint uiParameter, byte* pPass);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoSet(uint uiDoID, byte* pData, uint uiDataSize, uint uiParameter, byte* pPass);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoInc(uint uiDoID, byte* pData, uint uiDataSize, uint uiParameter, byte* pPass);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoDec(uint uiDoID, byte* pData, uint uiDataSize, uint uiParameter, byte* pPass);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoClear(uint uiDoID, byte* pPass);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoUnlimited(uint uiDoID, byte* pPass);

        [DllImport("MngCBIOS")]
        public static extern uint TEOS_DoVerify(uint uiDoID, byte* pData, uint uiDataSize, uint uiParameter, byte* pPass);
    }
}
