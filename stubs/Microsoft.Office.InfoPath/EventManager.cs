// Stand-in for the form host, which cannot be had here: the host objects a form asks for, and
// the events it subscribes to.
using System.Collections.Generic;

namespace Microsoft.Office.InfoPath
{
    /// <summary>
    /// Empty in this stub, unlike InfoPath's Application, which exposes members of the running
    /// application.
    /// </summary>
    public sealed class Application
    {
    }

    public sealed class EventManager
    {
        public EventCollection<XmlEvent> XmlEvents { get; } = new EventCollection<XmlEvent>();

        public FormEvents FormEvents { get; } = new FormEvents();

        public EventCollection<ButtonEvent> ControlEvents { get; } = new EventCollection<ButtonEvent>();
    }

    /// <summary>The events of each xpath or control id, made when first asked for.</summary>
    public sealed class EventCollection<T> where T : new()
    {
        internal readonly Dictionary<string, T> Items = new Dictionary<string, T>();

        public T this[string key]
        {
            get
            {
                T events;
                if (!Items.TryGetValue(key, out events))
                {
                    Items[key] = events = new T();
                }
                return events;
            }
        }
    }

    public sealed class XmlEvent
    {
        public event XmlChangingEventHandler Changing;
        public event XmlValidatingEventHandler Validating;
        public event XmlChangedEventHandler Changed;

        internal void OnChanging(object sender, XmlChangingEventArgs e) => Changing?.Invoke(sender, e);
        internal void OnValidating(object sender, XmlValidatingEventArgs e) => Validating?.Invoke(sender, e);
        internal void OnChanged(object sender, XmlEventArgs e) => Changed?.Invoke(sender, e);
    }

    public sealed class ButtonEvent
    {
        public event ClickedEventHandler Clicked;

        internal void OnClicked(object sender, ClickedEventArgs e) => Clicked?.Invoke(sender, e);
    }

    /// <summary>ContextChanged, Submit and VersionUpgrade are declared for subscribers; nothing raises them.</summary>
    public sealed class FormEvents
    {
        public event LoadingEventHandler Loading;
        public event ViewSwitchedEventHandler ViewSwitched;
        public event ContextChangedEventHandler ContextChanged;
        public event SignEventHandler Sign;
        public event SubmitEventHandler Submit;
        public event SaveEventHandler Save;
        public event VersionUpgradeEventHandler VersionUpgrade;
        public event MergeEventHandler Merge;

        internal void OnLoading(object sender, LoadingEventArgs e) => Loading?.Invoke(sender, e);
        internal void OnViewSwitched(object sender, ViewSwitchedEventArgs e) => ViewSwitched?.Invoke(sender, e);
        internal void OnSign(object sender, SignEventArgs e) => Sign?.Invoke(sender, e);
        internal void OnSave(object sender, SaveEventArgs e) => Save?.Invoke(sender, e);
        internal void OnMerge(object sender, MergeEventArgs e) => Merge?.Invoke(sender, e);
    }
}
