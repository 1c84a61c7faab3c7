// Stand-in for the drawing program (Pelnotor), which is not on this machine: a drawing with its pages,
// shapes and masters, managed and with only the members that are called. A drawing is the bytes of
// its file. When they are XML (the program's XML drawing form), its Pages/Page, Page/Shapes/Shape and
// Masters/Master elements are the pages, shapes and masters, and deleting one removes its element.
// A .vsd that is not XML (the binary form) cannot be read here: such a drawing is one page holding
// one shape, its unread content. Anything else, and XML without a page, is not a drawing: opening it
// throws, as the program refuses it. SaveAs writes the file's bytes back unchanged until something
// is deleted, and the XML that is left after that. A new drawing is one blank page.
namespace Pelnotor
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Xml;

    public enum VisPaperSizes
    {
        visPaperSizeLetter = 1
    }

    public class Document
    {
        private const string BlankDrawing = "<Drawing><Pages><Page /></Pages><Masters /></Drawing>";
        private const string UnreadDrawing = "<Drawing><Pages><Page><Shapes><Shape /></Shapes></Page></Pages><Masters /></Drawing>";

        private Application application;
        private byte[] bytes;
        private bool changed = false;
        private XmlDocument xml = new XmlDocument();
        private VisPaperSizes paperSize = VisPaperSizes.visPaperSizeLetter;
        private bool printLandscape = false;
        private Metafile picture = null;

        /// <summary>
        /// bytes is null for a new blank drawing, else the bytes of the file fileName.
        /// </summary>
        internal Document(Application application, byte[] bytes, string fileName)
        {
            this.application = application;
            this.xml.PreserveWhitespace = true;
            this.bytes = bytes;
            try
            {
                if (bytes == null)
                    this.xml.LoadXml(BlankDrawing);
                else this.xml.Load(new MemoryStream(bytes));
            }
            catch (XmlException)
            {
                if (!fileName.ToLower().EndsWith(".vsd"))
                    throw new InvalidDataException(fileName + " is not a drawing");
                this.xml.LoadXml(UnreadDrawing);
            }
            if (this.PageElements().Count == 0)
                throw new InvalidDataException(fileName + " is not a drawing");
            this.xml.NodeRemoved += delegate { this.changed = true; };
        }

        public Application Application
        {
            get { return this.application; }
        }

        public Pages Pages
        {
            get { return new Pages(this); }
        }

        public Masters Masters
        {
            get { return new Masters(this.xml.DocumentElement); }
        }

        public VisPaperSizes PaperSize
        {
            get { return this.paperSize; }
            set { this.paperSize = value; }
        }

        public bool PrintLandscape
        {
            get { return this.printLandscape; }
            set { this.printLandscape = value; }
        }

        /// <summary>
        /// The stand-in has no windows to show stencils in.
        /// </summary>
        public void OpenStencilWindow()
        {
        }

        public void SaveAs(string FileName)
        {
            if (this.bytes != null && !this.changed)
                File.WriteAllBytes(FileName, this.bytes);
            else this.xml.Save(FileName);
        }

        internal ArrayList PageElements()
        {
            return Elements(this.xml.DocumentElement, "Pages", "Page");
        }

        /// <summary>
        /// A blank metafile the size of the paper (letter, 8.5 by 11 inches at 96 dpi). Its handle
        /// is the metafile itself under Mono, so the document holds the metafile until the next
        /// picture is asked for; a Metafile made from the handle is a copy of its own.
        /// </summary>
        internal stdole.IPictureDisp PagePicture()
        {
            int width = 816, height = 1056;
            if (this.printLandscape)
            {
                width = 1056;
                height = 816;
            }
            Metafile metafile;
            using (Bitmap reference = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(reference))
            {
                IntPtr hdc = g.GetHdc();
                try
                {
                    metafile = new Metafile(hdc, new Rectangle(0, 0, width, height), MetafileFrameUnit.Pixel, EmfType.EmfOnly);
                }
                finally
                {
                    g.ReleaseHdc(hdc);
                }
            }
            using (Graphics g = Graphics.FromImage(metafile))
            {
                g.FillRectangle(Brushes.White, 0, 0, width, height);
            }
            if (this.picture != null)
                this.picture.Dispose();
            this.picture = metafile;
            return new Picture(metafile.GetHenhmetafile());
        }

        /// <summary>
        /// The elements named item inside the elements named container that are children of parent,
        /// in document order, matched by local name. The list is a copy, so its elements can be
        /// deleted while it is walked.
        /// </summary>
        internal static ArrayList Elements(XmlElement parent, string container, string item)
        {
            ArrayList elements = new ArrayList();
            foreach (XmlNode c in parent.ChildNodes)
            {
                if (c.NodeType != XmlNodeType.Element || c.LocalName != container)
                    continue;
                foreach (XmlNode i in c.ChildNodes)
                {
                    if (i.NodeType == XmlNodeType.Element && i.LocalName == item)
                        elements.Add(i);
                }
            }
            return elements;
        }

        private class Picture : stdole.IPictureDisp
        {
            private IntPtr handle;

            public Picture(IntPtr handle)
            {
                this.handle = handle;
            }

            public IntPtr Handle
            {
                get { return this.handle; }
            }
        }
    }

    /// <summary>
    /// Pages are numbered from 1, as the program numbers them.
    /// </summary>
    public class Pages
    {
        private Document document;

        internal Pages(Document document)
        {
            this.document = document;
        }

        public int Count
        {
            get { return this.document.PageElements().Count; }
        }

        public Page this[int index]
        {
            get { return new Page(this.document, (XmlElement) this.document.PageElements()[index - 1]); }
        }
    }

    public class Page
    {
        private Document document;
        private XmlElement element;

        internal Page(Document document, XmlElement element)
        {
            this.document = document;
            this.element = element;
        }

        public Shapes Shapes
        {
            get { return new Shapes(this.element); }
        }

        public stdole.IPictureDisp Picture
        {
            get { return this.document.PagePicture(); }
        }

        /// <summary>
        /// Pages are counted by position, so the pages after this one are always renumbered.
        /// </summary>
        public void Delete(short Renumber)
        {
            this.element.ParentNode.RemoveChild(this.element);
        }
    }

    public class Shapes : IEnumerable
    {
        private XmlElement page;

        internal Shapes(XmlElement page)
        {
            this.page = page;
        }

        public IEnumerator GetEnumerator()
        {
            ArrayList shapes = new ArrayList();
            foreach (XmlElement e in Document.Elements(this.page, "Shapes", "Shape"))
                shapes.Add(new Shape(e));
            return shapes.GetEnumerator();
        }
    }

    public class Shape
    {
        private XmlElement element;

        internal Shape(XmlElement element)
        {
            this.element = element;
        }

        public void Delete()
        {
            this.element.ParentNode.RemoveChild(this.element);
        }
    }

    public class Masters : IEnumerable
    {
        private XmlElement drawing;

        internal Masters(XmlElement drawing)
        {
            this.drawing = drawing;
        }

        public IEnumerator GetEnumerator()
        {
            ArrayList masters = new ArrayList();
            foreach (XmlElement e in Document.Elements(this.drawing, "Masters", "Master"))
                masters.Add(new Master(e));
            return masters.GetEnumerator();
        }
    }

    public class Master
    {
        private XmlElement element;

        internal Master(XmlElement element)
        {
            this.element = element;
        }

        public void Delete()
        {
            this.element.ParentNode.RemoveChild(this.element);
        }
    }
}
