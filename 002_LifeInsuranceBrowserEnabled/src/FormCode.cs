/*
 * Fills the form's InsurerName field from a load parameter and shows the form's validation errors
 * when a button is clicked, for InfoPath form code. OnStartup fetches the host's Application and
 * EventManager objects. FinishInitialization then calls InternalStartup, which needs EventManager
 * to be set, so it can attach the Loading and ValidateForm handlers. After that it raises the
 * public Startup event. OnShutdown raises Shutdown before the base teardown runs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.XPath;
using Microsoft.Office.InfoPath;
using Microsoft.VisualStudio.Tools.Applications.Contract;

namespace LifeInsurance_BrowserEnabled {
    [EntryPointAttribute(0)]
    public sealed class FormCode : Microsoft.Office.InfoPath.XmlFormHostItem {
        
        internal Microsoft.Office.InfoPath.Application Application;
        
        internal Microsoft.Office.InfoPath.EventManager EventManager;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        public FormCode(global::System.AddIn.Contract.Collections.IRemoteArgumentArrayContract initArgs) : 
                base(initArgs) {
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        protected override string PrimaryCookie {
            get {
                return "XmlForm";
            }
        }
        
        public event System.EventHandler Startup;
        
        public event System.EventHandler Shutdown;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        protected override void OnStartup() {
            base.OnStartup();
            // The host objects are looked up by type name and cast. EventManager must be set here
            // because InternalStartup reads it later.
            this.Application = ((Microsoft.Office.InfoPath.Application)(this.GetHostObject("Microsoft.Office.InfoPath.Application", "Application")));
            this.EventManager = ((Microsoft.Office.InfoPath.EventManager)(this.GetHostObject("Microsoft.Office.InfoPath.EventManager", "EventManager")));
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        protected override void FinishInitialization() {
            base.FinishInitialization();
            // Handlers are attached after base initialization and before any Startup subscriber
            // runs.
            this.InternalStartup();
            if ((this.Startup != null)) {
                this.Startup(this, new System.EventArgs());
            }
        }
        
        public void InternalStartup() {
            // The control with ID "ValidateForm" is cast to ButtonEvent so that its Clicked event
            // can be hooked.
            EventManager.FormEvents.Loading += new LoadingEventHandler(this.FormEvents_Loading);
            ((ButtonEvent)(EventManager.ControlEvents["ValidateForm"])).Clicked += new Microsoft.Office.InfoPath.ClickedEventHandler(this.ValidateForm_Clicked);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode()]
        protected override void OnShutdown() {
            // Subscribers are notified before base.OnShutdown runs.
            if ((this.Shutdown != null)) {
                this.Shutdown(this, new System.EventArgs());
            }
            base.OnShutdown();
        }
        
        public void FormEvents_Loading(object sender, LoadingEventArgs e) {
            // Retrieve InputParameters from the Loading Event
            string InsurerName = e.InputParameters["InsurerName"];
            
            // Proceed if the "InsurerName" parameter has a value.
            if (!string.IsNullOrEmpty(InsurerName)) {
                // The XPath uses the my prefix, which is resolved through the form's
                // NamespaceManager.
                XPathNavigator mainDataSource = this.CreateNavigator();
                XPathNavigator sourceNode = mainDataSource.SelectSingleNode(
                            "/my:myFields/my:InsurerName",
                            this.NamespaceManager);
                            
                // Set the value of the node
                sourceNode.SetValue(InsurerName);          
            }
        }
        
        public void ValidateForm_Clicked(object sender, ClickedEventArgs e) {
            string errMsg = string.Empty;

            // Each error adds one line of the form "SiteName: message" followed by CRLF.
            foreach (FormError formError in Errors) 
            {
                errMsg += formError.Site.Name + ": " + formError.Message + "\r\n";
            }

            // An empty string here means Errors had no entries.
            if (string.IsNullOrEmpty(errMsg))
            {
                errMsg = "No errors exist in the form!";
            }
            else
            {
                // For example, two errors give "2 errors found:", then a blank line, then the two
                // error lines.
                errMsg = Errors.Count + " errors found:\r\n\r\n" + errMsg;
            }

            // Report the error message, such as by using NotifyHost.
            NotifyHost(errMsg);
        }
    }
}
