using System;

namespace Selrerix.Serialization
{
    /// <summary>
    /// Marks a flags enum property that carries one flag value rather than a combination.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SingleFlagValueAttribute : Attribute
    {
    }

    /// <summary>
    /// How an enum is written: as member names (default) or as numbers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class EnumSerializationOptionsAttribute : Attribute
    {
        public bool UseStrings { get; set; } = true;
    }
}

// Read without a using directive from any Selrerix namespace.
namespace Selrerix
{
    /// <summary>
    /// Position of an enum member when its values are listed (Enum&lt;T&gt;.GetValues).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class OrderAttribute : Attribute
    {
        public OrderAttribute(int order) => Order = order;

        public int Order { get; }
    }

    /// <summary>
    /// Former names of an enum member that are still accepted when parsing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class OldNamesAttribute : Attribute
    {
        public OldNamesAttribute(params string[] names) => Names = names;

        public string[] Names { get; }
    }
}
