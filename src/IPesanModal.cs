/*
 * Pairs a modal-message contract with the severities INFO, WARNING and ERROR.
 */
namespace Garnelia.Common
{
    public enum JenisPesanModal
    {
        INFO, WARNING, ERROR
    }

    public interface IPesanModal
    {
        void KirimPesanModal(string pesan, JenisPesanModal jenisPesanModal);
    }
}
