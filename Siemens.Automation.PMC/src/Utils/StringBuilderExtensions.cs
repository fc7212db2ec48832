using System.Text;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// This class provides extension methods on classes <see cref="StringBuilder"/>
    /// </summary>
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Creates a C# code string for debugging purpose
        /// </summary>
        public static string ToDebugString(this StringBuilder builder)
        {
            // The last element is the text after the final newline, empty when the builder ends
            // with one; it is emitted with Append, not AppendLine.
            var lines = builder.ToString().Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);
            var debugBuilder = new StringBuilder().AppendLine(@"var builder = new StringBuilder()");
            for (int i = 0; i < lines.Length - 1; i++)
            {
                // Double quotes are escaped so the output can be pasted as a C# literal;
                // backslashes are escaped as well.
                debugBuilder.AppendLine("    .AppendLine(\"" + lines[i].Replace("\\", "\\\\").Replace("\"", "\\\"") + "\")");
            }
            debugBuilder.AppendLine("    .Append(\"" + lines[lines.Length - 1].Replace("\\", "\\\\").Replace("\"", "\\\"") + "\");");
            return debugBuilder.ToString();
        }
    }
}
