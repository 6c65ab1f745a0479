/*
 * Connects an InfoPath form to an embedding host so the host learns when the form is ready and can
 * validate the estimate. OnStartup fetches the Application and EventManager objects from the host.
 * FinishInitialization then calls InternalStartup, which subscribes the view-switch and
 * estimate-validation handlers through that EventManager, and only then raises Startup. When
 * hosted, a view switch sends the host a FormReady notice, and estimate validation is delegated to
 * the host's IHostUtilities. OnShutdown raises Shutdown before the base teardown.
 */
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.ComponentModel;
using System.Diagnostics;
using System.AddIn.Contract.Collections;
using Microsoft.Office.InfoPath;
using HostClassLibrary;

namespace AutoInsurance
{
    [Microsoft.VisualStudio.Tools.Applications.Contract.EntryPointAttribute(0)]
    public sealed class FormCode : XmlFormHostItem
    {
        internal Microsoft.Office.InfoPath.Application Application;
        internal EventManager EventManager;

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        public FormCode(IRemoteArgumentArrayContract initArgs)
            : base(initArgs)
        {
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override string PrimaryCookie
        {
            get
            {
                return "XmlForm";
            }
        }

        public void InternalStartup()
        {
            // Needs EventManager, which OnStartup assigns, so OnStartup must have run before this
            // method.
            EventManager.FormEvents.ViewSwitched += new ViewSwitchedEventHandler(FormEvents_ViewSwitched);
            EventManager.XmlEvents["/my:myFields/my:EstimateInformation/my:Estimate"].Validating += new XmlValidatingEventHandler(Estimate_Validating);
        }

        public void FormEvents_ViewSwitched(object sender, ViewSwitchedEventArgs e)
        {
            // Outside a host a view switch does nothing.
            if (Hosted)
            {
                NotifyHost("FormReady");
            }
        }

        public void Estimate_Validating(object sender, XmlValidatingEventArgs e)
        {
            if (Hosted && Host != null)
            {
                try
                {
                    IHostUtilities hostUtilities;
                    String errorMessage; 
                    // If the host does not implement IHostUtilities, no check runs and the
                    // estimate passes.
                    hostUtilities = Host as IHostUtilities;
                    if (hostUtilities != null)
                    {
                        XPathNavigator xpnEstimate = sender as XPathNavigator;
                        // A false result attaches the host's message to the estimate node as a
                        // validation error; a true result leaves the node without an error.
                        if (!hostUtilities.IsValidEstimate(xpnEstimate, out errorMessage))
                        {
                            e.ReportError(xpnEstimate, false, errorMessage);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from the host check is shown to the user instead of leaving the
                    // handler, and no error is reported on the node.
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
            }
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnStartup()
        {
            base.OnStartup();
            Application = (Microsoft.Office.InfoPath.Application)base.GetHostObject("Microsoft.Office.InfoPath.Application", "Application");
            EventManager = (EventManager)base.GetHostObject("Microsoft.Office.InfoPath.EventManager", "EventManager");
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            base.FinishInitialization();
            // Handlers are wired before Startup fires, so Startup subscribers see a form already
            // connected to its events.
            InternalStartup();
            if (Startup != null)
            {
                Startup(this, EventArgs.Empty);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override void OnShutdown()
        {
            // Shutdown subscribers run while the base host state is still in place.
            if (Shutdown != null)
            {
                Shutdown(this, EventArgs.Empty);
            }
            base.OnShutdown();
        }
    }
}
