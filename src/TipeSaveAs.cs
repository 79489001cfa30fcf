namespace Garnelia.Common
{
    
}
