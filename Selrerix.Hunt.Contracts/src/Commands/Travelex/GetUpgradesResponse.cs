/*
 * Lists the upgrades for a plan. Each has texts, a type, an optional total cost, a sort position,
 * untyped options and a rating formula.
 */
using System.Text.Json.Serialization;

namespace Selrerix.Hunt.Commands.Travelex;

public class GetUpgradesResponse : ISelrerixResponse
{ 
  public List<UpgradeDto> Upgrades { get; set; }

  public class UpgradeDto
  {
    public string Name { get; set; }                      // Upgrade names
    public int UpgradeId { get; set; }
    public string UpgradeCode { get; set; }

    public string Info { get; set; }
    public string Warning { get; set; }
    public string UpgradeType { get; set; }
    /// <summary>
    /// Nullable, so an upgrade may arrive with no total cost.
    /// </summary>
    public decimal? TotalUpgradeCost { get; set; }

    /// <summary>
    /// A sort position given as data; nothing in this class orders the list by it.
    /// </summary>
    public int SortOrder { get; set; }

    public List<object> UpgradeOptions { get; set; }

    public RatingFormulaDto RatingFormula { get; set; }
  }

  public class RatingFormulaDto
  {
    public decimal? Rate { get; set; }

    public string RatingType { get; set; }
    public string RatingModel { get; set; }
  }
}
