// Stand-in for the form host, which cannot be had here: the two contract types that a form's
// generated code names.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Contract
{
    /// <summary>Marks the class that the host creates when it opens the form.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EntryPointAttribute : Attribute
    {
        public EntryPointAttribute(int index)
        {
        }
    }
}

namespace System.AddIn.Contract.Collections
{
    /// <summary>What the host hands to the form's constructor; here, the form template.</summary>
    public interface IRemoteArgumentArrayContract
    {
    }
}
