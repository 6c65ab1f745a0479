// Stand-in for the form host, which cannot be had here: the handler delegates and event
// arguments that the forms use.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.XPath;

namespace Microsoft.Office.InfoPath
{
    public delegate void XmlChangingEventHandler(object sender, XmlChangingEventArgs e);
    public delegate void XmlValidatingEventHandler(object sender, XmlValidatingEventArgs e);
    public delegate void XmlChangedEventHandler(object sender, XmlEventArgs e);
    public delegate void ClickedEventHandler(object sender, ClickedEventArgs e);
    public delegate void LoadingEventHandler(object sender, LoadingEventArgs e);
    public delegate void ViewSwitchedEventHandler(object sender, ViewSwitchedEventArgs e);
    public delegate void ContextChangedEventHandler(object sender, ContextChangedEventArgs e);
    public delegate void SignEventHandler(object sender, SignEventArgs e);
    public delegate void SubmitEventHandler(object sender, SubmitEventArgs e);
    public delegate void SaveEventHandler(object sender, SaveEventArgs e);
    public delegate void VersionUpgradeEventHandler(object sender, VersionUpgradeEventArgs e);
    public delegate void MergeEventHandler(object sender, MergeEventArgs e);

    public enum XmlOperation
    {
        ValueChange
    }

    /// <summary>Site is the node whose event is running; the sender is the node that changed.</summary>
    public class XmlEventArgs : EventArgs
    {
        public XmlEventArgs(XPathNavigator site, XmlOperation operation, bool undoRedo)
        {
            Site = site;
            Operation = operation;
            UndoRedo = undoRedo;
        }

        public XPathNavigator Site { get; }

        public XmlOperation Operation { get; }

        /// <summary>True when the change replays an earlier edit by undo or redo.</summary>
        public bool UndoRedo { get; }
    }

    public sealed class XmlChangingEventArgs : XmlEventArgs
    {
        internal XmlChangingEventArgs(XPathNavigator site) : base(site, XmlOperation.ValueChange, false)
        {
        }
    }

    public sealed class XmlValidatingEventArgs : XmlEventArgs
    {
        readonly ICollection<FormError> errors;

        internal XmlValidatingEventArgs(XPathNavigator site, ICollection<FormError> errors) : base(site, XmlOperation.ValueChange, false)
        {
            this.errors = errors;
        }

        /// <summary>Adds an error on that node to the form's Errors until the node is validated again.</summary>
        public void ReportError(XPathNavigator node, bool modal, string message)
        {
            errors.Add(new FormError(node, message));
        }
    }

    public sealed class ClickedEventArgs : EventArgs
    {
    }

    public sealed class LoadingEventArgs : EventArgs
    {
        internal LoadingEventArgs(string inputParameters)
        {
            InputParameters = new ParameterCollection(inputParameters);
        }

        /// <summary>Read-only; a name that was not given reads as null.</summary>
        public NameValueCollection InputParameters { get; }

        sealed class ParameterCollection : NameValueCollection
        {
            public ParameterCollection(string parameters)
            {
                foreach (string parameter in (parameters ?? "").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] nameAndValue = parameter.Split(new[] { '=' }, 2);
                    Add(nameAndValue[0], nameAndValue.Length > 1 ? nameAndValue[1] : "");
                }
                IsReadOnly = true;
            }
        }
    }

    public sealed class ViewSwitchedEventArgs : EventArgs
    {
    }

    public sealed class ContextChangedEventArgs : EventArgs
    {
        public string ChangeType { get; internal set; }
    }

    public sealed class SignEventArgs : EventArgs
    {
        internal SignEventArgs(SignedDataBlock signedDataBlock)
        {
            SignedDataBlock = signedDataBlock;
        }

        public SignedDataBlock SignedDataBlock { get; }
    }

    public sealed class SubmitEventArgs : EventArgs
    {
    }

    public sealed class VersionUpgradeEventArgs : EventArgs
    {
    }

    /// <summary>A save begins cancelled; the handler lets it succeed by clearing Cancel.</summary>
    public sealed class SaveEventArgs : EventArgs
    {
        readonly Action save;

        internal SaveEventArgs(Action save)
        {
            this.save = save;
        }

        public CancelEventArgs CancelableArgs { get; } = new CancelEventArgs(true);

        /// <summary>Writes the main document to the file being saved.</summary>
        public void PerformSaveOperation()
        {
            save();
        }
    }

    public sealed class MergeEventArgs : EventArgs
    {
        readonly Action merge;

        internal MergeEventArgs(Action merge)
        {
            this.merge = merge;
        }

        public CancelEventArgs CancelableArgs { get; } = new CancelEventArgs(false);

        /// <summary>Merges the form being merged into the main document.</summary>
        public void PerformMergeOperation()
        {
            merge();
        }
    }
}
