/*
 * Lists how nulls are handled on save: RejectOnUpdate or Allow.
 */
namespace Garnelia.Common
{
    public enum RejectNullSaatDBSave
    {
        RejectOnUpdate, Allow
    }
}
