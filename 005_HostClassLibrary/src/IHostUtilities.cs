/*
 * Defines the contract HostUtilities implements for validating an estimate read from an XML node.
 */
using System.Xml.XPath;

namespace HostClassLibrary
{
    public interface IHostUtilities
    {
        /// <summary>
        /// Returns false with a reason in errorMessage when the estimate is rejected.
        /// </summary>
        bool IsValidEstimate(XPathNavigator navigator, out string errorMessage);
    }
}
