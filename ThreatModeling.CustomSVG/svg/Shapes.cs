/*
 * Defines the XML-serialisable model of SVG elements and of the DfdText label. Each geometric
 * attribute is a string property marked XmlAttribute. It parses into, and prints from, a
 * UnitOfMeasure field marked XmlIgnore. XmlSerializer round-trips the text, while presenters read
 * and change the parsed fields. Polyline and polygon keep their vertices in the inherited path
 * instead, converted by PointsToString and PointsToPath. Svg adds position, size and an optional
 * viewBox.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;

namespace ThreatModeling.CustomSVG.svg
{
    /// <summary>Definition of the &lt;ellipse&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "ellipse")]
    public class Ellipse : Shape
    {
        /// <summary>
        /// The setter parses the text into CX. The getter prints CX, so a save writes whatever CX
        /// holds then, including edits made through SetBox.
        /// </summary>
        [XmlAttribute]
        public string cx
        {
            get { return UnitOfMeasure.ToString(CX); }
            set { CX = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string cy
        {
            get { return UnitOfMeasure.ToString(CY); }
            set { CY = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string rx
        {
            get { return UnitOfMeasure.ToString(RX); }
            set { RX = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string ry
        {
            get { return UnitOfMeasure.ToString(RY); }
            set { RY = UnitOfMeasure.Parse(value); }
        }

        /// <summary>
        /// This parsed value is what EllipsePresenter reads and writes. XmlIgnore keeps it out of
        /// the XML, where the string property cx stands for it.
        /// </summary>
        [XmlIgnore]
        public UnitOfMeasure CX;
        [XmlIgnore]
        public UnitOfMeasure CY;
        [XmlIgnore]
        public UnitOfMeasure RX;
        [XmlIgnore]
        public UnitOfMeasure RY;

        /// <summary>
        /// XmlSerializer creates elements through the parameterless constructor on load.
        /// </summary>
        public Ellipse()
        {
        }

        public Ellipse(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;line&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "line")]
    public class Line : Shape
    {
        /// <summary>
        /// The same round trip as Ellipse.cx: the text is parsed into X1 and printed back from it.
        /// </summary>
        [XmlAttribute]
        public string x1
        {
            get { return UnitOfMeasure.ToString(X1); }
            set { X1 = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string y1
        {
            get { return UnitOfMeasure.ToString(Y1); }
            set { Y1 = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string x2
        {
            get { return UnitOfMeasure.ToString(X2); }
            set { X2 = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string y2
        {
            get { return UnitOfMeasure.ToString(Y2); }
            set { Y2 = UnitOfMeasure.Parse(value); }
        }

        [XmlIgnore]
        public UnitOfMeasure X1;
        [XmlIgnore]
        public UnitOfMeasure Y1;
        [XmlIgnore]
        public UnitOfMeasure X2;
        [XmlIgnore]
        public UnitOfMeasure Y2;

        public Line()
        {
        }

        public Line(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;polyline&gt; element. The vertices are kept in path.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "polyline")]
    public class PolyLine : Shape
    {
        /// <summary>
        /// Reading prints the path's points. Setting replaces path with a new open figure built
        /// from the text.
        /// </summary>
        [XmlAttribute("points")]
        public string Points
        {
            get { return PointsToString(path); }
            set { path = PointsToPath(value, false); }
        }

        public PolyLine()
        {
        }

        public PolyLine(Container parent)
            : base(parent)
        {
        }

        /// <summary>
        /// A null path gives a null string, which XmlSerializer leaves out as an attribute.
        /// </summary>
        internal static string PointsToString(GraphicsPath p)
        {
            if (p == null)
                return null;
            StringBuilder sb = new StringBuilder();
            foreach (PointF pt in p.PathPoints)
            {
                // The separator goes only between points, so there is no leading or trailing
                // space.
                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append(SvgConvert.PointToString(pt));
            }
            return sb.ToString();
        }

        /// <summary>
        /// ParseNumber advances i past each number read, and every two numbers form one vertex.
        /// </summary>
        internal static GraphicsPath PointsToPath(string s, bool close)
        {
            GraphicsPath p = new GraphicsPath();
            System.Collections.ArrayList points = new System.Collections.ArrayList();
            for (int i = 0; i < s.Length; )
            {
                float x = SvgConvert.ParseNumber(s, ref i, 0);
                float y = SvgConvert.ParseNumber(s, ref i, 0);
                points.Add(new PointF(x, y));
            }
            // Fewer than two points add no segments, so the path is left empty.
            if (points.Count > 1)
                p.AddLines((PointF[])points.ToArray(typeof(PointF)));
            // Polygons pass true, so the last vertex joins the first.
            if (close)
                p.CloseFigure();
            return p;
        }
    }

    /// <summary>Definition of the &lt;polygon&gt; element: a closed polyline.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "polygon")]
    public class Polygon : Shape
    {
        [XmlAttribute("points")]
        public string Points
        {
            // Same text form as polyline, but the setter closes the figure.
            get { return PolyLine.PointsToString(path); }
            set { path = PolyLine.PointsToPath(value, true); }
        }

        public Polygon()
        {
        }

        public Polygon(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;g&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "g")]
    public class Group : Container
    {
        /// <summary>
        /// Parameterless constructor for XmlSerializer.
        /// </summary>
        public Group()
        {
        }

        public Group(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;svg&gt; element, the root of a drawing.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "svg")]
    public class Svg : Group
    {
        [XmlAttribute]
        public string x
        {
            // Same string-to-UnitOfMeasure round trip as the other geometric attributes.
            get { return UnitOfMeasure.ToString(X); }
            set { X = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string y
        {
            get { return UnitOfMeasure.ToString(Y); }
            set { Y = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string width
        {
            get { return UnitOfMeasure.ToString(Width); }
            set { Width = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string height
        {
            get { return UnitOfMeasure.ToString(Height); }
            set { Height = UnitOfMeasure.Parse(value); }
        }

        /// <summary>"min-x min-y width height"; left out when there is none.
        /// </summary>
        [XmlAttribute]
        public string viewBox
        {
            get
            {
                // A null return keeps the viewBox attribute out of the XML.
                if (!HasViewBox)
                    return null;
                // Prints with the invariant culture, so a ViewBox of 0,0,100,50 becomes "0 0 100
                // 50" whatever the locale.
                return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", ViewBox.X, ViewBox.Y, ViewBox.Width, ViewBox.Height);
            }
            set
            {
                // One index runs through all four reads, so each read takes the next number:
                // min-x, min-y, width, height.
                int i = 0;
                ViewBox = new RectangleF(SvgConvert.ParseNumber(value, ref i, 0), SvgConvert.ParseNumber(value, ref i, 0),
                    SvgConvert.ParseNumber(value, ref i, 0), SvgConvert.ParseNumber(value, ref i, 0));
                // Any assignment marks the viewBox as present.
                HasViewBox = true;
            }
        }

        /// <summary>
        /// This attribute is kept as raw text and is not parsed here.
        /// </summary>
        [XmlAttribute]
        public string preserveAspectRatio;

        [XmlIgnore]
        public UnitOfMeasure X;
        [XmlIgnore]
        public UnitOfMeasure Y;
        [XmlIgnore]
        public UnitOfMeasure Width;
        [XmlIgnore]
        public UnitOfMeasure Height;
        /// <summary>
        /// ViewBox is a struct and cannot be null, so this flag tells a missing viewBox apart from
        /// one of all zeros.
        /// </summary>
        [XmlIgnore]
        public bool HasViewBox;
        [XmlIgnore]
        public RectangleF ViewBox;

        public Svg()
        {
        }

        public Svg(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;a&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "a")]
    public class Anchor : Container
    {
        public Anchor()
        {
        }

        public Anchor(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;tspan&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "tspan")]
    public class TSpan : Text
    {
        public TSpan()
        {
        }

        public TSpan(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;image&gt; element: a rectangle filled with the picture at href.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "image")]
    public class Image : Rect
    {
        /// <summary>
        /// The picture reference is read from the xlink namespace, not the SVG one.
        /// </summary>
        [XmlAttribute("href", Namespace = "http://www.w3.org/1999/xlink")]
        public string href;

        public Image()
        {
        }

        public Image(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;DfdText&gt; element: a label of a data flow diagram.
    /// </summary>
    [XmlRoot(Namespace = "http://www.microsoft.com/NONE/DfdStuff", ElementName = "DfdText")]
    public class DfdText : Text, DfdTextEditableShape
    {
        private bool _Editing = false;
        /// <summary>
        /// Editing state lives only in memory, and XmlIgnore keeps it out of the saved diagram.
        /// </summary>
        [XmlIgnore]
        public bool Editing
        {
            get { return _Editing; }
            set { _Editing = value; }
        }

        public DfdText()
        {
        }

        public DfdText(Container parent)
            : base(parent)
        {
        }
    }
}
