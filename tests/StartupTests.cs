/*
 * Checks AddInjectableServices against the probe types declared here. It expects each class to be
 * registered under its marker-extending interfaces with that marker's lifetime, registrations
 * already in the collection to be kept, and each registration to be logged at Debug. The probes
 * cover a class marked directly, one listing the marker before its interface, an interface with
 * two markers, two classes sharing one interface, and an abstract class.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Aldavo.Labs.Services.Injection.Tests;

public interface ISingletonProbe : ISingletonService { }
public class SingletonProbe : ISingletonProbe { }
public interface IScopedProbe : IScopedService { }
public class ScopedProbe : IScopedProbe { }
public interface ITransientProbe : ITransientService { }
public class TransientProbe : ITransientProbe { }
/// <summary>
/// Implements the marker with no interface of its own, so the test expects it resolvable under
/// ITransientService itself.
/// </summary>
public class DirectProbe : ITransientService { }
public interface IMarkerFirstProbe : ISingletonService { }
/// <summary>
/// The marker is listed before the interface, and the test still expects a registration under
/// IMarkerFirstProbe.
/// </summary>
public class MarkerFirstProbe : ISingletonService, IMarkerFirstProbe { }

/// <summary>
/// Carries two markers, yet the test expects exactly one registration, with Singleton lifetime.
/// </summary>
public interface ISingletonAndScopedProbe : ISingletonService, IScopedService { }
public class SingletonAndScopedProbe : ISingletonAndScopedProbe { }
// Declared before Alpha, so only the sort by name makes Alpha win.
public interface ISharedProbe : ITransientService { }
public class BetaProbe : ISharedProbe { }
public class AlphaProbe : ISharedProbe { }
public interface IAbstractProbe : ISingletonService { }
/// <summary>
/// Abstract, so it cannot be constructed, and the test expects no registration for IAbstractProbe.
/// </summary>
public abstract class AbstractProbe : IAbstractProbe { }

public class StartupTests
{
    /// <summary>
    /// Keeps log events in memory so a test can read their levels and rendered text.
    /// </summary>
    private class Sink : ILogEventSink
    {
        public readonly List<LogEvent> Events = new();
        public void Emit(LogEvent logEvent) => Events.Add(logEvent);
    }

    [Fact]
    public void RegistersEachClassWithTheLifetimeOfItsMarker()
    {
        using var provider = new ServiceCollection().AddInjectableServices().BuildServiceProvider();
        using var first = provider.CreateScope();
        using var second = provider.CreateScope();

        Assert.IsType<SingletonProbe>(first.ServiceProvider.GetService<ISingletonProbe>());
        Assert.Same(first.ServiceProvider.GetService<ISingletonProbe>(), second.ServiceProvider.GetService<ISingletonProbe>());
        Assert.IsType<ScopedProbe>(first.ServiceProvider.GetService<IScopedProbe>());
        Assert.Same(first.ServiceProvider.GetService<IScopedProbe>(), first.ServiceProvider.GetService<IScopedProbe>());
        Assert.NotSame(first.ServiceProvider.GetService<IScopedProbe>(), second.ServiceProvider.GetService<IScopedProbe>());
        Assert.IsType<TransientProbe>(provider.GetService<ITransientProbe>());
        // Resolved from the root provider. Two transient resolves must give different instances.
        Assert.NotSame(provider.GetService<ITransientProbe>(), provider.GetService<ITransientProbe>());
        Assert.IsType<DirectProbe>(provider.GetService<ITransientService>());
        Assert.IsType<MarkerFirstProbe>(provider.GetService<IMarkerFirstProbe>());
    }

    [Fact]
    public void EarlierRegistrationsWin()
    {
        var mine = new SingletonProbe();
        // The instance is added before the scan, so resolving it back proves AddInjectableServices
        // kept the existing registration.
        var services = new ServiceCollection().AddSingleton<ISingletonProbe>(mine).AddInjectableServices();

        Assert.Same(mine, services.BuildServiceProvider().GetService<ISingletonProbe>());
        // Assert.Single fails if both markers produced a descriptor.
        Assert.Equal(ServiceLifetime.Singleton, Assert.Single(services, d => d.ServiceType == typeof(ISingletonAndScopedProbe)).Lifetime);
        Assert.Equal(typeof(AlphaProbe), Assert.Single(services, d => d.ServiceType == typeof(ISharedProbe)).ImplementationType);
        Assert.DoesNotContain(services, d => d.ServiceType == typeof(IAbstractProbe));
    }

    [Fact]
    public void LogsEachRegistrationAtDebug()
    {
        var sink = new Sink();
        // Replaces the global logger so registration messages reach the sink. Log.CloseAndFlush in
        // the finally block resets it even if registration throws.
        Log.Logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.Sink(sink).CreateLogger();
        try
        {
            new ServiceCollection().AddInjectableServices();
        }
        finally
        {
            Log.CloseAndFlush();
        }

        var lines = sink.Events.Select(e => e.RenderMessage()).ToList();
        // Passes vacuously on an empty list, so the Contains checks below are what prove anything
        // was logged.
        Assert.All(sink.Events, e => Assert.Equal(LogEventLevel.Debug, e.Level));
        Assert.Contains("[ ServicesInjection ] : Lifetime Scoped", lines);
        Assert.Contains("  - Interface IScopedProbe will inject Service ScopedProbe", lines);
    }
}
