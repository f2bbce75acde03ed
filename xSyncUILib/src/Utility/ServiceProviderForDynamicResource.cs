using System;

namespace Dorlaren.xSyncUILib.Utility
{
    /// <summary>
    /// Service provider handed to DynamicResourceExtension.ProvideValue when a dynamic resource is
    /// set from code (DynamicResourceHelper). The extension asks it only for IProvideValueTarget,
    /// to check the target; the helper itself assigns the returned resource reference to the
    /// property, so there is no target to describe and every request is answered with null, which
    /// the extension treats as "no target information".
    /// </summary>
    public class ServiceProviderForDynamicResource : IServiceProvider
    {
        public object GetService(Type serviceType)
        {
            return null;
        }
    }
}
