// Stand-in for the PaymentUtil namespace of the billing plug-ins, which MenuHeader and MenuFooter
// name; nothing in it is used, so it holds only an internal marker type that makes the namespace exist.
namespace PaymentUtil
{
    internal static class Namespace { }
}
