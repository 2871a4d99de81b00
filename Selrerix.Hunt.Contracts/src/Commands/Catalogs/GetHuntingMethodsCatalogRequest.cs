/*
 * Requests the hunting methods catalog using only the shared base inputs.
 */
namespace Selrerix.Hunt.Commands.Catalogs;

public sealed class GetHuntingMethodsCatalogRequest : GetCatalogBaseRequest, ISelrerixRequest<GetHuntingMethodsCatalogResponse>;
