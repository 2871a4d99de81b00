/*
 * Immutable pairing of text with optional styling attributes; the text-only constructor leaves
 * Attributes null rather than an empty array, so plain text carries no attribute list.
 */
namespace Selrerix.Hunt.Models;

public struct AttributedText
{
	public AttributedText(string text)
	{
		Text = text;
		Attributes = null;
	}

	public AttributedText(string text, AttributedTextType attribute)
	{
		Text = text;
		Attributes = new[] { attribute };
	}

	public AttributedText(string text, AttributedTextType[] attributes)
	{
		Text = text;
		Attributes = attributes;
	}

	public string Text { get; }
	public AttributedTextType[] Attributes { get; }
}
