/*
 * Carries the status text from a StatusTextChange callback to handlers.
 */
namespace AxSHDocVw
{
    public class DWebBrowserEvents_StatusTextChangeEvent
    {
        public string text;

        public DWebBrowserEvents_StatusTextChangeEvent(string text)
        {
            this.text = text;
        }
    }
}
