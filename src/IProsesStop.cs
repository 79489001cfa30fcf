/*
 * Declares a stop call whose alasan reason argument defaults to null.
 */
namespace Garnelia.Common
{
    public interface IProsesStop
    {
        void ProsesStop(string alasan = null);
    }
}
