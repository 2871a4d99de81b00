/*
 * Deployment environments, numbered from 1, so zero matches no named value.
 */
namespace Selrerix;

public enum SelrerixEnvironment
{
    Local = 1,
    Dev,
    Test,
    Prod
}
