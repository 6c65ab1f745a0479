/*
 * Shows a message box whenever the form's data under the root group changes. OnStartup fetches the
 * InfoPath Application and EventManager host objects. FinishInitialization then calls
 * InternalStartup, which uses EventManager to attach myFields_Changed to the Changed event of
 * "/my:myFields", and afterwards raises Startup. OnStartup must therefore run before
 * FinishInitialization. OnShutdown raises Shutdown before the base teardown.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using Microsoft.Office.InfoPath;
using System.Xml.XPath;

namespace MultipleNotifications
{
    [Microsoft.VisualStudio.Tools.Applications.Contract.EntryPointAttribute(0)]
    public sealed class FormCode : XmlFormHostItem
    {
        #region Generated Code

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public FormCode(System.AddIn.Contract.Collections.IRemoteArgumentArrayContract initArgs)
            : base(initArgs)
        {
        }

        #region Property Cookie

        // A unique cookie used to identify the library with the form template's resources.
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override string PrimaryCookie
        {
            get { return "XmlForm"; }
        }

        #endregion

        #region Event Handlers

        internal Microsoft.Office.InfoPath.Application Application;
        internal EventManager EventManager;

        public event System.EventHandler Startup;

        public event System.EventHandler Shutdown;

        #endregion

        #region Template Lifecycle

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnStartup()
        {
            base.OnStartup();
            // Both host objects are cast directly, so a host that returns another type throws
            // InvalidCastException here rather than later.
            Application = (Microsoft.Office.InfoPath.Application)GetHostObject("Microsoft.Office.InfoPath.Application", "Application");
            EventManager = (EventManager)GetHostObject("Microsoft.Office.InfoPath.EventManager", "EventManager");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            base.FinishInitialization();
            // The handler is subscribed before Startup fires, so Startup subscribers already run
            // with change notifications active.
            InternalStartup();
            if (Startup != null)
            {
                Startup(this, System.EventArgs.Empty);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            if (Shutdown != null)
            {
                // Subscribers run before base.OnShutdown, while the host objects are still in
                // place.
                Shutdown(this, System.EventArgs.Empty);
            }
            base.OnShutdown();
        }

        #endregion

        #endregion

        public void InternalStartup()
        {
            // The XPath is a string key into XmlEvents, and its "my" prefix has to match the
            // form's schema namespace prefix.
            EventManager.XmlEvents["/my:myFields"].Changed += new XmlChangedEventHandler(myFields_Changed);
        }

        public void myFields_Changed(object sender, XmlEventArgs e)
        {
            // Changes replayed by undo or redo return early, so no dialog appears for them.
            if (e.UndoRedo)
            {
                return;
            }
            // The direct cast assumes the sender is always an XPathNavigator; any other sender
            // throws InvalidCastException.
            string nodeName = ((XPathNavigator)sender).Name;
            MessageBox.Show("document element; operation = " + e.Operation + " by node " + nodeName);
        }
    }
}
