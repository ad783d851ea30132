using System;
using System.Runtime.InteropServices;

//
//	Define constants for use with the TEOS_Do* APIs
//
namespace MELDAVIA.MngCBIOS{
	/// <summary>
	/// Error codes, operation codes and parameter IDs reuse the same small numbers, so a value only
	/// has meaning together with the call that produced or takes it.
	/// </summary>
	public sealed class MngTEOSDOConstant{

		//
		//	TEOS error codes for API functions
		//
		public const int MNG_TEOSDO_SUCCESS				= 0x00;			// The call was executed successfully
		public const int MNG_TEOSDO_EXPIRATION_DATE		= 0x01;		// Expiration Date has expired or is invalid
		public const int MNG_TEOSDO_NUMBER_OF_DAYS		= 0x03;		// Number of Days has expired or is invalid
		public const int MNG_TEOSDO_TIME_ALLOWED		= 0x04;		// Time Allowed has expired or is invalid
		/// <summary>
		/// A decrement below zero is reported with this code rather than wrapping around.
		/// </summary>
		public const int MNG_TEOSDO_COUNTER				= 0x05;		// Counter is already zero or is invalid
		public const int MNG_TEOSDO_PSW_HASH			= 0x06;		// Password does not match or is invalid
		public const int MNG_TEOSDO_NET_LICENCE			= 0x08;		// Network Licence does not match or is invalid
		public const int MNG_TEOSDO_DOUBLE_WORD			= 0x09;		// Double Word does not match or is invalid
		public const int MNG_TEOSDO_LOC_LICENCE			= 0x0A;		// Local Licence does not match or is invalid
		public const int MNG_TEOSDO_APP_NAME_HASH		= 0x0B;		// Application Name Hash is invalid
		public const int MNG_TEOSDO_APP_CS				= 0x0C;		// Application Checksum is invalid
		public const int MNG_TEOSDO_MEMORY				= 0x0D;		// Dongle Memory is invalid

		//
		//	Operation constants for TEOS_do Operation
		//
		public const int MNG_TEOSDO_SET					= 0x01;		// Set DO counter/date operation
		public const int MNG_TEOSDO_INC					= 0x02;		// Increment DO counter/date operation
		public const int MNG_TEOSDO_DEC					= 0x03;		// Decrement DO counter/date operation
		public const int MNG_TEOSDO_CLEAR				= 0x04;		// Clear DO counter/date operation
		/// <summary>
		/// Counterpart of MNG_TEOSDO_UNLIMITED_VALUE; Unlimited uses this instead of a numeric
		/// value sent in Data.
		/// </summary>
		public const int MNG_TEOSDO_UNLIMITED			= 0x05;		// Set DO counter/date to MAX_INT operation
		public const int MNG_TEOSDO_VERIFY				= 0x06;		// Verify license operation

		//
		//	Operation constants for TEOS_do Get operation
		//
		public const int MNG_TEOSDO_GET					= 0x07;		// Get information operation

		//
		//	Constants for uiParameterID of TEOS_DoRefSetParameter
		//
		public const int MNG_TEOSDO_ID					    = 0x01;		// DO ID
		public const int MNG_TEOSDO_TYPE					= 0x02;		// DO type
		public const int MNG_TEOSDO_RAM					    = 0x03;		// DO RAM number
		public const int MNG_TEOSDO_OFFSET				    = 0x04;		// DO offset (in RAM)
		public const int MNG_TEOSDO_SIZE					= 0x05;		// DO size
		public const int MNG_TEOSDO_NAME					= 0x06;		// DO Name
		public const int MNG_TEOSDO_DATA					= 0x07;		// New data
		public const int MNG_TEOSDO_DATASIZE				= 0x08;		// Size of data

		//
		//	Constants for uiParameter of TEOS_Do Get
		//
		public const int MNG_TEOSDO_DATE_AS_STRING		    = 0x00;		// Date is to be converted as a string
		/// <summary>
		/// Selects how a date is returned, for example eight digits as text or packed into one
		/// 32-bit value.
		/// </summary>
		public const int MNG_TEOSDO_DATE_AS_DWORD		    = 0x01;		// Date is an 8 digit string, but to be converted as a 32-bit value

		//
		//	TEOS error codes for DLL functions
		//
		public const int MNG_TEOS_ERR_NOT_IMPLEMENTED	    = 0x41;		// The function is not implemented in this DLL version
		public const int MNG_TEOS_ERR_WRONG_PARAMETER	    = 0x42;		// The parameter uiParameterID is invalid
		public const int MNG_TEOS_ERR_BUFFER_TOO_SHORT	    = 0x43;		// The specified buffer is too short
		public const int MNG_TEOS_ERR_CORRUPTED_DATA	    = 0x44;		// Bad map file or File name for the map file is invalid
		public const int MNG_TEOS_ERR_MODIFIED_DATE		    = 0x45;		// The dongle isn't able to save the message because the date has been detected as being modified
		public const int MNG_TEOS_ERR_EXPIRED			    = 0x46;		// The dongle isn't able to save the message because the licence has expired
		public const int MNG_TEOS_ERR_NO_HANDLES		    = 0x47;		// The dongle isn't able to save the message because there isn't enough space for this application
		public const int MNG_TEOS_ERR_NO_MEMORY			    = 0x48;		// Not enough memory space in the dongle to save the message
		/// <summary>
		/// Listed out of numeric order; 0x49 to 0x4F are all taken, so a new code must not be
		/// picked by following this list.
		/// </summary>
		public const int MNG_TEOS_ERR_ALREADY_EXISTS	    = 0x4B;		// The DO ID associated with this reference already exists
		public const int MNG_TEOS_ERR_DO_NOT_FOUND          = 0x49;		// No DO has been found with the param DO ID

		public const int MNG_TEOS_ERR_NO_USAGE_COUNTER      = 0x4A;		// No counter associated with Presence
		public const int MNG_TEOS_ERR_CRC_ERROR             = 0x4C;		// CRC error when saving the Map file
		public const int MNG_TEOS_ERR_FILE_NOT_FOUND        = 0x4D;		// Map file not found
		public const int MNG_TEOS_ERR_FILE_ACCESS_ERROR     = 0x4E;		// File Access error
		public const int MNG_TEOS_ERR_REF_NO_BASE_FIELD	    = 0x4F;		// No base DO ID when copying another DO
		public const int MNG_TEOSDO_RESERVED				= 0x60;		// Hooks to additional functionality

		/// <summary>
		/// When passed through the UInt32 casts in gcDO this becomes 0xFFFFFFFF, the largest
		/// unsigned value.
		/// </summary>
		public const int MNG_TEOSDO_UNLIMITED_VALUE		    = -1;		// Unlimited counter or date	
	}
}




namespace MELDAVIA.MngCBIOS {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
	
	/// <summary>
	/// Plain holder of key information; valBoxInfoAdv has the same fields plus DeveloperID and MPI,
	/// so changes to one usually belong in both.
	/// </summary>
	public struct valBoxInfo
		{
			[NonSerialized] public UInt32 BoxName;
			[NonSerialized] public Int32 Model;                 
			[NonSerialized] public Int32 App;                  
			[NonSerialized] public Int32 CBIOS;         
			[NonSerialized] public Byte AppPolicy;      
			[NonSerialized] public Byte Login;          
			[NonSerialized] public Byte HiVersion;      
			[NonSerialized] public Byte LoVersion;      
			[NonSerialized] public Int32 RAMLen; 
			[NonSerialized] public Int32 Size_RAM1;     
			[NonSerialized] public Int32 Size_RAM2;     
			[NonSerialized] public Int32 Size_RAM3;     
			[NonSerialized] public string BoxLabelAsString;
			[NonSerialized] public Byte[] BoxLabelAsBytes;
			[NonSerialized] public string SerNumAsHexString;
			[NonSerialized] public Byte[] SerNumAsBytes;
		}

		public struct valBoxInfoAdv
		{
			[NonSerialized] public UInt32 BoxName;
			[NonSerialized] public Int32 Model;                 
			[NonSerialized] public Int32 App;                  
			[NonSerialized] public Int32 CBIOS;         
			[NonSerialized] public Byte AppPolicy;      
			[NonSerialized] public Byte Login;          
			[NonSerialized] public Byte HiVersion;      
			[NonSerialized] public Byte LoVersion;      
			[NonSerialized] public Int32 RAMLen; 
			[NonSerialized] public Int32 Size_RAM1;     
			[NonSerialized] public Int32 Size_RAM2;     
			[NonSerialized] public Int32 Size_RAM3;     
			[NonSerialized] public string BoxLabelAsString;
			[NonSerialized] public Byte[] BoxLabelAsBytes;
			[NonSerialized] public string SerNumAsHexString;
			[NonSerialized] public Byte[] SerNumAsBytes;
			[NonSerialized] public Int32 DeveloperID;   
			[NonSerialized] public Byte MPI; 
		}

		public struct valNotifyData
		{
			[NonSerialized] public UInt32 uiNotificationParam;
			[NonSerialized] public UInt32 uiNotificationID;
			[NonSerialized] public UInt32 uiNotificationType;
		}
	
	public sealed partial class gcDO {
        
		/// <summary>
		/// MngCBIOSDLL.CBIOS_Startup runs once per instance, so every gcDO created repeats it.
		/// </summary>
		public gcDO () {
			MngCBIOSDLL.CBIOS_Startup ();
		}
		//LoadMap : Load the Map into the Dongle memory
		public unsafe System.Int32 LoadMap (byte[] Buffer) {
			Byte * p;
			UInt32 result;

			// The native block must hold at least Buffer.Length bytes, because Marshal.Copy writes
			// that many into it; a null Buffer throws here before any native call.
			p = (Byte*)Marshal.AllocHGlobal (Buffer.Length).ToPointer ();

			IntPtr ptr = new IntPtr (p);
			// The native call gets this unmanaged copy, not the managed array, so the array can
			// move or be collected without affecting it.
			Marshal.Copy (Buffer, 0, ptr, Buffer.Length);
			
			result = MngTEOSDODLL.TEOS_DoLoadMap(p, (UInt32)Buffer.Length);

			// The block is released right after the call returns, so the map bytes must not be
			// used through p once LoadMap has returned.
			Marshal.FreeHGlobal (ptr);

			// Codes above int.MaxValue would come out negative; the listed codes all fit, so they
			// pass through unchanged.
			return ((System.Int32)(result));
		}
		//LoadMapFile : Load the Map from a file on disk
		public unsafe System.Int32 LoadMapFile (string szFileName) {
			sbyte* p;

			// StringToHGlobalAnsi converts the name to the system ANSI code page, so characters
			// outside that page may not reach the native call as written.
			IntPtr ptr = Marshal.StringToHGlobalAnsi (szFileName);
			p = (sbyte*)ptr.ToPointer ();

			UInt32 result = MngTEOSDODLL.TEOS_DoLoadMapFile (p);
	      
			// The string memory is freed only after TEOS_DoLoadMapFile returns, so it stays valid
			// for the whole call.
			Marshal.FreeHGlobal (ptr);

			return ((System.Int32)(result));
		}
		//SaveMapFile : Save the Map be in the Dongle memory or defined by Refs in a file
		public unsafe System.Int32 SaveMapFile (string szFileName) {
			sbyte* p;

			IntPtr ptr = Marshal.StringToHGlobalAnsi (szFileName);
			p = (sbyte*)ptr.ToPointer ();

			UInt32 result = MngTEOSDODLL.TEOS_DoSaveMapFile (p);

			Marshal.FreeHGlobal (ptr);

			return ((System.Int32)(result));
		}
		//CreateReference : Build reference for a DO 
		public System.Int32 CreateReference (System.Int32 dwDoID, System.Int32 dwDoType, System.Int32 dwRAMNumber, System.Int32 dwOffset, System.Int32 dwReserved) {
			// Negative arguments wrap when cast, for example -1 becomes 0xFFFFFFFF, instead of
			// being rejected here.
			return ((System.Int32)(MngTEOSDODLL.TEOS_DoCreateReference(((UInt32)(dwDoID)),((UInt32)(dwDoType)),((UInt32)(dwRAMNumber)),((UInt32)(dwOffset)),((UInt32)(dwReserved)))));
		}
		//DeleteReference : Delete reference for a DO
		public System.Int32 DeleteReference (System.Int32 dwDoID) {
			return ((System.Int32)(MngTEOSDODLL.TEOS_DoDeleteReference(((UInt32)(dwDoID)))));
		}
		//ClearReferences : Delete all references
		public System.Int32 ClearReferences () {
			return ((System.Int32)(MngTEOSDODLL.TEOS_DoClearReferences()));
		}
		//RefCount : Return the number of reference in the memory
		public System.Int32 RefCount () {
			// Returned as is, with no cast, unlike the status values from the other calls.
			return MngTEOSDODLL.TEOS_DoRefCount();
		}
		//RefSetBaseParameters : Set the base parameters for a reference
		public System.Int32 RefSetBaseParameters (System.Int32 dwDoID, System.Int32 dwRAMNumber, System.Int32 dwOffset, System.Int32 dwReserved) {
			return ((System.Int32)(MngTEOSDODLL.TEOS_DoRefSetBaseParameters(((UInt32)(dwDoID)),((UInt32)(dwRAMNumber)),((UInt32)(dwOffset)),((UInt32)(dwReserved)))));
		}
		//RefSetParameter : Set the paramater for a reference
		public unsafe System.Int32 RefSetParameter (System.Int32 dwDoID, System.Int32 dwParameterID, byte[] Data) {
			Byte * p;
			UInt32 result;

			// Data is copied whole and its length sent along, so the parameter's value is carried
			// in Data as raw bytes.
			p = (Byte*)Marshal.AllocHGlobal (Data.Length).ToPointer ();
			
			IntPtr ptr = new IntPtr (p);
			Marshal.Copy (Data, 0, ptr, Data.Length);

			// dwParameterID takes the MNG_TEOSDO_ID through MNG_TEOSDO_DATASIZE values.
			result = MngTEOSDODLL.TEOS_DoRefSetParameter(((UInt32)(dwDoID)),((UInt32)(dwParameterID)),p,((UInt32)(Data.Length)));

			Marshal.FreeHGlobal (ptr);
			 
			return ((System.Int32)(result));
		}
		//Operation : Execute a function for a DO
		public unsafe System.Int32 Operation (System.Int32 dwDoID, System.Int32 dwOperation, byte[] Data, System.Int32 dwParameter, byte[] bPass) {
			Byte * p;
			Byte * q;
			UInt32 result;

			// bPass is copied before Data; both arrays must be non-null or Length throws partway
			// through this setup.
			q = (Byte*)Marshal.AllocHGlobal (bPass.Length).ToPointer ();
			p = (Byte*)Marshal.AllocHGlobal (Data.Length).ToPointer ();

			IntPtr ptr1 = new IntPtr (q);
			Marshal.Copy (bPass, 0, ptr1, bPass.Length);

			IntPtr ptr2 = new IntPtr (p);
			Marshal.Copy (Data, 0, ptr2, Data.Length);

			// Data's length is passed together with the pointer, so an empty Data array sends a
			// length of zero.
			result = MngTEOSDODLL.TEOS_DoOperation(((UInt32)(dwDoID)),((UInt32)(dwOperation)),p,((UInt32)(Data.Length)),((UInt32)(dwParameter)),q);

			// What the native call wrote into p, such as a get value, is copied back into Data.
			Marshal.Copy (ptr2, Data, 0, Data.Length);

			// Both native copies are released after the call, so neither p nor q may be used once
			// this method has returned.
			Marshal.FreeHGlobal (ptr1);
			Marshal.FreeHGlobal (ptr2);

			return ((System.Int32)(result));
		}
		/// <summary>
		/// Same copy, call and release sequence as Operation, with the operation fixed by the
		/// native entry point rather than by a dwOperation argument, and no copy back into Data.
		/// </summary>
		public unsafe System.Int32 Set (System.Int32 dwDoID, byte[] Data, System.Int32 dwParameter, byte[] bPass) {
			Byte * p;
			Byte * q;
			UInt32 result;

			q = (Byte*)Marshal.AllocHGlobal (bPass.Length).ToPointer ();
			p = (Byte*)Marshal.AllocHGlobal (Data.Length).ToPointer ();
			
			IntPtr ptr1 = new IntPtr (q);
			Marshal.Copy (bPass, 0, ptr1, bPass.Length);

			IntPtr ptr2 = new IntPtr (p);
			Marshal.Copy (Data, 0, ptr2, Data.Length);

			result = MngTEOSDODLL.TEOS_DoSet(((UInt32)(dwDoID)),p,((UInt32)(Data.Length)),((UInt32)(dwParameter)),q);

			Marshal.FreeHGlobal (ptr1);
			Marshal.FreeHGlobal (ptr2);

			return ((System.Int32)(result));
		}
		public unsafe System.Int32 Inc (System.Int32 dwDoID, byte[] Data, System.Int32 dwParameter, byte[] bPass) {
			Byte * p;
			Byte * q;
			UInt32 result;

			q = (Byte*)Marshal.AllocHGlobal (bPass.Length).ToPointer ();
			p = (Byte*)Marshal.AllocHGlobal (Data.Length).ToPointer ();
			
			IntPtr ptr1 = new IntPtr (q);
			Marshal.Copy (bPass, 0, ptr1, bPass.Length);

			IntPtr ptr2 = new IntPtr (p);
			Marshal.Copy (Data, 0, ptr2, Data.Length);

			result = MngTEOSDODLL.TEOS_DoInc(((UInt32)(dwDoID)),p,((UInt32)(Data.Length)),((UInt32)(dwParameter)),q);

			Marshal.FreeHGlobal (ptr1);
			Marshal.FreeHGlobal (ptr2);

			return ((System.Int32)(result));
		}
		public unsafe System.Int32 Dec (System.Int32 dwDoID, byte[] Data, System.Int32 dwParameter, byte[] bPass) {
			Byte * p;
			Byte * q;
			UInt32 result;

			q = (Byte*)Marshal.AllocHGlobal (bPass.Length).ToPointer ();
			p = (Byte*)Marshal.AllocHGlobal (Data.Length).ToPointer ();

			IntPtr ptr1 = new IntPtr (q);
			Marshal.Copy (bPass, 0, ptr1, bPass.Length);

			IntPtr ptr2 = new IntPtr (p);
			Marshal.Copy (Data, 0, ptr2, Data.Length);

			result = MngTEOSDODLL.TEOS_DoDec(((UInt32)(dwDoID)),p,((UInt32)(Data.Length)),((UInt32)(dwParameter)),q);

			Marshal.FreeHGlobal (ptr1);
			Marshal.FreeHGlobal (ptr2);

			return ((System.Int32)(result));
		}
		/// <summary>
		/// Only the password is sent; no data buffer is involved.
		/// </summary>
		public unsafe System.Int32 Clear (System.Int32 dwDoID, byte[] bPass) {
			Byte * p;
			UInt32 result;

			p = (Byte*)Marshal.AllocHGlobal (bPass.Length).ToPointer ();

			IntPtr ptr = new IntPtr (p);
			Marshal.Copy (bPass, 0, ptr, bPass.Length);

			result = MngTEOSDODLL.TEOS_DoClear(((UInt32)(dwDoID)),p);

			Marshal.FreeHGlobal (ptr);

			return ((System.Int32)(result));
		}
		/// <summary>
		/// Takes no value, because the target value is fixed by the native call rather than
		/// supplied by the caller.
		/// </summary>
		public unsafe System.Int32 Unlimited (System.Int32 dwDoID, byte[] bPass) {
			Byte * p;
			UInt32 result;

			p = (Byte*)Marshal.AllocHGlobal (bPass.Length).ToPointer ();

			IntPtr ptr = new IntPtr (p);
			Marshal.Copy (bPass, 0, ptr, bPass.Length);

			result = MngTEOSDODLL.TEOS_DoUnlimited(((UInt32)(dwDoID)),p);

			Marshal.FreeHGlobal (ptr);

			return ((System.Int32)(result));
		}
		/// <summary>
		/// The result is the status code itself, so MNG_TEOSDO_SUCCESS (0) means the check passed
		/// and any other value names the failing element.
		/// </summary>
		public unsafe System.Int32 Verify (System.Int32 dwDoID, byte[] Data, System.Int32 dwParameter, byte[] bPass) {
			Byte * p;
			Byte * q;
			UInt32 result;

			q = (Byte*)Marshal.AllocHGlobal (bPass.Length).ToPointer ();
			p = (Byte*)Marshal.AllocHGlobal (Data.Length).ToPointer ();

			IntPtr ptr1 = new IntPtr (q);
			Marshal.Copy (bPass, 0, ptr1, bPass.Length);

			IntPtr ptr2 = new IntPtr (p);
			Marshal.Copy (Data, 0, ptr2, Data.Length);

			result = MngTEOSDODLL.TEOS_DoVerify(((UInt32)(dwDoID)),p,((UInt32)(Data.Length)),((UInt32)(dwParameter)),q);

			Marshal.FreeHGlobal (ptr1);
			Marshal.FreeHGlobal (ptr2);

			return ((System.Int32)(result));
		}
		//Finalize : Call the clean up function when reference still alive
		public void fm () {
			// Suppressing first stops the garbage collector from running the finalizer a second
			// time after this explicit call.
			GC.SuppressFinalize (this);

			Finalize ();
		}
	}
}
