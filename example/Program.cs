/*
 * Builds a container from every class carrying a lifetime marker, with Serilog writing Debug
 * output to the console, then prints reference comparisons for each lifetime: the clock across two
 * scopes, the basket within one scope and across scopes, and the greeter over two resolves.
 */
using System;
using Aldavo.Labs.Services.Injection;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

// Set before AddInjectableServices runs so its Debug-level registration messages, which the tests
// check for, reach the console.
Log.Logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.Console().CreateLogger();

using var provider = new ServiceCollection().AddInjectableServices().BuildServiceProvider();

using var first = provider.CreateScope();
using var second = provider.CreateScope();
Console.WriteLine($"Clock, singleton: same across scopes: {first.ServiceProvider.GetService<IClock>() == second.ServiceProvider.GetService<IClock>()}");
Console.WriteLine($"Basket, scoped: same within a scope: {first.ServiceProvider.GetService<IBasket>() == first.ServiceProvider.GetService<IBasket>()}, same across scopes: {first.ServiceProvider.GetService<IBasket>() == second.ServiceProvider.GetService<IBasket>()}");
Console.WriteLine($"Greeter, transient: same on two resolves: {provider.GetService<IGreeter>() == provider.GetService<IGreeter>()}");

/// <summary>
/// The marker each interface extends decides the lifetime its class gets.
/// </summary>
public interface IClock : ISingletonService { }
public class Clock : IClock { }
public interface IBasket : IScopedService { }
public class Basket : IBasket { }
public interface IGreeter : ITransientService { }
public class Greeter : IGreeter { }
