namespace EventBubbling
{
    using Microsoft.VisualStudio.Tools.Applications.Contract;
    using System;
    using System.AddIn.Contract.Collections;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Microsoft.Office.InfoPath;
    
    
    /// <summary>
    /// An InfoPath form containing custom code.
    /// </summary>
    [EntryPoint(0)]
    public sealed partial class FormCode : Microsoft.Office.InfoPath.XmlFormHostItem
    {
        
        internal Microsoft.Office.InfoPath.Application Application;
        
        internal Microsoft.Office.InfoPath.EventManager EventManager;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FormCode(System.AddIn.Contract.Collections.IRemoteArgumentArrayContract initArgs) : 
                base(initArgs)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override string PrimaryCookie
        {
            get
            {
                return "XmlForm";
            }
        }
        
        private System.EventHandler startupHandler;
        
        public event System.EventHandler Startup
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                startupHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                startupHandler -= value;
            }
        }
        private System.EventHandler shutdownHandler;
        
        public event System.EventHandler Shutdown
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                shutdownHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                shutdownHandler -= value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnStartup()
        {
            base.OnStartup();
            this.Application = ((Microsoft.Office.InfoPath.Application)(this.GetHostObject("Microsoft.Office.InfoPath.Application", "Application")));
            this.EventManager = ((Microsoft.Office.InfoPath.EventManager)(this.GetHostObject("Microsoft.Office.InfoPath.EventManager", "EventManager")));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            base.FinishInitialization();
            this.InternalStartup();
            if ((this.startupHandler != null))
            {
                this.startupHandler(this, System.EventArgs.Empty);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown()
        {
            if ((this.shutdownHandler != null))
            {
                this.shutdownHandler(this, System.EventArgs.Empty);
            }
            base.OnShutdown();
        }
    }
}
