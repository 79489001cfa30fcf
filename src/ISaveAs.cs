/*
 * Declares save-as, where TipeSaveAs picks Normal, DenganSuffixDateTime or DenganSuffixCustom.
 */
namespace Garnelia.Common
{
    public enum TipeSaveAs { Normal, DenganSuffixDateTime, DenganSuffixCustom }

    public interface ISaveAs
    {
        void SaveAs(TipeSaveAs tipe);
    }
}
