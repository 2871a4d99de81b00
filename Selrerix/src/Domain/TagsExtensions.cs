/*
 * Keeps a tag list as one string joined by "; ". `JoinTags` drops blanks and sorts before joining,
 * and `ExtractTags` splits the string back into a list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selrerix.Domain
{
    public static class TagsExtensions
    {
        public const string TagsDelimeter = "; ";

        public static IList<string> ExtractTags(this string allTags)
        {
            // Null gives an empty list. The split is on the full "; ", so a bare ';' stays inside
            // a tag.
            return (allTags ?? string.Empty).Split(new[] { TagsDelimeter }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static string JoinTags(this IList<string> tags)
        {
            if (tags == null)
                return null;

            if (!tags.Any())
                return null;

            // Example: ["b", " ", "a"] becomes "a; b".
            var tagsOrdered = tags.Where(t => !string.IsNullOrWhiteSpace(t)).OrderBy(t => t);

            if (tagsOrdered.Any(t => t.Contains(TagsDelimeter)))
                Guard.Assert("Delimeter symbol is not allowed in tags: " + TagsDelimeter);

            var result = string.Join(TagsDelimeter, tagsOrdered);

            // Covers lists made only of blank tags, which would otherwise join to an empty string.
            if (string.IsNullOrWhiteSpace(result))
                return null;

            return result;
        }

        public static bool MatchesTag(this string tags, string tagToMatch)
        {
            if (string.IsNullOrWhiteSpace(tags))
                return false;

            // Substring match ignoring case, not a whole-tag match, so "tag" also matches
            // "tagline; x".
            return tags.Contains(tagToMatch, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
