#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

#endregion

namespace Tormera.Common.Commands
{
    /// <summary>
    ///   Represents a command that a go against a data provider
    /// </summary>
    public abstract class TextCommandBase : ITextCommand
    {
        /// <summary>
        ///   Constructor to set the Name property
        /// </summary>
        /// <param name = "name">Command Name</param>
        protected TextCommandBase(string name)
        {
            Name = name;
            // Starts empty rather than null so aliases can be enumerated without a null check.
            Aliases = Array.Empty<string>();
        }

        /// <summary>
        ///   Internal (protected) event used to send the progress status updates
        /// </summary>
        public event EventHandler<StatusEventArgs> OnStatusUpdate;

        /// <summary>
        ///   Parameters sent to the command
        /// </summary>
        protected string[] Parameters { get; private set; }

        /// <summary>
        ///   Aliases that can be used to execute the command with the command processor
        /// </summary>
        public string[] Aliases { get; protected set; }

        #region ITextCommand Members

        /// <summary>
        ///   Name of the command
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        ///   Description of the command and its parameters
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///   Entry point to get the process process started
        /// </summary>
        /// <param name = "data">Parameters</param>
        /// <param name = "context">Global context parameters</param>
        /// <param name = "processor">Command Processor</param>
        public void Process(string data, IContext context, ICommandProcessor processor)
        {
            // Replaced on every call, so InternalProcess sees only the arguments of the current
            // call.
            Parameters = Parse(data);
            InternalProcess(context, processor);
        }

        #endregion

        /// <summary>
        ///   Processing logic for the command
        /// </summary>
        /// <param name = "context">Global context parameters</param>
        /// <param name = "processor">Command Processor</param>
        protected abstract void InternalProcess(IContext context, ICommandProcessor processor);

        /// <summary>
        ///   Generic method to send status update event
        /// </summary>
        /// <param name = "level">Status event level</param>
        /// <param name = "format">Status message with format tags</param>
        /// <param name = "args">Parameters to the format tags</param>
        protected void SendStatusUpdate(StatusLevel level, string format, params object[] args)
        {
            // With no subscribers the message is never formatted.
            if(OnStatusUpdate != null)
            {
                // Uses the current culture, so numbers and dates follow the user's settings.
                string eventMessage = string.Format(CultureInfo.CurrentCulture, format, args);
                OnStatusUpdate(this, new StatusEventArgs(eventMessage, DateTime.Now, level));
            }
        }

        /// <summary>
        ///   Parses a space delimited string while accounting for quoted items
        /// </summary>
        /// <param name = "raw">Raw string that needs to be processed</param>
        /// <returns>Compiled parameters as an array of strings</returns>
        private string[] Parse(string raw)
        {
            var list = new List<string>();
            // Lazy match up to the next quote; the rest is parsed again. For example, "a b" c
            // yields a b, then c.
            var quotedParameterRegex = new Regex("^\"(.*?)\"(.*)");
            // Lazy match to the first space. For example, x y z yields x, then y z is parsed
            // again.
            var singleParameterRegex = new Regex("^(.+?) (.*)");

            // An empty input yields an empty array. A null input throws on Length.
            while(raw.Length > 0)
            {
                // Strips spaces left by the previous split, so repeated spaces never form empty
                // items. An input of only spaces becomes one empty item.
                raw = raw.Trim();
                // LOOK FOR QUOTED STRING
                Match matched = quotedParameterRegex.Match(raw);
                // Quotes are tried first so spaces inside them stay in one item. An unclosed quote
                // is kept as plain text.
                if(matched.Success)
                {
                    list.Add(matched.Groups[1].Captures[0].Value);
                    raw = matched.Groups[2].Captures[0].Value;
                    continue;
                }

                // LOOK FOR SPACE
                matched = singleParameterRegex.Match(raw);
                if(matched.Success)
                {
                    list.Add(matched.Groups[1].Captures[0].Value);
                    raw = matched.Groups[2].Captures[0].Value;
                    continue;
                }

                // No quote or space remains, so the rest is the last item.
                list.Add(raw);
                raw = string.Empty;
            }
            return list.ToArray();
        }
    }
}
