/*
 * Declares an empty public class with no fields, constructors or methods of its own.
 */
namespace MELDAVIA.MngCBIOS
{
    public class MngCBIOSErrHandler
    {
    }
}
