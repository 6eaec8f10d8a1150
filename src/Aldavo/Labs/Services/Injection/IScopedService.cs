namespace Aldavo.Labs.Services.Injection;

/// <summary>
/// Marks a class, directly or through an interface extending this one, for registration as Scoped.
/// </summary>
public interface IScopedService : IInjectableService
{
}
