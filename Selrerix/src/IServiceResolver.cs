/*
 * Resolves an instance of the requested type T for the caller.
 */
namespace Selrerix;

public interface IServiceResolver
{
    T Resolve<T>();
}
