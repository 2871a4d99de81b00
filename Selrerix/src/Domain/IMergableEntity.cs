/*
 * Lets an entity overwrite its own values from another instance.
 */
namespace Selrerix.Domain;

public interface IMergableEntity<TEntity>
{
    void Update(TEntity newValues);
}
