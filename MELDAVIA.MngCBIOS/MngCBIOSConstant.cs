/*
 * Holds the integer codes shared with the native box library: box attach and remove events,
 * application identifiers, login flags, memory area numbers, model identifiers, RSA sizes and
 * result codes. All members are compile-time constants except a static byte array sized for a
 * box-signing modulus and a helper that sizes a random pool. Result codes fall in separate bands
 * (0 to 9, 33 to 58, 64 and 96 to 101), and 0 means success.
 */
namespace MELDAVIA.MngCBIOS
{
    public sealed class MngCBIOSConstant
    {
        public const int MNG_CBIOS_BOX_ATTACHED = 1;
        public const int MNG_CBIOS_BOX_REMOVED = 2;

        /// <summary>
        /// Application identifiers; the value 2 has no constant in this list.
        /// </summary>
        public const int MNG_CBIOS_APPID_SYSTEM = 0;
        public const int MNG_CBIOS_APPID_SPO = 1;
        public const int MNG_CBIOS_APPID_GINA = 3;
        public const int MNG_CBIOS_APPID_AUTOPROTECTION = 4;
        public const int MNG_CBIOS_APPID_LMS = 5;

        public const int MNG_CBIOS_LABEL_LEN = 8;

        /// <summary>
        /// Zero is success and every other code below is a distinct failure. ERR_NOT_LOGGED (2) and
        /// ERR_BOX_NOT_LOGGED (47) are separate values, so callers must test for each one.
        /// </summary>
        public const int MNG_CBIOS_SUCCESS = 0;
        public const int MNG_CBIOS_ERR_NOT_FOUND = 1;
        public const int MNG_CBIOS_ERR_NOT_LOGGED = 2;
        public const int MNG_CBIOS_ERR_WRONG_PARAM = 3;
        public const int MNG_CBIOS_ERR_RAM1_NOT_EXIST = 4;
        public const int MNG_CBIOS_ERR_RAM2_NOT_EXIST = 5;
        public const int MNG_CBIOS_ERR_RAM3_NOT_EXIST = 6;
        public const int MNG_CBIOS_ERR_BOX_IS_LOCKED = 7;
        public const int MNG_CBIOS_ERR_EXT_ERROR = 8;
        public const int MNG_CBIOS_ERR_NO_MEMORY = 9;

        public const int MNG_CBIOS_ERR_BOX_NOT_OPENED = 33;
        public const int MNG_CBIOS_ERR_BOX_ALREADY_OPENED = 34;
        public const int MNG_CBIOS_ERR_BOX_NOT_FOUND = 36;
        public const int MNG_CBIOS_ERR_APP_NOT_FOUND = 37;
        public const int MNG_CBIOS_ERR_BOX_NOT_SUPPORTED = 38;
        public const int MNG_CBIOS_ERR_OUT_OF_RANGE = 39;
        public const int MNG_CBIOS_ERR_BOX_NOT_FORMATTED = 40;
        public const int MNG_CBIOS_ERR_CORRUPTED_CBIOS_DATA = 41;
        public const int MNG_CBIOS_ERR_NO_SPACE_IN_RAM1 = 42;
        public const int MNG_CBIOS_ERR_NO_SPACE_IN_RAM2 = 43;
        public const int MNG_CBIOS_ERR_NO_SPACE_IN_RAM3 = 44;
        public const int MNG_CBIOS_ERR_APP_ALREADY_EXISTS = 45;
        public const int MNG_CBIOS_ERR_BOX_ALREADY_LOGGED = 46;
        public const int MNG_CBIOS_ERR_BOX_NOT_LOGGED = 47;
        public const int MNG_CBIOS_ERR_EXTENDED_MODE = 48;
        public const int MNG_CBIOS_ERR_NOT_EXTENDED_MODE = 49;
        public const int MNG_CBIOS_ERR_LOCK_TIMEOUT = 50;
        public const int MNG_CBIOS_ERR_WRONG_SIGNATURE = 51;
        public const int MNG_CBIOS_ERR_WRONG_KEY = 52;
        public const int MNG_CBIOS_ERR_NOT_INITIALIZED = 53;
        public const int MNG_CBIOS_ERR_NOT_LICENCED = 54;
        public const int MNG_CBIOS_ERR_NO_SPACE = 55;
        public const int MNG_CBIOS_ERR_CRC_ERROR = 56;
        public const int MNG_CBIOS_ERR_NO_FREE_LICENCE = 57;
        public const int MNG_CBIOS_ERR_INVALID_HANDLE = 58;

        public const int MNG_CBIOS_ERR_NOT_IMPLEMENTED = 64;

        public const int MNG_CBIOS_ERR_CONN_REFUSED = 96;
        public const int MNG_CBIOS_ERR_WRONG_SRV_PASSWD = 97;
        public const int MNG_CBIOS_ERR_HANDSHAKE = 98;
        public const int MNG_CBIOS_ERR_NOT_CONNECTED = 99;
        public const int MNG_CBIOS_ERR_ALREADY_CONNECTED = 100;
        public const int MNG_CBIOS_ERR_TOO_MANY_CONNECTIONS = 101;

        /// <summary>
        /// Each login flag is a single bit (1, 2, 4 and 128). A status word can carry several of
        /// them at once, and each is tested with a bitwise AND.
        /// </summary>
        public const int MNG_CBIOS_UPW_LOGIN = 0x00000001;
        public const int MNG_CBIOS_APW_LOGIN = 0x00000002;
        public const int MNG_CBIOS_PPW_LOGIN = 0x00000004;
        public const int MNG_CBIOS_ERROR_LOGIN = 0x00000080;

        /// <summary>
        /// Memory area numbers 1 to 3 line up with the per-area error codes ERR_RAM1..3_NOT_EXIST
        /// (4 to 6) and ERR_NO_SPACE_IN_RAM1..3 (42 to 44).
        /// </summary>
        public const int MNG_CBIOS_RAM1 = 1;
        public const int MNG_CBIOS_RAM2 = 2;
        public const int MNG_CBIOS_RAM3 = 3;

        /// <summary>
        /// Model identifiers are not contiguous: the CB models use 0 to 3 and the CT models use 18
        /// and 19.
        /// </summary>
        public const int MNG_CBIOS_CB_MODEL_LEGACY = 0;
        public const int MNG_CBIOS_CB_MODEL_VERSA = 1;
        public const int MNG_CBIOS_CB_MODEL_XS = 2;
        public const int MNG_CBIOS_CB_MODEL_XL = 3;
        public const int MNG_CBIOS_CT_MODEL_XS = 18;
        public const int MNG_CBIOS_CT_MODEL_XL = 19;

        public const int MNG_CBIOS_INTERNAL_RSA_BITS = 1024;
        /// <summary>
        /// 1024 bits / 8 gives 128 bytes for an internal RSA value.
        /// </summary>
        public const int MNG_CBIOS_INTERNAL_RSA_LEN = (MNG_CBIOS_INTERNAL_RSA_BITS/8);
        public const int MNG_CBIOS_INTERNAL_RSA_ID_DISTR_PUBL =  1;
        public const int MNG_CBIOS_INTERNAL_RSA_ID_CLIENT_PRIV = 2;

        public const int MNG_CBIOS_BOXSIGN_RSA_BITS = 1024;
        /// <summary>
        /// Also 128 bytes; this length sizes CBIOS_BoxsingRsaPublicModulus below.
        /// </summary>
        public const int MNG_CBIOS_BOXSIGN_RSA_LEN = (MNG_CBIOS_BOXSIGN_RSA_BITS/8);

        // placeholder: fill with the box signing RSA public modulus
        public  static byte[] CBIOS_BoxsingRsaPublicModulus = new byte[MNG_CBIOS_BOXSIGN_RSA_LEN];

        public const int MNG_CBIOS_NN_DIGIT_BITS = 32;
        /// <summary>
        /// A 32-bit digit is 4 bytes.
        /// </summary>
        public const int MNG_CBIOS_NN_DIGIT_LEN = MNG_CBIOS_NN_DIGIT_BITS/8;
        /// <summary>
        /// Rounds x bits up to whole 32-bit digits, adds one more digit and returns the size in
        /// bytes. For x = 1024, (1055 / 32 = 32) + 1 = 33 digits, times 4 = 132; for x = 0, 1 digit
        /// gives 4 bytes. The arithmetic runs in int and is then narrowed to short.
        /// </summary>
        public static short GetMNG_CBIOS_RAND_POOL_SIZE(short x) { return (short)(((((x) + 31) / MNG_CBIOS_NN_DIGIT_BITS +1) * MNG_CBIOS_NN_DIGIT_LEN)); }
    }
}
