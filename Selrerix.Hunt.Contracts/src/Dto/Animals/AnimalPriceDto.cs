/*
 * Describes one price entry: price type and fee; optional gender, class and medal; an optional
 * weight or size range with its measurement; and increment price text.
 */
using Selrerix.Hunt.Domain.Animals;

namespace Selrerix.Hunt.Dto.Animals;

public class AnimalPriceDto
{
    public int Id { get; set; }
    public PriceType Type { get; set; }
    public decimal Fee { get; set; }
    public AnimalGender? Gender { get; set; }
    public ClassType? Class { get; set; }
    public MedalType? Medal { get; set; }
    public RangeDto<decimal?>? WeightSize { get; set; }
    public Measurement? Measurement { get; set; }
    public string IncrementPrice { get; set; }
}
