/*
 * Combines public, non-public, static and instance flags so one reflection lookup can match
 * members of any visibility, whether static or instance.
 */
using System.Reflection;

namespace Garnelia.Common
{
    public static class Binding
    {
        public const BindingFlags FLAGS_PUBLIC_PRIVATE = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
    }
}
