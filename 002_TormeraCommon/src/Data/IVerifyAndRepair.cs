/*
 * Declares a single operation that takes no arguments and returns nothing.
 */
namespace Tormera.Common.Data
{
    public interface IVerifyAndRepair
    {
        void VerifyAndRepair();
    }
}
