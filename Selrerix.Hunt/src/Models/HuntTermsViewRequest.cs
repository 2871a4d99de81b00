/*
 * Text blocks for a hunt's terms: included and excluded services, wounding and cancellation.
 */
namespace Selrerix.Hunt.Models;

public class HuntTermsViewRequest
{
    public string ServicesIncludedInPrice { get; set; }

    public string OtherServicesIncludedInPrice { get; set; }

    public string ServicesNotIncludedInPrice { get; set; }

    public string Wounding { get; set; }

    public string Cancellation { get; set; }
}
