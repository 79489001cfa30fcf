/*
 * Lists the view, new and edit states of a CRUD screen.
 */
namespace Garnelia.Common
{
    public enum UIStateCRUD
    {
        InViewState, InNewState, InEditState,
    }
}
