using System;
using System.Text.RegularExpressions;

using Microsoft.Extensions.Logging;

using Newtonsoft.Json.Linq;

using Tormera.Core;
using Tormera.Core.IO;

namespace Tormera.Common.Metadata
{
    /// <summary>
    /// Metadata provider which executes a command-line, passing the initial metadata as
    /// standard input and adding the command's output to the initial metadata.
    /// The output should be formatted as valid JSON, containing a single object.
    /// The output may wrap given this format, for example by use of a text console, but
    /// in that case the JSON should not be formatted over multiple lines.
    /// </summary>
    public class CommandLineMetadataProvider : IMetadataProvider
    {
        /// <summary>
        /// The whole configured string is treated as one file path.
        /// </summary>
        private readonly FilePath _command;
        private readonly ILogger _logger = Tormera.Core.Logging.GetLogger(typeof(CommandLineMetadataProvider));

        public CommandLineMetadataProvider(string command)
        {
            _command = new FilePath(command);
        }

        #region IMetadataProvider implementation

        public JObject GetUpdatedMetadata(JObject initialMetadata)
        {
            JObject finalMetadata;
            IProcess process = null;
            try
            {
                try
                {
                    // Stdin is written and closed before the output is read, so the command sees
                    // end of input and can finish.
                    process = new ProcessRunner().Start(_command,
                        new ProcessSettings { RedirectStandardInput = true, RedirectStandardOutput = true, Silent = true });
                    process.StandardInput.WriteLine(initialMetadata.ToString(Newtonsoft.Json.Formatting.None));
                    process.StandardInput.Close();
                    // Waits at most 60 s; if it times out, the output is still read afterwards.
                    process.WaitForExit(60000);
                    // Output lines are joined again because a console may wrap long JSON across
                    // lines.
                    string fullResponse = string.Join(Environment.NewLine, process.GetStandardOutput());
                    // Singleline lets the match span lines, and the greedy match runs from the
                    // first "{" to the last "}".
                    Match match = Regex.Match(fullResponse, @"\{.*\}", RegexOptions.Singleline);
                    if (!match.Success)
                    {
                        throw new InvalidOperationException(
                            $"Invalid response format from metadata provider at {_command}");
                    }
                    finalMetadata = JObject.Parse(match.Value);
                }
                catch (Exception ex)
                {
                    // Any failure falls back to the input metadata, with an error entry added,
                    // instead of throwing.
                    _logger.LogError(ex, "Exception");
                    finalMetadata = initialMetadata;
                    // If "Errors" exists but is not an array, the cast below throws out of this
                    // method.
                    if (!finalMetadata.ContainsKey("Errors"))
                    {
                        finalMetadata["Errors"] = new JArray();
                    }

                    JArray errors = (JArray) finalMetadata["Errors"];
                    var error = new MetadataError
                  {
                      Source = "CommandLineMetadataProvider",
                      ErrorId = "ProcessException",
                      Level = StatusLevel.Error,
                      Parameters = new object[] { ex.Message }
                  };
                    errors.Add(JToken.FromObject(error));
                }
            }
            finally
            {
                (process as IDisposable)?.Dispose();
            }
            return finalMetadata;
        }

        #endregion

        public override string ToString()
        {
            return $"CommandLine: {_command}";
        }
    }
}
