namespace AxSHDocVw
{
    /// <summary>
    /// Carries the name of the changed property to PropertyChange listeners.
    /// </summary>
    public class DWebBrowserEvents_PropertyChangeEvent
    {
        public string property;

        public DWebBrowserEvents_PropertyChangeEvent(string property)
        {
            this.property = property;
        }
    }
}
