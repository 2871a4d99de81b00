/*
 * Fieldless request typed to VoidResponse; its type is the entire message.
 */
namespace Selrerix.Hunt.Commands.Migrations;

public class MigrateDatabaseRequest : ISelrerixRequest<VoidResponse>
{
}
