/*
 * Converts a small Markdown subset to TextMeshPro tags, one line at a time, using regular
 * expressions.
 */
using System.Text.RegularExpressions;

namespace Assets.Libs.Common
{
    public static class UnityUiUtil
    {
        /// <summary>
        /// Markdown headings, **bold** and list items become TextMeshPro rich text; other lines
        /// stay as they are.
        /// </summary>
        public static string Markdown2RichText(string markdown)
        {
            if (string.IsNullOrEmpty(markdown))
            {
                return string.Empty;
            }

            string[] lines = markdown.Replace("\r", string.Empty).Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = Regex.Replace(lines[i], @"\*\*(.+?)\*\*", "<b>$1</b>");
                Match heading = Regex.Match(line, @"^(#{1,6})\s+(.*)$");
                // Bold is replaced first, so heading text may already hold b tags. Headings scale
                // as 160 - 20 × level, with the level capped at 3: "## A" gives 120% and "#### A"
                // gives 100%. A list marker keeps its indent, so "  - x" becomes "  • x".
                lines[i] = heading.Success
                    ? $"<size={160 - 20 * System.Math.Min(heading.Groups[1].Length, 3)}%><b>{heading.Groups[2].Value}</b></size>"
                    : Regex.Replace(line, @"^(\s*)[-*+]\s+", "$1• ");
            }

            return string.Join("\n", lines);
        }
    }
}
