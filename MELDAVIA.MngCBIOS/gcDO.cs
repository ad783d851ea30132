namespace MELDAVIA.MngCBIOS {
	public sealed partial class gcDO {
		//Finalize : Stop the key's library that the constructor started
		#pragma warning disable 465
		private void Finalize () {
			MngCBIOSDLL.CBIOS_Cleanup ();
		}
		#pragma warning restore 465
	}
}
