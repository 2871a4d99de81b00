namespace Selrerix.DataAccess;

/// <summary>
/// Marker of a repository of any aggregate root.
/// </summary>
public interface IRepository
{
}
