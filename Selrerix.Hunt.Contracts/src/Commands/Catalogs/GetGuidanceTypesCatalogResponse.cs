/*
 * Returns guidance types as the shared paged banner list with feature data.
 */
namespace Selrerix.Hunt.Commands.Catalogs;

public sealed class GetGuidanceTypesCatalogResponse : GetCatalogBaseResponse, ISelrerixResponse;
