// Stand-in for the drawing program (Pelnotor), which is not on this machine: its application object,
// its documents collection and its settings, managed and with only the members that are called.
namespace Pelnotor
{
    using System.IO;

    public enum VisDefaultSaveFormats
    {
        visSaveAsNative = 0
    }

    public class Application
    {
        private Documents documents;
        private ApplicationSettings settings = new ApplicationSettings();

        public Application()
        {
            this.documents = new Documents(this);
        }

        public Documents Documents
        {
            get { return this.documents; }
        }

        public ApplicationSettings Settings
        {
            get { return this.settings; }
        }

        /// <summary>
        /// The stand-in has none of the program's numbered commands (menus, windows, tools), so a
        /// command is accepted and nothing happens.
        /// </summary>
        public void DoCmd(short CommandID)
        {
        }
    }

    public class Documents
    {
        private Application application;

        internal Documents(Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// A new drawing: blank for "", else a copy of the named drawing or template.
        /// </summary>
        public Document Add(string FileName)
        {
            if (FileName == "")
                return new Document(this.application, null, FileName);
            return this.Open(FileName);
        }

        /// <summary>
        /// Opens a drawing or stencil file; a file that cannot be read, or is not a drawing, throws.
        /// </summary>
        public Document Open(string FileName)
        {
            return new Document(this.application, File.ReadAllBytes(FileName), FileName);
        }
    }

    /// <summary>
    /// The stand-in saves only in its native form and shows no warnings; the two settings are kept
    /// so that callers can set them and put them back.
    /// </summary>
    public class ApplicationSettings
    {
        private VisDefaultSaveFormats defaultSaveFormat = VisDefaultSaveFormats.visSaveAsNative;
        private bool showFileSaveWarnings = true;

        public VisDefaultSaveFormats DefaultSaveFormat
        {
            get { return this.defaultSaveFormat; }
            set { this.defaultSaveFormat = value; }
        }

        public bool ShowFileSaveWarnings
        {
            get { return this.showFileSaveWarnings; }
            set { this.showFileSaveWarnings = value; }
        }
    }
}
