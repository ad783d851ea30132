using System;
using System.Runtime.InteropServices;

namespace MELDAVIA.MngCBIOS {
	/// <summary>
	/// Native memory for the buffers that gcDO hands to the key's library.
	/// </summary>
	internal sealed class Module1 {
		//fe : Allocate that many bytes of native memory
		public static unsafe void* fe (UInt32 size) {
			return Marshal.AllocHGlobal ((int)size).ToPointer ();
		}
		//fd : Free native memory that fe allocated
		public static unsafe void fd (void* p) {
			Marshal.FreeHGlobal (new IntPtr (p));
		}
	}
}
