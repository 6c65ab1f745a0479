// Stand-in for the form host, which cannot be had here: a form template as the host loads it
// from its manifest.xsf, and the opening of a form from it.
using System;
using System.AddIn.Contract.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Microsoft.VisualStudio.Tools.Applications.Contract;

namespace Microsoft.Office.InfoPath
{
    /// <summary>
    /// The manifest names the form's code assembly, its initial document, its schema if any, and
    /// its views, the first being the default.
    /// </summary>
    public sealed class FormTemplate : IRemoteArgumentArrayContract
    {
        readonly string assemblyName;

        public FormTemplate(string manifestPath)
        {
            XmlDocument manifest = new XmlDocument();
            manifest.Load(manifestPath);
            XmlElement root = manifest.DocumentElement;
            string folder = Path.GetDirectoryName(Path.GetFullPath(manifestPath));
            assemblyName = root.GetAttribute("assembly");
            Document.Load(Path.Combine(folder, root.GetAttribute("initialDocument")));
            if (root.HasAttribute("schema"))
            {
                Document.Schemas.Add(null, Path.Combine(folder, root.GetAttribute("schema")));
            }
            Views = root.SelectNodes("view").Cast<XmlElement>().Select(view => view.GetAttribute("name")).ToList();
            NamespaceManager = new XmlNamespaceManager(Document.NameTable);
            foreach (XmlAttribute attribute in Document.DocumentElement.Attributes)
            {
                if (attribute.Prefix == "xmlns")
                {
                    NamespaceManager.AddNamespace(attribute.LocalName, attribute.Value);
                }
            }
        }

        /// <summary>The main data source.</summary>
        public XmlDocument Document { get; } = new XmlDocument();

        public IList<string> Views { get; }

        public XmlNamespaceManager NamespaceManager { get; }

        public bool Hosted { get; set; }

        /// <summary>The host object that the hosting application hands to the form.</summary>
        public object Host { get; set; }

        /// <summary>"name=value&amp;name=value", as the host's input parameters are given.</summary>
        public string InputParameters { get; set; }

        /// <summary>Receives the text of each NotifyHost call.</summary>
        public Action<string> NotifyHost { get; set; }

        /// <summary>
        /// Creates the entry-point class of the assembly the manifest names, starts it, raises
        /// Loading and shows the default view.
        /// </summary>
        public XmlFormHostItem Open()
        {
            Type entryPoint = Assembly.Load(assemblyName).GetTypes().Single(type => type.IsDefined(typeof(EntryPointAttribute), false));
            XmlFormHostItem form = (XmlFormHostItem)Activator.CreateInstance(entryPoint, this);
            form.OnStartup();
            form.FinishInitialization();
            form.Load();
            return form;
        }
    }
}
