namespace Aldavo.Labs.Services.Injection;

/// <summary>
/// Marks a class, directly or through an interface extending this one, for registration as Singleton.
/// </summary>
public interface ISingletonService : IInjectableService
{
}
