/*
 * Pairs a numeric size value with a Measurement value.
 */
using Selrerix.Hunt.Domain.Animals;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Dto.Animals
{
    public class SizeDto
    {
        public double Value { get; set; }
        public Measurement Measurement { get; set; }
    }
}
