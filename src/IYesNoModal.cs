/*
 * Declares a yes/no prompt whose answer returns through the out parameter dijawabYes.
 */
namespace Garnelia.Common
{
    public interface IYesNoModal
    {
        void KirimYesNoModal(string pesan, out bool dijawabYes);
    }
}
