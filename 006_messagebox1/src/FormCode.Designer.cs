using System;
using System.AddIn.Contract.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Office.InfoPath;
using Microsoft.VisualStudio.Tools.Applications.Contract;

namespace messagebox1
{
    [EntryPoint(0)]
    public sealed partial class FormCode : XmlFormHostItem
    {
        internal Microsoft.Office.InfoPath.Application Application;
        internal Microsoft.Office.InfoPath.EventManager EventManager;
        private EventHandler startupHandler;
        private EventHandler shutdownHandler;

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

        public event EventHandler Startup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                startupHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                startupHandler -= value;
            }
        }

        public event EventHandler Shutdown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                shutdownHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                shutdownHandler -= value;
            }
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnStartup()
        {
            base.OnStartup();
            this.Application = (Microsoft.Office.InfoPath.Application)base.GetHostObject("Microsoft.Office.InfoPath.Application", "Application");
            this.EventManager = (Microsoft.Office.InfoPath.EventManager)base.GetHostObject("Microsoft.Office.InfoPath.EventManager", "EventManager");
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override void FinishInitialization()
        {
            base.FinishInitialization();
            this.InternalStartup();
            if (startupHandler != null)
            {
                startupHandler(this, EventArgs.Empty);
            }
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            if (shutdownHandler != null)
            {
                shutdownHandler(this, EventArgs.Empty);
            }
            base.OnShutdown();
        }
    }
}
