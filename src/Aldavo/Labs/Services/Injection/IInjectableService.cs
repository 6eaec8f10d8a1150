namespace Aldavo.Labs.Services.Injection;

/// <summary>
/// The base of the lifetime markers; a class is registered through one of those.
/// </summary>
public interface IInjectableService
{
}
