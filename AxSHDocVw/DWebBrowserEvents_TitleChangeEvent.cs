/*
 * Carries the new title text from a TitleChange callback to handlers.
 */
namespace AxSHDocVw
{
    public class DWebBrowserEvents_TitleChangeEvent
    {
        public string text;

        public DWebBrowserEvents_TitleChangeEvent(string text)
        {
            this.text = text;
        }
    }
}
