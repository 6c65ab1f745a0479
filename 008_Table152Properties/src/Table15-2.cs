/*
 * Supplies a lazily created, shared Settings instance and the code-behind class for an InfoPath
 * form. The host constructs FormCode, then calls OnStartup to fetch the Application and
 * EventManager host objects, and then FinishInitialization, which attaches every form event
 * handler before raising Startup. Most handlers are empty. Sign adds and applies one signature,
 * while Save and Merge run InfoPath's default operation and leave the event uncanceled. OnShutdown
 * raises Shutdown before the base teardown.
 */
namespace Table15_2.Properties {
    public class Settings:
        global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Null until Value is first read, and it is written only while m_SyncObject is locked.
        /// </summary>
        private static Settings m_Value;

        private static object m_SyncObject = new object();

        public static Settings Value {
            get {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each creating one.
                if ((Table15_2.Properties.Settings.m_Value == null)) {
                    global::System.Threading.Monitor.Enter(Table15_2.Properties.Settings.m_SyncObject);
                    try {
                        if ((Table15_2.Properties.Settings.m_Value == null)) {
                            Table15_2.Properties.Settings.m_Value = new Settings();
                        }
                    }
                    finally {
                        // Releasing the lock in finally frees it even if the Settings constructor
                        // throws, in which case m_Value stays null and the next read tries again.
                        global::System.Threading.Monitor.Exit(Table15_2.Properties.Settings.m_SyncObject);
                    }
                }
                return Table15_2.Properties.Settings.m_Value;
            }
        }
    }
}
namespace Table15_2 {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.AddIn.Contract.Collections;
    
    using Microsoft.Office.InfoPath;
    using Microsoft.VisualStudio.Tools.Applications.Contract;
    
    [EntryPoint(0)]
    public sealed class FormCode : XmlFormHostItem {
        
        /// <summary>
        /// Both fields stay null until OnStartup assigns them, so InternalStartup, which uses
        /// EventManager, can only run after it.
        /// </summary>
        internal Application Application;
        internal EventManager EventManager;
        
        public event EventHandler Startup;
        public event EventHandler Shutdown;
        
        public void FormEvents_Loading(object sender, LoadingEventArgs e) {
        }
        
        // == Events from the Microsoft InfoPath form ==
        
        public void FormEvents_ViewSwitched(object sender, ViewSwitchedEventArgs e) {
        }
        
        public void FormEvents_ContextChanged(object sender, ContextChangedEventArgs e) {
            if ((e.ChangeType == "ContextNode")) {
            }
        }
        
        public void FormEvents_Sign(object sender, SignEventArgs e) {
            // Creates a new signature on the signed data block carried by the event and signs it
            // immediately.
            Signature signature = e.SignedDataBlock.Signatures.CreateSignature();
            signature.Sign();
        }
        
        public void FormEvents_Submit(object sender, SubmitEventArgs e) {
        }
        
        public void FormEvents_Save(object sender, SaveEventArgs e) {
            // The InfoPath default functionality should still be called in addition to the code in this function.
            e.PerformSaveOperation();
            // The save is left uncanceled, so it goes ahead after the default operation.
            e.CancelableArgs.Cancel = false;
        }
        
        public void FormEvents_VersionUpgrade(object sender, VersionUpgradeEventArgs e) {
        }
        
        public void FormEvents_Merge(object sender, MergeEventArgs e) {
            // The default merge is performed here, since handling Merge replaces it.
            e.PerformMergeOperation();
            e.CancelableArgs.Cancel = false;
        }
        
        /// <summary>
        /// Each call adds another copy of every handler, so calling this twice would make each
        /// handler run twice per event.
        /// </summary>
        public void InternalStartup() {
            EventManager.FormEvents.Loading += new LoadingEventHandler(this.FormEvents_Loading);
            EventManager.FormEvents.ViewSwitched += new ViewSwitchedEventHandler(this.FormEvents_ViewSwitched);
            EventManager.FormEvents.ContextChanged += new ContextChangedEventHandler(this.FormEvents_ContextChanged);
            EventManager.FormEvents.Sign += new SignEventHandler(this.FormEvents_Sign);
            EventManager.FormEvents.Submit += new SubmitEventHandler(this.FormEvents_Submit);
            EventManager.FormEvents.Save += new SaveEventHandler(this.FormEvents_Save);
            EventManager.FormEvents.VersionUpgrade += new VersionUpgradeEventHandler(this.FormEvents_VersionUpgrade);
            EventManager.FormEvents.Merge += new MergeEventHandler(this.FormEvents_Merge);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        public FormCode(IRemoteArgumentArrayContract initArgs) : base(initArgs) {
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override string PrimaryCookie {
            get {
                return "XmlForm";
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override void OnStartup() {
            base.OnStartup();
            // GetHostObject returns an untyped object, so each result is cast to the InfoPath type
            // named by its first argument.
            this.Application = (Application)base.GetHostObject("Microsoft.Office.InfoPath.Application", "Application");
            this.EventManager = (EventManager)base.GetHostObject("Microsoft.Office.InfoPath.EventManager", "EventManager");
        }
        
        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization() {
            base.FinishInitialization();
            // Handlers are attached before Startup is raised, so Startup subscribers see a form
            // whose events are already wired.
            this.InternalStartup();
            if (this.Startup != null) {
                this.Startup(this, EventArgs.Empty);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override void OnShutdown() {
            // The delegate is null when nothing has subscribed, so the check avoids a null
            // invocation, and subscribers run before base.OnShutdown.
            if (this.Shutdown != null) {
                this.Shutdown(this, EventArgs.Empty);
            }
            base.OnShutdown();
        }
    }
}
