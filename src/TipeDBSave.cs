/*
 * Lists the two save modes: insert a new row or update an existing one.
 */
namespace Garnelia.Common
{
    public enum TipeDBSave
    {
        InsertNewData, UpdateExistingData
    }
}
