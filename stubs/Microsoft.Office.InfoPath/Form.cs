// Stand-in for the form host, which cannot be had here: the main data source, errors, views and
// signatures of an open form.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace Microsoft.Office.InfoPath
{
    public sealed class DataSource
    {
        readonly XmlDocument document;

        internal DataSource(XmlDocument document)
        {
            this.document = document;
        }

        public XPathNavigator CreateNavigator()
        {
            return document.CreateNavigator();
        }
    }

    public sealed class FormError
    {
        internal FormError(XPathNavigator site, string message)
        {
            Site = site;
            Message = message;
        }

        /// <summary>The node in error.</summary>
        public XPathNavigator Site { get; }

        public string Message { get; }
    }

    public sealed class View
    {
        internal View(ViewInfo viewInfo)
        {
            ViewInfo = viewInfo;
        }

        public ViewInfo ViewInfo { get; }
    }

    public sealed class ViewInfo
    {
        internal ViewInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>The views the form template names.</summary>
    public sealed class ViewInfoCollection
    {
        readonly XmlFormHostItem form;
        readonly List<ViewInfo> views;

        internal ViewInfoCollection(XmlFormHostItem form, IEnumerable<string> names)
        {
            this.form = form;
            views = names.Select(name => new ViewInfo(name)).ToList();
        }

        /// <summary>Shows the view of that name and raises ViewSwitched.</summary>
        public void SwitchView(string name)
        {
            ViewInfo view = views.FirstOrDefault(candidate => candidate.Name == name);
            if (view == null)
            {
                throw new ArgumentException("The form template has no view named '" + name + "'.", "name");
            }
            form.ShowView(view);
        }
    }

    public sealed class SignedDataBlock
    {
        public SignatureCollection Signatures { get; } = new SignatureCollection();
    }

    public sealed class SignatureCollection : Collection<Signature>
    {
        /// <summary>Adds a new, unsigned signature to the block.</summary>
        public Signature CreateSignature()
        {
            Signature signature = new Signature();
            Add(signature);
            return signature;
        }
    }

    public sealed class Signature
    {
        public bool IsSigned { get; private set; }

        /// <summary>
        /// Signing here only sets IsSigned, unlike InfoPath's Signature, which makes a digital
        /// signature with a certificate.
        /// </summary>
        public void Sign()
        {
            IsSigned = true;
        }
    }
}
