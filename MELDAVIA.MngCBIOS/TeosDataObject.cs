/*
 * Exposes the native data-object functions of MngTEOSDODLL to managed callers. Constructing an
 * instance calls MngCBIOSDLL.CBIOS_Startup, so that startup runs before any other method can be
 * reached. Int32 arguments are cast to uint, and the native uint result is cast back to Int32.
 * Wrappers that take arrays or file names copy them into unmanaged memory from AllocHGlobal or
 * StringToHGlobalAnsi, pass the raw pointer and free it after the call. Only Operation copies data
 * back into the caller's array.
 */
using System;
using System.Runtime.InteropServices;

namespace MELDAVIA.MngCBIOS
{
    public sealed class TeosDataObject
    {
        /// <summary>
        /// Every instance makes its own startup call, and no result of that call is checked here.
        /// </summary>
        public TeosDataObject()
        {
            MngCBIOSDLL.CBIOS_Startup();
        }

        unsafe public Int32 LoadMap(byte[] Buffer)
        {
            // Buffer must be non-null because Buffer.Length is read before anything is allocated.
            // Its bytes are copied so the native side reads a fixed unmanaged block rather than a
            // movable managed array.
            IntPtr mptr = Marshal.AllocHGlobal(Buffer.Length);
            Marshal.Copy(Buffer, 0, mptr, Buffer.Length);
            byte* data = (byte*)mptr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoLoadMap(data, (uint)Buffer.Length);
            // The block is freed right after the call, so the native side must not keep the
            // pointer.
            Marshal.FreeHGlobal(mptr);
            // In an unchecked context, casting the uint back to Int32 keeps the bits, so values
            // above Int32.MaxValue come out negative.
            return (Int32)Ret;
        }

        unsafe public Int32 LoadMapFile(String szFileName)
        {
            void* data;
            // The name becomes a null-terminated ANSI string, so the native function takes a char
            // pointer with no separate length.
            IntPtr mptr = Marshal.StringToHGlobalAnsi(szFileName);
            data = mptr.ToPointer();
            uint Ret;
            Ret = MngTEOSDODLL.TEOS_DoLoadMapFile((sbyte*)data);
            Marshal.FreeHGlobal(mptr);
            return (Int32)Ret;
        }

        /// <summary>
        /// Mirror of LoadMapFile, passing the converted name to TEOS_DoSaveMapFile.
        /// </summary>
        unsafe public Int32 SaveMapFile(String szFileName)
        {
            void* data;
            IntPtr mptr = Marshal.StringToHGlobalAnsi(szFileName);
            data = mptr.ToPointer();
            uint Ret;
            Ret = MngTEOSDODLL.TEOS_DoSaveMapFile((sbyte*)data);
            Marshal.FreeHGlobal(mptr);
            return (Int32)Ret;
        }

        public Int32 CreateReference(Int32 dwDoID, Int32 dwDoType, Int32 dwRAMNumber, Int32 dwOffset, Int32 dwReserved)
        {
            // The casts keep the bit pattern, so in an unchecked context a negative Int32 such as
            // -1 reaches the native side as 4294967295.
            return (Int32)MngTEOSDODLL.TEOS_DoCreateReference((uint)dwDoID, (uint)dwDoType, (uint)dwRAMNumber, (uint)dwOffset, (uint)dwReserved);
        }
        public Int32 DeleteReference(Int32 dwDoID)
        {
            return (Int32)MngTEOSDODLL.TEOS_DoDeleteReference((uint)dwDoID);
        }
        public Int32 ClearReferences()
        {
            return (Int32)MngTEOSDODLL.TEOS_DoClearReferences();
        }
        public Int32 RefCount()
        {
            // Unlike the other wrappers, this returns the native result without a cast.
            return MngTEOSDODLL.TEOS_DoRefCount();
        }
        public Int32 RefSetBaseParameters(Int32 dwDoID, Int32 dwRAMNumber, Int32 dwOffset, Int32 dwReserved)
        {
            return (Int32)MngTEOSDODLL.TEOS_DoRefSetBaseParameters((uint)dwDoID, (uint)dwRAMNumber, (uint)dwOffset, (uint)dwReserved);
        }
        unsafe public Int32 RefSetParameter(Int32 dwDoID, Int32 dwParameterID, byte[] Data)
        {
            // Data's length is passed as the parameter size, so the whole array is the value. The
            // copy is input only and is freed after the call.
            IntPtr dataPtr = Marshal.AllocHGlobal(Data.Length);
            Marshal.Copy(Data, 0, dataPtr, Data.Length);
            byte* data = (byte*)dataPtr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoRefSetParameter((uint)dwDoID, (uint)dwParameterID, data, (uint)Data.Length);
            Marshal.FreeHGlobal(dataPtr);
            return (Int32)Ret;
        }
        /// <summary>
        /// Data and password are copied into unmanaged buffers that are freed after the call.
        /// What the native code writes into the data buffer, such as a get operation's value, is
        /// copied back into Data. Both arrays must be non-null; the password length is not passed,
        /// so the native side determines how much of it to read.
        /// </summary>
        unsafe public Int32 Operation(Int32 dwDoID, Int32 dwOperation, byte[] Data, Int32 dwParameter, byte[] bPass)
        {
            IntPtr passPtr = Marshal.AllocHGlobal(bPass.Length);
            IntPtr dataPtr = Marshal.AllocHGlobal(Data.Length);
            Marshal.Copy(bPass, 0, passPtr, bPass.Length);
            Marshal.Copy(Data, 0, dataPtr, Data.Length);
            byte* pass = (byte*)passPtr.ToPointer();
            byte* data = (byte*)dataPtr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoOperation(
                (uint)dwDoID,
                (uint)dwOperation,
                data,
                (uint)Data.Length,
                (uint)dwParameter, pass);
            // This copy must happen before the FreeHGlobal below. The whole buffer comes back, so
            // bytes the native code left untouched return with their input values.
            Marshal.Copy(dataPtr, Data, 0, Data.Length);
            Marshal.FreeHGlobal(passPtr);
            Marshal.FreeHGlobal(dataPtr);
            return (Int32)Ret;
        }
        /// <summary>
        /// Same marshalling as Operation, but copies go in only; both buffers are freed after the
        /// call.
        /// </summary>
        unsafe public Int32 Set(Int32 dwDoID, byte[] Data, Int32 dwParameter, byte[] bPass)
        {
            IntPtr passPtr = Marshal.AllocHGlobal(bPass.Length);
            IntPtr dataPtr = Marshal.AllocHGlobal(Data.Length);
            Marshal.Copy(bPass, 0, passPtr, bPass.Length);
            Marshal.Copy(Data, 0, dataPtr, Data.Length);
            byte* pass = (byte*)passPtr.ToPointer();
            byte* data = (byte*)dataPtr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoSet((uint)dwDoID, data, (uint)Data.Length, (uint)dwParameter, pass);
            Marshal.FreeHGlobal(passPtr);
            Marshal.FreeHGlobal(dataPtr);
            return (Int32)Ret;
        }
        /// <summary>
        /// Same input-only marshalling as Set, calling TEOS_DoInc. Anything the native code writes
        /// to the data buffer is freed with it, so the caller sees only the return code.
        /// </summary>
        unsafe public Int32 Inc(Int32 dwDoID, byte[] Data, Int32 dwParameter, byte[] bPass)
        {
            IntPtr passPtr = Marshal.AllocHGlobal(bPass.Length);
            IntPtr dataPtr = Marshal.AllocHGlobal(Data.Length);
            Marshal.Copy(bPass, 0, passPtr, bPass.Length);
            Marshal.Copy(Data, 0, dataPtr, Data.Length);
            byte* pass = (byte*)passPtr.ToPointer();
            byte* data = (byte*)dataPtr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoInc((uint)dwDoID, data, (uint)Data.Length, (uint)dwParameter, pass);
            Marshal.FreeHGlobal(passPtr);
            Marshal.FreeHGlobal(dataPtr);
            return (Int32)Ret;
        }
        /// <summary>
        /// Same as Inc, calling TEOS_DoDec.
        /// </summary>
        unsafe public Int32 Dec(Int32 dwDoID, byte[] Data, Int32 dwParameter, byte[] bPass)
        {
            IntPtr passPtr = Marshal.AllocHGlobal(bPass.Length);
            IntPtr dataPtr = Marshal.AllocHGlobal(Data.Length);
            Marshal.Copy(bPass, 0, passPtr, bPass.Length);
            Marshal.Copy(Data, 0, dataPtr, Data.Length);
            byte* pass = (byte*)passPtr.ToPointer();
            byte* data = (byte*)dataPtr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoDec((uint)dwDoID, data, (uint)Data.Length, (uint)dwParameter, pass);
            Marshal.FreeHGlobal(passPtr);
            Marshal.FreeHGlobal(dataPtr);
            return (Int32)Ret;
        }

        /// <summary>
        /// Only the password is marshalled. As in Operation, its length is not passed, so the
        /// native side decides how many bytes to read.
        /// </summary>
        unsafe public Int32 Clear(Int32 dwDoID, byte[] bPass)
        {
            IntPtr passPtr = Marshal.AllocHGlobal(bPass.Length);
            Marshal.Copy(bPass, 0, passPtr, bPass.Length);
            byte* pass = (byte*)passPtr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoClear((uint)dwDoID, pass);
            Marshal.FreeHGlobal(passPtr);
            return (Int32)Ret;
        }
        /// <summary>
        /// Same password-only marshalling as Clear, calling TEOS_DoUnlimited.
        /// </summary>
        unsafe public Int32 Unlimited(Int32 dwDoID, byte[] bPass)
        {
            IntPtr passPtr = Marshal.AllocHGlobal(bPass.Length);
            Marshal.Copy(bPass, 0, passPtr, bPass.Length);
            byte* pass = (byte*)passPtr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoUnlimited((uint)dwDoID, pass);
            Marshal.FreeHGlobal(passPtr);
            return (Int32)Ret;
        }

        /// <summary>
        /// Input-only marshalling like Set; the outcome is reported only through the return code.
        /// </summary>
        unsafe public Int32 Verify(Int32 dwDoID, byte[] Data, Int32 dwParameter, byte[] bPass)
        {
            IntPtr passPtr = Marshal.AllocHGlobal(bPass.Length);
            IntPtr dataPtr = Marshal.AllocHGlobal(Data.Length);
            Marshal.Copy(bPass, 0, passPtr, bPass.Length);
            Marshal.Copy(Data, 0, dataPtr, Data.Length);
            byte* pass = (byte*)passPtr.ToPointer();
            byte* data = (byte*)dataPtr.ToPointer();
            uint Ret = MngTEOSDODLL.TEOS_DoVerify((uint)dwDoID, data, (uint)Data.Length, (uint)dwParameter, pass);
            Marshal.FreeHGlobal(passPtr);
            Marshal.FreeHGlobal(dataPtr);
            return (Int32)Ret;
        }

        /// <summary>
        /// Releases nothing: it only calls GC.SuppressFinalize, the class declares no finalizer,
        /// and no native shutdown is called, so the startup from the constructor is not undone
        /// here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
