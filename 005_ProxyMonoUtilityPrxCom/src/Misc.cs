/*
 * Declares an empty class, Misc, with no fields or methods.
 */
namespace Proxy.Mono.Utility.PrxCom
{
    public class Misc
    {
    };
}
