namespace Selrerix.Domain;

/// <summary>
/// E-mail address value.
/// </summary>
public class EmailAddress
{
    public EmailAddress(string value) => Value = value;

    public string Value { get; }

    public override string ToString() => Value;
}
