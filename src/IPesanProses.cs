/*
 * Declares a process-message sink whose janganKasihNewLine argument defaults to false.
 */
namespace Garnelia.Common
{
    public interface IPesanProses
    {
        void KirimPesanProses(string pesan, bool janganKasihNewLine = false);
    }
}
