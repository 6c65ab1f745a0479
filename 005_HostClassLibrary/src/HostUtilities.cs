using System;
using System.Xml.XPath;

namespace HostClassLibrary
{
    
    /// <summary>
    /// Exposed to COM so host applications can call the estimate check; the class is also marked
    /// serializable.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class HostUtilities : IHostUtilities
    {
        /// <summary>
        /// Returns false only for a numeric value outside (0, 10000]; null, non-element, empty or
        /// non-numeric input is accepted.
        /// </summary>
        public bool IsValidEstimate(XPathNavigator node, out string errorMessage)
        {
            // Default value.
            bool bIsValidEstimate = true;

            errorMessage = null;
            double dEstimate = 0.0;

            // For no selected node there is no point running the validation ;-)
            if (node != null && node.NodeType == XPathNodeType.Element && (!string.IsNullOrEmpty(node.Value)))
            {
                // ValueAsDouble throws FormatException for text that is not a number, which is
                // caught below so the value passes.
                try
                {
                    // Convert the node's string to a double value.
                    dEstimate = node.ValueAsDouble;

                    // Check if text is out of the expected range.
                    if (dEstimate <= 0.0)
                    {
                        errorMessage = "The estimate must be greater than 0";
                        bIsValidEstimate = false;
                    }
                    else if (dEstimate > 10000.0)
                    {
                        // Exactly 10000 is accepted; only larger values fail.
                        errorMessage = "The estimate is too high. Ensure that the estimate is correct.";
                        bIsValidEstimate = false;
                    }
                }
                catch(FormatException )
                {
                    // Ignore.
                }
            }

            return bIsValidEstimate;
        }
    }
}
