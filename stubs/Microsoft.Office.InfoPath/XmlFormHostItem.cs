// Stand-in for the form host, which cannot be had here: the base class of a form's code, with
// what the forms call and the operations the host performs on an open form.
using System;
using System.AddIn.Contract.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

namespace Microsoft.Office.InfoPath
{
    public abstract class XmlFormHostItem
    {
        readonly FormTemplate template;
        readonly List<FormError> reportedErrors = new List<FormError>();
        readonly SignedDataBlock signedDataBlock = new SignedDataBlock();
        Application application;
        EventManager eventManager;

        protected XmlFormHostItem(IRemoteArgumentArrayContract initArgs)
        {
            template = (FormTemplate)initArgs;
            MainDataSource = new DataSource(template.Document);
            ViewInfos = new ViewInfoCollection(this, template.Views);
        }

        protected abstract string PrimaryCookie { get; }

        public DataSource MainDataSource { get; }

        public XmlNamespaceManager NamespaceManager => template.NamespaceManager;

        public bool Hosted => template.Hosted;

        public object Host => template.Host;

        public View CurrentView { get; private set; }

        public ViewInfoCollection ViewInfos { get; }

        /// <summary>The schema validation errors of the main document, then those that form code reported.</summary>
        public ReadOnlyCollection<FormError> Errors
        {
            get
            {
                List<FormError> errors = new List<FormError>();
                if (template.Document.Schemas.Count > 0)
                {
                    template.Document.Validate((sender, e) => errors.Add(new FormError(
                        ((XmlNode)((XmlSchemaValidationException)e.Exception).SourceObject).CreateNavigator(), e.Message)));
                }
                errors.AddRange(reportedErrors);
                return errors.AsReadOnly();
            }
        }

        protected internal virtual void OnStartup()
        {
            application = new Application();
            eventManager = new EventManager();
        }

        /// <summary>From here on, each value change in the main document raises the XML events.</summary>
        protected internal virtual void FinishInitialization()
        {
            template.Document.NodeChanging += NodeChanging;
            template.Document.NodeInserting += NodeChanging;
            template.Document.NodeChanged += NodeChanged;
            template.Document.NodeInserted += NodeChanged;
        }

        protected internal virtual void OnShutdown()
        {
            template.Document.NodeChanging -= NodeChanging;
            template.Document.NodeInserting -= NodeChanging;
            template.Document.NodeChanged -= NodeChanged;
            template.Document.NodeInserted -= NodeChanged;
        }

        /// <summary>Returns the host object of that type: the form's Application or EventManager.</summary>
        public object GetHostObject(string type, string cookie)
        {
            return new object[] { application, eventManager }.First(hostObject => hostObject.GetType().FullName == type);
        }

        public XPathNavigator CreateNavigator()
        {
            return MainDataSource.CreateNavigator();
        }

        public void NotifyHost(string message)
        {
            template.NotifyHost?.Invoke(message);
        }

        internal void Load()
        {
            eventManager.FormEvents.OnLoading(this, new LoadingEventArgs(template.InputParameters));
            ViewInfos.SwitchView(template.Views[0]);
        }

        internal void ShowView(ViewInfo view)
        {
            CurrentView = new View(view);
            eventManager.FormEvents.OnViewSwitched(this, new ViewSwitchedEventArgs());
        }

        public void Close()
        {
            OnShutdown();
        }

        public void Click(string control)
        {
            eventManager.ControlEvents[control].OnClicked(this, new ClickedEventArgs());
        }

        /// <summary>Raises Sign for the form's signed data block; returns how many of its signatures are signed.</summary>
        public int Sign()
        {
            eventManager.FormEvents.OnSign(this, new SignEventArgs(signedDataBlock));
            return signedDataBlock.Signatures.Count(signature => signature.IsSigned);
        }

        /// <summary>Raises Save for that file; the save succeeded when the handler left it uncancelled.</summary>
        public bool Save(string fileName)
        {
            SaveEventArgs e = new SaveEventArgs(() =>
            {
                using (XmlWriter writer = XmlWriter.Create(fileName))
                {
                    template.Document.Save(writer);
                }
            });
            eventManager.FormEvents.OnSave(this, e);
            return !e.CancelableArgs.Cancel;
        }

        /// <summary>
        /// Raises Merge for the form in that file, whose fields the merge appends to the main
        /// document element; returns whether the merge goes ahead.
        /// </summary>
        public bool Merge(string fileName)
        {
            MergeEventArgs e = new MergeEventArgs(() =>
            {
                XmlDocument merged = new XmlDocument();
                merged.Load(fileName);
                foreach (XmlNode field in merged.DocumentElement.ChildNodes)
                {
                    template.Document.DocumentElement.AppendChild(template.Document.ImportNode(field, true));
                }
            });
            eventManager.FormEvents.OnMerge(this, e);
            return !e.CancelableArgs.Cancel;
        }

        void NodeChanging(object sender, XmlNodeChangedEventArgs e)
        {
            XPathNavigator node = ChangedNode(e);
            if (node != null)
            {
                Raise(node, (xmlEvent, site) => xmlEvent.OnChanging(node, new XmlChangingEventArgs(site)));
            }
        }

        void NodeChanged(object sender, XmlNodeChangedEventArgs e)
        {
            XPathNavigator node = ChangedNode(e);
            if (node != null)
            {
                reportedErrors.RemoveAll(error => error.Site.IsSamePosition(node));
                Raise(node, (xmlEvent, site) => xmlEvent.OnValidating(node, new XmlValidatingEventArgs(site, reportedErrors)));
                Raise(node, (xmlEvent, site) => xmlEvent.OnChanged(node, new XmlEventArgs(site, XmlOperation.ValueChange, false)));
            }
        }

        /// <summary>The element or attribute whose value a text node's change or insertion sets; else null.</summary>
        static XPathNavigator ChangedNode(XmlNodeChangedEventArgs e)
        {
            XmlNode owner = e.Node is XmlCharacterData ? e.NewParent : null;
            return owner is XmlElement || owner is XmlAttribute ? owner.CreateNavigator() : null;
        }

        /// <summary>
        /// Visits the changed node, then each ancestor up to the root, running the XML events whose
        /// xpath selects the visited node.
        /// </summary>
        void Raise(XPathNavigator changed, Action<XmlEvent, XPathNavigator> raise)
        {
            XPathNavigator site = changed.Clone();
            do
            {
                foreach (KeyValuePair<string, XmlEvent> xmlEvent in eventManager.XmlEvents.Items.ToList())
                {
                    if (site.Select(xmlEvent.Key, NamespaceManager).Cast<XPathNavigator>().Any(site.IsSamePosition))
                    {
                        raise(xmlEvent.Value, site.Clone());
                    }
                }
            }
            while (site.MoveToParent());
        }
    }
}
