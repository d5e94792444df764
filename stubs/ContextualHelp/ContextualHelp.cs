// Stand-in for the maker's contextual help (NationalInstruments.ContextualHelp). The help id and
// the default services are working replacements; InfoTipHelper is a plain stand-in for the host's
// info tips.
using NationalInstruments.Core;

namespace NationalInstruments.ContextualHelp
{
    /// <summary>
    /// Tells the help system what to show for an element.
    /// </summary>
    public interface IContextHelpInfoService
    {
    }

    /// <summary>
    /// Supplies the HTML of the help of an element.
    /// </summary>
    public interface IContextHelpHtmlService
    {
    }

    /// <summary>
    /// The help information of an element, kept as given.
    /// </summary>
    public class DefaultContextHelpInfoService : IContextHelpInfoService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultContextHelpInfoService"/> class.
        /// </summary>
        /// <param name="helpId">The full help id.</param>
        /// <param name="title">The title of the help.</param>
        /// <param name="hasHelp">Whether the element has help.</param>
        public DefaultContextHelpInfoService(string helpId, string title, bool hasHelp)
        {
            HelpId = helpId;
            Title = title;
            HasHelp = hasHelp;
        }

        /// <summary>
        /// Gets the full help id.
        /// </summary>
        public string HelpId { get; }

        /// <summary>
        /// Gets the title of the help.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets whether the element has help.
        /// </summary>
        public bool HasHelp { get; }
    }

    /// <summary>
    /// The HTML of the help of an element, kept as given.
    /// </summary>
    public class DefaultContextHelpHtmlService : IContextHelpHtmlService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultContextHelpHtmlService"/> class.
        /// </summary>
        /// <param name="html">The HTML.</param>
        public DefaultContextHelpHtmlService(string html)
        {
            Html = html;
        }

        /// <summary>
        /// Gets the HTML.
        /// </summary>
        public string Html { get; }
    }

    /// <summary>
    /// Builds help ids.
    /// </summary>
    public static class HelpCommonHelpers
    {
        /// <summary>
        /// Joins a domain, a help id and, when given, a unique part into one id, separated by dots.
        /// </summary>
        /// <param name="domain">The help domain.</param>
        /// <param name="helpId">The help id within the domain.</param>
        /// <param name="uniquePart">A part that tells apart elements with the same help id, or null.</param>
        /// <returns>The full help id.</returns>
        public static string CreateFullHelpId(string domain, string helpId, string uniquePart)
        {
            string fullHelpId = domain + "." + helpId;
            return string.IsNullOrEmpty(uniquePart) ? fullHelpId : fullHelpId + "." + uniquePart;
        }
    }

    /// <summary>
    /// Shows info tips from the help file.
    /// </summary>
    public static class InfoTipHelper
    {
        /// <summary>
        /// Sets up the info tip of a visual.
        /// </summary>
        /// <param name="visual">The visual.</param>
        /// <param name="title">The title of the info tip.</param>
        /// <param name="helpId">The full help id of its text.</param>
        public static void SetupInfoTip(PlatformVisual visual, string title, string helpId)
        {
        }
    }
}
