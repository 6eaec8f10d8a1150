/*
 * Registers every concrete class implementing a lifetime marker interface found in any loaded
 * assembly. The public entry runs singleton, scoped and transient passes in that order, and each
 * pass skips service types already present, so earlier registrations win.
 */
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

namespace Aldavo.Labs.Services.Injection;

public static class Startup
{
    public static IServiceCollection AddInjectableServices(this IServiceCollection services)
    {
        return services
            .AddInjectableServices<ISingletonService>(ServiceLifetime.Singleton)
            .AddInjectableServices<IScopedService>(ServiceLifetime.Scoped)
            .AddInjectableServices<ITransientService>(ServiceLifetime.Transient);
    }

    private static IServiceCollection AddInjectableServices<T>(this IServiceCollection services, ServiceLifetime lifetime) where T: IInjectableService
    {
        var interfaceType = typeof(T);
        var registrations = AppDomain.CurrentDomain
            .GetAssemblies()
            .SelectMany(a => a.GetTypes())
            .Where(t => interfaceType.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
            .Select(t => new { Service = t.GetInjectableInterfaceType<T>(), Implementation = t })
            .Where(t => interfaceType.IsAssignableFrom(t.Service))
            .ToArray();
        
        // An empty scan returns early, so no lifetime header is logged.
        if (!registrations.Any())
        {
            return services;
        }
        
        Log.Debug($"[ ServicesInjection ] : Lifetime {lifetime}");
        foreach (var registration in registrations.OrderBy(t => t.Implementation.Name))
        {
            // The check covers the whole collection, so a registration added before this call or
            // in an earlier pass stays; for two classes sharing an interface, the one whose class
            // name sorts first wins.
            if (services.Any(d => d.ServiceType == registration.Service))
            {
                continue;
            }
                
            Log.Debug($"  - Interface {registration.Service.Name} will inject Service {registration.Implementation.Name}");
            services.Add(new ServiceDescriptor(registration.Service, registration.Implementation, lifetime));
        }

        return services;
    }

    private static Type GetInjectableInterfaceType<T>(this Type serviceType) where T: IInjectableService
    {
        // Any interface assignable to T qualifies, the class's own before T itself; none throws and
        // aborts the whole scan.
        var type = serviceType
            .GetInterfaces()
            .OrderBy(i => i == typeof(T))
            .FirstOrDefault(i => i.IsAssignableTo(typeof(T)));
        
        if (type is null)
        {
            throw new Exception($"ServiceType {serviceType.Name} has not a valid interface Type");
        }

        return type;
    }
}
