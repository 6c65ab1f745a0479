using System.Diagnostics;
using System.Runtime;
using System.Threading;


namespace EventBubbling.Properties
{
    // This class allows you to handle specific events on the settings class:
    //  The SettingChanging event is raised before a setting's value is changed.
    //  The PropertyChanged event is raised after a setting's value is changed.
    //  The SettingsLoaded event is raised after the setting values are loaded.
    //  The SettingsSaving event is raised before the setting values are saved.
    public class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static object m_SyncObject = new object();
        private static Settings m_Value;

        public static Settings Value
        {
            [DebuggerNonUserCode()]
            [DebuggerHidden()]
            get
            {
                if ((m_Value == null))
                {
                    System.Threading.Monitor.Enter(m_SyncObject);
                    try
                    {
                        if ((m_Value == null))
                        {
                            m_Value = new Settings();
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(m_SyncObject);
                    }
                }
                return m_Value;
            }
        }
    }
}
