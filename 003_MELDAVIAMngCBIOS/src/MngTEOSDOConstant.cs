namespace MELDAVIA.MngCBIOS
{
    /// <summary>
    /// Constants for data objects stored on the key. Their numbering must match the native TEOS
    /// library.
    /// </summary>
    public sealed class MngTEOSDOConstant
    {
        // API returns
        public const int MNG_TEOSDO_SUCCESS = 0;
        //DO type
        public const int MNG_TEOSDO_EXPIRATION_DATE = 1;
        /// <summary>
        /// Type 2 and type 7 are not assigned, so type ids are not contiguous.
        /// </summary>
        public const int MNG_TEOSDO_NUMBER_OF_DAYS = 3;
        public const int MNG_TEOSDO_TIME_ALLOWED = 4;
        public const int MNG_TEOSDO_COUNTER = 5;
        public const int MNG_TEOSDO_PSW_HASH = 6;
        public const int MNG_TEOSDO_NET_LICENCE = 8;
        public const int MNG_TEOSDO_DOUBLE_WORD = 9;
        public const int MNG_TEOSDO_LOC_LICENCE = 10;
        public const int MNG_TEOSDO_APP_NAME_HASH = 11;
        public const int MNG_TEOSDO_APP_CS = 12;
        public const int MNG_TEOSDO_MEMORY = 13;
        // DO functions
        public const int MNG_TEOSDO_SET = 1;
        public const int MNG_TEOSDO_INC = 2;
        public const int MNG_TEOSDO_DEC = 3;
        public const int MNG_TEOSDO_CLEAR = 4;
        public const int MNG_TEOSDO_UNLIMITED = 5;
        public const int MNG_TEOSDO_VERIFY = 6;
        public const int MNG_TEOSDO_GET = 7;
        // DO options
        public const int MNG_TEOSDO_ID = 1;
        public const int MNG_TEOSDO_TYPE = 2;
        public const int MNG_TEOSDO_RAM = 3;
        public const int MNG_TEOSDO_OFFSET = 4;
        public const int MNG_TEOSDO_SIZE = 5;
        public const int MNG_TEOSDO_NAME = 6;
        public const int MNG_TEOSDO_DATA = 7;
        public const int MNG_TEOSDO_DATASIZE = 8;
        // flags for return expiration date
        public const int MNG_TEOSDO_DATE_AS_STRING = 0;
        public const int MNG_TEOSDO_DATE_AS_DWORD = 1;

        /// <summary>
        /// TEOS errors use 65-79, just above the CBIOS error bands, so codes from both libraries
        /// can be told apart.
        /// </summary>
        public const int MNG_TEOS_ERR_NOT_IMPLEMENTED = 65;
        public const int MNG_TEOS_ERR_WRONG_PARAMETER = 66;
        public const int MNG_TEOS_ERR_BUFFER_TOO_SHORT = 67;
        public const int MNG_TEOS_ERR_CORRUPTED_DATA = 68;
        public const int MNG_TEOS_ERR_MODIFIED_DATE = 69;
        public const int MNG_TEOS_ERR_EXPIRED = 70;
        public const int MNG_TEOS_ERR_NO_HANDLES = 71;
        public const int MNG_TEOS_ERR_NO_MEMORY = 72;
        /// <summary>
        /// Listed out of order: 75 comes after 73 and 74 numerically.
        /// </summary>
        public const int MNG_TEOS_ERR_ALREADY_EXISTS = 75;
        public const int MNG_TEOS_ERR_DO_NOT_FOUND = 73;
        public const int MNG_TEOS_ERR_NO_USAGE_COUNTER = 74;
        public const int MNG_TEOS_ERR_CRC_ERROR = 76;
        public const int MNG_TEOS_ERR_FILE_NOT_FOUND = 77;
        public const int MNG_TEOS_ERR_FILE_ACCESS_ERROR = 78;
        public const int MNG_TEOS_ERR_REF_NO_BASE_FIELD = 79;
        public const int MNG_TEOSDO_RESERVED = 0x100;
        /// <summary>
        /// Stored through a cast to uint, so -1 reaches the native side as 0xFFFFFFFF.
        /// </summary>
        public const int MNG_TEOSDO_UNLIMITED_VALUE = -1;
    }
}
