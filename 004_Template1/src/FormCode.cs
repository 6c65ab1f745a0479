/*
 * Shows a message box whenever one of several nodes in an InfoPath form's XML data changes.
 * OnStartup fetches the Application and EventManager host objects. FinishInitialization then runs
 * InternalStartup, which subscribes Node_Changed to five XPaths, and only afterwards raises
 * Startup. InternalStartup reads EventManager, so it depends on OnStartup having already run.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Office.InfoPath;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Template1
{
    [Microsoft.VisualStudio.Tools.Applications.Contract.EntryPointAttribute(0)]
    public sealed class FormCode : XmlFormHostItem
    {
        internal Microsoft.Office.InfoPath.Application Application;
        internal Microsoft.Office.InfoPath.EventManager EventManager;

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public FormCode(System.AddIn.Contract.Collections.IRemoteArgumentArrayContract initArgs)
            : base(initArgs)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override string PrimaryCookie
        {
            get { return "XmlForm"; }
        }

        // NOTE: The following procedure is required by Microsoft InfoPath.
        // It can be modified using Microsoft InfoPath.
        public void InternalStartup()
        {
            // Each path, from the document root down to the field's attribute, gets its own
            // subscription to the same handler, so a change at any of these nodes produces a
            // message.
            EventManager.XmlEvents["/"].Changed += new XmlChangedEventHandler(Node_Changed);
            EventManager.XmlEvents["/my:myFields"].Changed += new XmlChangedEventHandler(Node_Changed);
            EventManager.XmlEvents["/my:myFields/my:group1"].Changed += new XmlChangedEventHandler(Node_Changed);
            EventManager.XmlEvents["/my:myFields/my:group1/my:field1"].Changed += new XmlChangedEventHandler(Node_Changed);
            EventManager.XmlEvents["/my:myFields/my:group1/my:field1/@my:field1"].Changed += new XmlChangedEventHandler(Node_Changed);
        }

        public void Node_Changed(object sender, XmlEventArgs e)
        {
            // When the changed node's name is null or empty, as for the document root, the text
            // "root" is shown in its place.
            MessageBox.Show((string.IsNullOrEmpty(e.Site.Name) ? "root" : e.Site.Name) + " just fired a changed event");
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnStartup()
        {
            base.OnStartup();
            // Both casts fill the fields that InternalStartup and other form code rely on.
            Application = (Microsoft.Office.InfoPath.Application)base.GetHostObject("Microsoft.Office.InfoPath.Application", "Application");
            EventManager = (Microsoft.Office.InfoPath.EventManager)base.GetHostObject("Microsoft.Office.InfoPath.EventManager", "EventManager");
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            base.FinishInitialization();
            // Wiring the XML events first means Startup subscribers run with change handling
            // already active.
            InternalStartup();
            // The delegate is copied to a local so the null check and the call use the same value.
            EventHandler handler = Startup;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override void OnShutdown()
        {
            EventHandler handler = Shutdown;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            // Shutdown subscribers run before the base class does its own teardown.
            base.OnShutdown();
        }
    }
}
