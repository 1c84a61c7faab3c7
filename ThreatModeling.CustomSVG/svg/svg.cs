/*
 * Models SVG and data-flow-diagram shapes as objects that XmlSerializer reads and writes.
 * Presentation attributes live in a per-shape PresentationAttributes store, and geometry is kept
 * as UnitOfMeasure values or as a GDI+ GraphicsPath. Shapes form a tree through Container.children
 * and each shape's Parent. Parent is not serialized, so FixParents must run on the root after
 * deserialization before property lookup, GetOpacity or Remove can walk upward. Property lookup
 * checks the shape's own attributes, then its ancestors, then the style sheets of enclosing
 * containers. Path turns the "d" string into a GraphicsPath when it is set and writes it back as
 * absolute M, L, C and z commands, and the DFD shapes add an optional grid snap on their position.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace ThreatModeling.CustomSVG.svg {
    /// <summary>Base class for Shapes.</summary>
    /// <remarks>Even though derrived members are defined in ATTRIB_DEFINE elements, the objects are unioned. So be cautious
    /// about using the other members when the ATTRIB defines it. The Drawing2D version will let the attribs
    /// take precedence over the members where both exist.
    /// </remarks>
    [XmlInclude(typeof(DfdExternalEntity))]
    [XmlInclude(typeof(DfdText))]
    [XmlInclude(typeof(DfdConnectorCurve))]
    [XmlInclude(typeof(DfdDataStore))]
    [XmlInclude(typeof(DfdMultiProcessNode))]
    [XmlInclude(typeof(DfdProcessingNode))]
    [XmlInclude(typeof(DfdPrivilegeBoundaryCurve))]
    public abstract class Shape
    {
        /// <summary>
        /// Serialized as the SVG id attribute.
        /// </summary>
        [XmlAttribute("id")]
        public string Name;
        private string _class;
        /// <summary>
        /// Besides being serialized, Class is the name GetProperty uses to look up style rules;
        /// when it is null, GetProperty may use the nearest ancestor's class instead.
        /// </summary>
        [XmlAttribute("class")]
        public string Class
        {
            get { return _class; }
            set { _class = value; }
        }

        [XmlAttribute("lang")]
        public string Lang;

        private string _style;
        /// <summary>
        /// Setting a style string parses it into Attrs, so its declarations land in the same store
        /// as the separate fill, stroke and font properties below. Visibility in the style is then
        /// copied into Visible by PromoteAttrs.
        /// </summary>
        [XmlAttribute("style")]
        public string Style
        {
            get { return _style; }
            set
            {
                _style = value;
                Attrs.FromCssAttr(".", value);
                PromoteAttrs();
            }
        }

        /// <summary>
        /// Each of these properties reads and writes Attrs under the same SVG name. A value set
        /// here is what GetProperty finds on this shape, and GetPropertyString supplies the text
        /// written back when serializing.
        /// </summary>
        [XmlAttribute("fill")]
        public string Fill { get { return Attrs.GetPropertyString("fill"); } set { Attrs.SetPropertyString("fill", value); } }
        [XmlAttribute("fill-opacity")]
        public string FillOpacity { get { return Attrs.GetPropertyString("fill-opacity"); } set { Attrs.SetPropertyString("fill-opacity", value); } }
        [XmlAttribute("stroke")]
        public string Stroke { get { return Attrs.GetPropertyString("stroke"); } set { Attrs.SetPropertyString("stroke", value); } }
        [XmlAttribute("stroke-width")]
        public string StrokeWidth { get { return Attrs.GetPropertyString("stroke-width"); } set { Attrs.SetPropertyString("stroke-width", value); } }
        [XmlAttribute("stroke-linecap")]
        public string StrokeLineCap { get { return Attrs.GetPropertyString("stroke-linecap"); } set { Attrs.SetPropertyString("stroke-linecap", value); } }
        [XmlAttribute("stroke-linejoin")]
        public string StrokeLineJoin { get { return Attrs.GetPropertyString("stroke-linejoin"); } set { Attrs.SetPropertyString("stroke-linejoin", value); } }
        [XmlAttribute("stroke-miterlimit")]
        public string StrokeMiterLimit { get { return Attrs.GetPropertyString("stroke-miterlimit"); } set { Attrs.SetPropertyString("stroke-miterlimit", value); } }
        [XmlAttribute("stroke-dasharray")]
        public string StrokeDashArray { get { return Attrs.GetPropertyString("stroke-dasharray"); } set { Attrs.SetPropertyString("stroke-dasharray", value); } }
        [XmlAttribute("stroke-dashoffset")]
        public string StrokeDashOffset { get { return Attrs.GetPropertyString("stroke-dashoffset"); } set { Attrs.SetPropertyString("stroke-dashoffset", value); } }
        [XmlAttribute("stroke-opacity")]
        public string StrokeOpacity { get { return Attrs.GetPropertyString("stroke-opacity"); } set { Attrs.SetPropertyString("stroke-opacity", value); } }
        [XmlAttribute("opacity")]
        public string Opacity { get { return Attrs.GetPropertyString("opacity"); } set { Attrs.SetPropertyString("opacity", value); } }

        [XmlAttribute("font-size")]
        public string FontSize { get { return Attrs.GetPropertyString("font-size"); } set { Attrs.SetPropertyString("font-size", value); } }
        [XmlAttribute("font-family")]
        public string FontFamily { get { return Attrs.GetPropertyString("font-family"); } set { Attrs.SetPropertyString("font-family", value); } }
        [XmlAttribute("text-anchor")]
        public string TextAnchor { get { return Attrs.GetPropertyString("text-anchor"); } set { Attrs.SetPropertyString("text-anchor", value); } }
        [XmlAttribute("alignment-baseline")]
        public string AlignmentBaseline { get { return Attrs.GetPropertyString("alignment-baseline"); } set { Attrs.SetPropertyString("alignment-baseline", value); } }


        /// <summary>
        /// The transform text is parsed into list on read and rebuilt from list on write, so the
        /// serialized form is whatever ListToString produces rather than the text that was read.
        /// </summary>
        [XmlAttribute("transform")]
        public string TransformString
        {
            get { return list.ListToString(); }
            set { list = TransformList.Parse(value); }
        }

        /// <summary>
        /// Only the hidden state is written: a visible shape returns null, and XmlSerializer omits
        /// a null attribute.
        /// </summary>
        [XmlAttribute("visibility")]
        public string Visibility
        {
            get
            {
                if (!Visible)
                    return "hidden";
                return null;
            }
            // Any value other than "visible" after trimming and lower-casing, such as "hidden" or
            // "collapse", sets Visible to false.
            set { Visible = value.Trim().ToLower() == "visible" ? true : false; }
        }

        /// <summary>
        /// Kept outside Attrs; Visibility and PromoteAttrs convert between the attribute text and
        /// this flag.
        /// </summary>
        [XmlIgnore]
        public bool Visible = true;

        /// <summary>
        /// Created up front so TransformString can read it before any transform attribute has been
        /// assigned.
        /// </summary>
        [XmlIgnore]
        public TransformList list = new TransformList();

        /// <summary>
        /// Per-shape store shared by the attribute properties and the style string. Both
        /// constructors create it, and SetProperty recreates it if it has been set to null.
        /// </summary>
        [XmlIgnore]
        public PresentationAttributes Attrs;

        /// <summary>
        /// Not serialized. AddChild or FixParents sets it; it is null for a root or for a shape
        /// never added to a container.
        /// </summary>
        [XmlIgnore]
        public Container Parent;

        /// <summary>Drawing2D members that can be saved.</summary>
        protected GraphicsPath _path = null;

        /// <summary>Drawing2D GraphicsPath representation of the Shape.</summary>
        [XmlIgnore]
        virtual public GraphicsPath path { get { return _path; } set { _path = value; } }

        /// <summary>
        /// Used by XmlSerializer; the shape has no Parent until AddChild or FixParents sets one.
        /// </summary>
        public Shape()
        {
            Attrs = new PresentationAttributes();
        }

        /// <summary>
        /// Passing a container registers the shape as that container's last child, and AddChild
        /// sets Parent again, so both links agree. A null parent leaves the shape detached.
        /// </summary>
        public Shape(Container parent)
        {
            Attrs = new PresentationAttributes();
            Parent = parent;
            if (parent != null)
                parent.AddChild(this);
        }

        /// <summary>
        /// Requires a Parent; the container removes the first child entry that is this same object.
        /// </summary>
        public void Remove()
        {
            Parent.RemoveChild(this);
        }

        /// <summary>Return a float of 0 to 1.0 of the opacity set by the current shape and parent hierarchy.</summary>
        public float GetOpacity(string name)
        {
            // Multiplies this shape's value by every ancestor's value for the same name, counting
            // only values stored as float; anything else counts as 1. For example 0.5 on the shape
            // and 0.8 on its parent gives 0.4.
            float opacity = 1.0f;

            if (Attrs != null)
            {
                object o = Attrs.GetProperty(name);
                if (o is float)
                    opacity = (float)o;
            }

            Container p = Parent;
            while (p != null)
            {
                if (p.Attrs != null)
                {
                    object o = p.Attrs.GetProperty(name);
                    if (o is float)
                        opacity *= (float)o;
                }
                p = p.Parent;
            }
            return opacity;
        }

        /// <summary>Return an attribute setting of the specified name for this
        /// shape, by searching up the parent hierarchy, and then through all the
        /// styles used on the shape and shapes that contain it.</summary>
        public object GetProperty(string name)
        {
            // Lookup has three stages: the shape's own Attrs, then ancestors' Attrs while the
            // value is missing or "inherit", then style rules held by the enclosing containers.
            object result = null;

            // Search our shape and up
            // until parent is null or we find the value
            bool Parent_is_inherited = false;
            // An own value of "inherit" keeps the ancestor walk going even though result is not
            // null.
            if (Attrs != null)
            {
                result = Attrs.GetProperty(name);
                if (result is string && (string)result == "inherit")
                    Parent_is_inherited = true;
            }

            // So, try and grab the class attrib from this shape,
            // or any parent shape for use when internal
            // 'ids' are not matched, or they specify 'inherit',
            // to search up the class names
            string class_to_find = Class;
            // The walk stops at the first ancestor whose Attrs give a value other than null or
            // "inherit". If the shape's own Attrs already held a value, the loop never runs and
            // class_to_find stays the shape's own Class. If the chain ends while still on
            // "inherit", result remains the string "inherit".
            Container c = Parent;
            while ((result == null || Parent_is_inherited) && c != null)
            {
                if (result == null || Parent_is_inherited)
                {
                    if (c.Attrs != null)
                    {
                        result = c.Attrs.GetProperty(name);
                        Parent_is_inherited = result is string && (string)result == "inherit";
                    }
                }
                // A class is collected only from ancestors visited while the walk continues, and
                // the nearest non-null one is kept.
                if (class_to_find == null && c.Class != null)
                    class_to_find = c.Class;
                c = c.Parent;
            }

            // ok, still nothing, check out the styles on the widget...
            // first let's see if we can find <shapename>.<class>
            string css_base = base.GetType().Name.ToLower();
            // GetType returns the runtime type, so css_base is the concrete class name
            // lower-cased, for example "rect" for Rect or "dfddatastore" for DfdDataStore. This
            // style search runs even when the earlier stages found a value, and a matching style
            // value replaces that value.
            c = Parent;
            while (c != null)
            {
                PresentationAttributes attr = null;
                if (class_to_find != null)
                {
                    // Containers are searched nearest first. In each one the order is
                    // "type.class", then ".class", then the bare type name; a Rect with class
                    // "big" checks "rect.big", then ".big", then "rect".
                    attr = c.FindClass(css_base + "." + class_to_find);
                    if (attr == null)
                        attr = c.FindClass("." + class_to_find);
                    if (attr != null)
                    {
                        object o = attr.GetProperty(name);
                        if (o != null)
                        {
                            // A style value of "inherit" ends the search and keeps whatever the
                            // earlier stages produced.
                            if (o is string && (string)o == "inherit")
                                break;
                            result = o;
                            break;
                        }
                    }
                }

                // Reached when there is no class, no rule for it, or that rule lacks this
                // property.
                attr = c.FindClass(css_base);
                if (attr != null)
                {
                    object o = attr.GetProperty(name);
                    if (o != null)
                    {
                        if (o is string && (string)o == "inherit")
                            break;
                        result = o;
                        break;
                    }
                }
                c = c.Parent;
            }

            return result;
        }

        public void SetProperty(string name, object o)
        {
            // A null value is ignored rather than clearing the entry; RemoveProperty clears it.
            if (o != null)
            {
                if (Attrs == null)
                    Attrs = new PresentationAttributes();
                Attrs.SetProperty(name, o);
            }
        }

        public bool RemoveProperty(string name)
        {
            // Returns false both when no Attrs exist and when Attrs.RemoveProperty reports the
            // name absent.
            if (Attrs != null && Attrs.RemoveProperty(name))
                return true;
            return false;
        }

        private void PromoteAttrs()
        {
            // We can archive out any properties that are natively
            // types in Shape : defined as string getter/setters
            string result = Attrs.GetPropertyString("visibility");
            // Only visibility is promoted; the Visibility setter turns its CSS text into the
            // Visible flag.
            if (result != null) Visibility = result;
        }
    }

    /// <summary>Definition of the &lt;rect&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "rect")]
    public class Rect : Shape
    {
        /// <summary>
        /// Rect's string attributes convert through the virtual X, Y, Width and Height. Subclasses
        /// that override them, such as the snapping DFD shapes, therefore change what is
        /// serialized.
        /// </summary>
        [XmlAttribute]
        public string x
        {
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

        /// <summary>
        /// Backing values; subclasses read these directly to bypass the rounding in their
        /// overridden getters.
        /// </summary>
        protected UnitOfMeasure _X;
        protected UnitOfMeasure _Y;
        protected UnitOfMeasure _Width;
        protected UnitOfMeasure _Height;

        [XmlIgnore]
        virtual public UnitOfMeasure X { get { return _X; } set { _X = value; } }
        [XmlIgnore]
        virtual public UnitOfMeasure Y { get { return _Y; } set { _Y = value; } }
        [XmlIgnore]
        virtual public UnitOfMeasure Width { get { return _Width; } set { _Width = value; } }
        [XmlIgnore]
        virtual public UnitOfMeasure Height { get { return _Height; } set { _Height = value; } }

        /// <summary>
        /// Used by XmlSerializer, which then fills the coordinates through the string attributes.
        /// </summary>
        public Rect()
        {
        }

        public Rect(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;DfdDataStore&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.microsoft.com/NONE/DfdStuff", ElementName = "DfdDataStore")]
    public class DfdDataStore : Rect, DfdTextEditableShape
    {
        /// <summary>
        /// A plain flag; nothing in this class reads it.
        /// </summary>
        private bool _Editing = false;
        [XmlIgnore]
        public bool Editing
        {
            get { return _Editing; }
            set { _Editing = value; }
        }

        /// <summary>When this property is true, X, Y are rounded out to the nearest integer multiple units. Off by default.
        /// </summary>
        [XmlIgnore]
        public bool Snap
        {
            get { return _Snap; }
            set
            {
                //setting from true to false means we're "jumping" from off-grid to ongrid,
                //so we should update units here
                if (_Snap != value && !value)
                {
                    // The raw _X and _Y are overwritten with the rounded values. A shape shown
                    // snapped therefore keeps that position after snapping is turned off.
                    _X.Measure = CalcSnap(_X.Measure);
                    _Y.Measure = CalcSnap(_Y.Measure);
                }

                _Snap = value;
            }
        }
        private bool _Snap = false;

        /// <summary>
        /// Rounds to the nearest multiple of SnapLength, with an exact half rounding down. With
        /// SnapLength 10, 47 gives 4.7, truncated 4, fraction 0.7, so 50. For 45 the fraction is
        /// 0.5, which is not above 0.5, so the result is 40.
        /// </summary>
        private float CalcSnap(float f)
        {
            float result = f / SnapLength;
            int truncated_result = (int)result;
            if ((result - truncated_result) > 0.5f)
                result = (truncated_result + 1) * SnapLength;
            else
                result = truncated_result * SnapLength;
            return result;
        }

        /// <summary>
        /// Grid spacing used by CalcSnap; the default 1.0 rounds to whole units. Because the
        /// getters round on every read, changing it while Snap is on moves the reported position at
        /// once.
        /// </summary>
        [XmlIgnore]
        public float SnapLength = 1.0f;

        [XmlIgnore]
        override public UnitOfMeasure X
        {
            get
            {
                // While snapping is on, each read builds a new rounded UnitOfMeasure with the same
                // unit type and leaves _X untouched. The setter always stores the raw value.
                if (Snap)
                    return new UnitOfMeasure(CalcSnap(_X.Measure), _X.UnitType);

                return _X;
            }
            set { _X = value; }
        }
        [XmlIgnore]
        override public UnitOfMeasure Y
        {
            get
            {
                if (Snap)
                    return new UnitOfMeasure(CalcSnap(_Y.Measure), _Y.UnitType);
                return _Y;
            }
            set { _Y = value; }
        }
        [XmlIgnore]
        override public UnitOfMeasure Width { get { return _Width; } set { _Width = value; } }
        [XmlIgnore]
        override public UnitOfMeasure Height { get { return _Height; } set { _Height = value; } }

        public DfdDataStore()
        {
        }

        public DfdDataStore(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;circle&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "circle")]
    public class Circle : Shape
    {
        /// <summary>
        /// As in Rect, the string attributes go through the virtual CX, CY and R, so a subclass's
        /// snapping shows in the serialized cx and cy.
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
        public string r
        {
            get { return UnitOfMeasure.ToString(R); }
            set { R = UnitOfMeasure.Parse(value); }
        }
        /// <summary>
        /// Backing values that the snapping subclasses read directly to get the unrounded centre.
        /// </summary>
        protected UnitOfMeasure _CX;
        protected UnitOfMeasure _CY;
        protected UnitOfMeasure _R;

        [XmlIgnore]
        virtual public UnitOfMeasure CX { get { return _CX; } set { _CX = value; } }
        [XmlIgnore]
        virtual public UnitOfMeasure CY { get { return _CY; } set { _CY = value; } }
        [XmlIgnore]
        virtual public UnitOfMeasure R { get { return _R; } set { _R = value; } }

        /// <summary>
        /// Used by XmlSerializer, which then fills the centre and radius through the string
        /// attributes.
        /// </summary>
        public Circle()
        {
        }

        public Circle(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;DfdProcessingNode&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.microsoft.com/NONE/DfdStuff", ElementName = "DfdProcessingNode")]
    public class DfdProcessingNode : Circle, DfdTextEditableShape
    {
        /// <summary>
        /// A plain flag; nothing in this class reads it.
        /// </summary>
        private bool _Editing = false;
        [XmlIgnore]
        public bool Editing
        {
            get { return _Editing; }
            set { _Editing = value; }
        }

        /// <summary>When this property is true, _CX, _CY are rounded out to the nearest integer multiple units. Off by default.
        /// </summary>
        [XmlIgnore]
        public bool Snap
        {
            get { return _Snap; }
            set
            {
                //setting from true to false means we're "jumping" from off-grid to ongrid,
                //so we should update units here
                if (_Snap != value && !value)
                {
                    // Commits the rounded centre into _CX and _CY, so the circle stays where it
                    // was shown once snapping stops.
                    _CX.Measure = CalcSnap(_CX.Measure);
                    _CY.Measure = CalcSnap(_CY.Measure);
                }

                _Snap = value;
            }
        }
        private bool _Snap = false;

        /// <summary>
        /// Same rounding as the other DFD shapes: nearest multiple of SnapLength, with halves
        /// rounding down. For example 12.6 with SnapLength 1 gives 13, and 12.5 gives 12.
        /// </summary>
        private float CalcSnap(float f)
        {
            float result = f / SnapLength;
            int truncated_result = (int)result;
            if ((result - truncated_result) > 0.5f)
                result = (truncated_result + 1) * SnapLength;
            else
                result = truncated_result * SnapLength;
            return result;
        }

        [XmlIgnore]
        public float SnapLength = 1.0f;

        [XmlIgnore]
        override public UnitOfMeasure CX
        {
            get
            {
                // Returns a fresh rounded copy; the stored centre keeps its raw value while
                // snapping is on.
                if (Snap)
                    return new UnitOfMeasure(CalcSnap(_CX.Measure), _CX.UnitType);

                return _CX;
            }

            set { _CX = value; }
        }
        [XmlIgnore]
        override public UnitOfMeasure CY
        {
            get
            {
                if (Snap)
                    return new UnitOfMeasure(CalcSnap(_CY.Measure), _CY.UnitType);

                return _CY;
            }

            set { _CY = value; }
        }

        [XmlIgnore]
        override public UnitOfMeasure R { get { return _R; } set { _R = value; } }

        public DfdProcessingNode()
        {
        }
        public DfdProcessingNode(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;DfdMultiProcessNode&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.microsoft.com/NONE/DfdStuff", ElementName = "DfdMultiProcessNode")]
    public class DfdMultiProcessNode : Circle, DfdTextEditableShape
    {
        /// <summary>
        /// A plain flag; nothing in this class reads it.
        /// </summary>
        private bool _Editing = false;
        [XmlIgnore]
        public bool Editing
        {
            get { return _Editing; }
            set { _Editing = value; }
        }

        /// <summary>When this property is true, _CX, _CY are rounded out to the nearest integer multiple units. Off by default.
        /// </summary>
        [XmlIgnore]
        public bool Snap
        {
            get { return _Snap; }
            set
            {
                //setting from true to false means we're "jumping" from off-grid to ongrid,
                //so we should update units here
                if (_Snap != value && !value)
                {
                    // The rounded centre replaces the raw one when snapping turns off, so the
                    // shape does not jump back.
                    _CX.Measure = CalcSnap(_CX.Measure);
                    _CY.Measure = CalcSnap(_CY.Measure);
                }

                _Snap = value;
            }
        }
        private bool _Snap = false;

        /// <summary>
        /// Nearest multiple of SnapLength, with an exact half rounding down; with SnapLength 5, 13
        /// gives 2.6, so 15.
        /// </summary>
        private float CalcSnap(float f)
        {
            float result = f / SnapLength;
            int truncated_result = (int)result;
            if ((result - truncated_result) > 0.5f)
                result = (truncated_result + 1) * SnapLength;
            else
                result = truncated_result * SnapLength;
            return result;
        }

        [XmlIgnore]
        public float SnapLength = 1.0f;

        [XmlIgnore]
        override public UnitOfMeasure CX
        {
            get
            {
                // Rounding happens on each read only; _CX stays raw until Snap is switched off.
                if (Snap)
                    return new UnitOfMeasure(CalcSnap(_CX.Measure), _CX.UnitType);

                return _CX;
            }

            set { _CX = value; }
        }
        [XmlIgnore]
        override public UnitOfMeasure CY
        {
            get
            {
                if (Snap)
                    return new UnitOfMeasure(CalcSnap(_CY.Measure), _CY.UnitType);

                return _CY;
            }

            set { _CY = value; }
        }

        [XmlIgnore]
        override public UnitOfMeasure R { get { return _R; } set { _R = value; } }

        public DfdMultiProcessNode()
        {
        }
        public DfdMultiProcessNode(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;DfdExternalEntity&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.microsoft.com/NONE/DfdStuff", ElementName = "DfdExternalEntity")]
    public class DfdExternalEntity : Rect, DfdTextEditableShape
    {
        /// <summary>
        /// A plain flag; nothing in this class reads it.
        /// </summary>
        private bool _Editing = false;
        [XmlIgnore]
        public bool Editing
        {
            get { return _Editing; }
            set { _Editing = value; }
        }

        /// <summary>When this property is true, X, Y are rounded out to the nearest integer multiple units. Off by default.
        /// </summary>
        [XmlIgnore]
        public bool Snap
        {
            get { return _Snap; }
            set
            {
                //setting from true to false means we're "jumping" from off-grid to ongrid,
                //so we should update units here
                if (_Snap != value && !value)
                {
                    // Writes the rounded position into _X and _Y so the rectangle keeps its
                    // snapped spot after snapping stops.
                    _X.Measure = CalcSnap(_X.Measure);
                    _Y.Measure = CalcSnap(_Y.Measure);
                }

                _Snap = value;
            }
        }
        private bool _Snap = false;

        /// <summary>
        /// Nearest multiple of SnapLength, with an exact half rounding down; with SnapLength 2, 7
        /// gives 3.5, so 6.
        /// </summary>
        private float CalcSnap(float f)
        {
            float result = f / SnapLength;
            int truncated_result = (int)result;
            if ((result - truncated_result) > 0.5f)
                result = (truncated_result + 1) * SnapLength;
            else
                result = truncated_result * SnapLength;
            return result;
        }

        [XmlIgnore]
        public float SnapLength = 1.0f;

        [XmlIgnore]
        override public UnitOfMeasure X
        {
            get
            {
                // Each snapped read returns a new rounded value in the same unit; assignments
                // store the raw value.
                if (Snap)
                    return new UnitOfMeasure(CalcSnap(_X.Measure), _X.UnitType);

                return _X;
            }
            set { _X = value; }
        }
        [XmlIgnore]
        override public UnitOfMeasure Y
        {
            get
            {
                if (Snap)
                    return new UnitOfMeasure(CalcSnap(_Y.Measure), _Y.UnitType);

                return _Y;
            }
            set { _Y = value; }
        }

        [XmlIgnore]
        override public UnitOfMeasure Width { get { return _Width; } set { _Width = value; } }
        [XmlIgnore]
        override public UnitOfMeasure Height { get { return _Height; } set { _Height = value; } }

        public DfdExternalEntity()
        {
        }

        public DfdExternalEntity(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;path&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "path")]
    public class Path : Shape
    {
        /// <summary>
        /// Setting d rebuilds path from scratch. Reading regenerates the text from path, so
        /// relative, H, V and S commands come back as absolute M, L and C, with numbers in
        /// PointToString's format.
        /// </summary>
        [XmlAttribute("d")]
        public string PathData
        {
            get { return GetPathData(); }
            set { SetPathData(value); }
        }

        public Path()
        {
        }

        public Path(Container parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Parses in one pass. Points for the current command collect in points and go to AddPath
        /// whenever a different command letter appears, and once more at the end. A null string
        /// leaves an empty GraphicsPath.
        /// </summary>
        public void SetPathData(string data)
        {
            path = new GraphicsPath();

            if (data == null)
                return;

            ArrayList points = new ArrayList();
            char cmd = '\0';

            // last_point supplies the coordinate that H and V omit. It starts at (0,0), so an H
            // before any point uses y 0.
            PointF last_point = new PointF(0, 0);
            // Relative coordinates are offset from the start of their segment; a segment holds
            // three points for "c", two for "s" and one for the other commands.
            PointF origin = last_point;
            // Counts the points of the current command, so that origin moves forward only once a
            // whole segment has been read.
            int segment_points = 0;

            bool relative = false;

            for (int i = 0; i < data.Length; )
            {
                char c = data[i];
                if (Char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                // As you can see the potential for improper graphics,
                // its important to take into account that horizontal/vertical
                // lines can "persist" if not interrupted/repeated or resumed
                // by another path command.

                if (!SvgConvert.IsStartNumberChar(c))
                {
                    // Points are flushed only when the letter changes, so "L 1 1 L 2 2" collects
                    // into one run. A close is applied only when there were pending points to
                    // flush.
                    if (points.Count > 0 && cmd != c)
                    {
                        AddPath(cmd, points, path);
                        if (c == 'z' || c == 'Z')
                            path.CloseFigure();
                    }
                    cmd = c;
                    // Lower-case commands are relative to the start of each segment.
                    relative = Char.IsLower(cmd);
                    segment_points = 0;
                    i++;
                    continue;
                }

                // i is passed by reference so the parser moves it past the number; the loop has no
                // other advance for numbers.
                float x = SvgConvert.ParseNumber(data, ref i, 0);
                // For H and V the single number is read as x first and corrected below.
                if (relative)
                    x = origin.X + x;

                float y = last_point.Y;
                if (cmd != 'H' && cmd != 'h')
                {
                    // For V the number is a y value: it moves to y, x keeps the previous x, and
                    // the origin.X added above is swapped for origin.Y. With origin (3,4), "v 5"
                    // first gives x 8, then y = 8 - 3 + 4 = 9 and x stays at last_point.X.
                    if (cmd == 'V' || cmd == 'v')
                    {
                        float temp = x;
                        x = last_point.X;
                        y = temp;
                        if (relative)
                            y = y - origin.X + origin.Y;
                    }
                    else
                    {
                        y = SvgConvert.ParseNumber(data, ref i, 0);
                        if (relative)
                            y = origin.Y + y;
                    }
                }
                PointF pf = new PointF(x, y);
                last_point = pf;
                points.Add(pf);
                // Origin advances after each full segment: every third point for "c", every second
                // for "s", and every point otherwise. Tracing "M 0 0 c 1 1 2 2 3 3": the c points
                // (1,1), (2,2) and (3,3) are all relative to (0,0), and origin becomes (3,3) for
                // the next curve.
                if (++segment_points % (cmd == 'c' ? 3 : cmd == 's' ? 2 : 1) == 0)
                    origin = pf;
            }
            //append everything we've got
            AddPath(cmd, points, path);
        }

        /// <summary>
        /// Turns the collected points for one command into GraphicsPath segments and clears the
        /// list once they are used. Points it cannot use yet stay in the list for the next command.
        /// </summary>
        private void AddPath(char cmd, ArrayList points, GraphicsPath shape)
        {
            switch (cmd)
            {
                // Points are not cleared here. In "m 10 20 l 5 5", the move point (10,20) becomes
                // the first point of the line run, and AddLines draws (10,20) to (15,25).
                case 'M':
                case 'm':
                    // A move starts a new figure; its point stays and begins the next run.
                    shape.StartFigure();
                    break;

                case 'L':
                case 'l':
                case 'H':
                case 'h':
                case 'V':
                case 'v':
                    {
                        // Two or more points are joined in order. A single point is joined to the
                        // end of the existing path; with an empty path it is kept for later.
                        if (points.Count > 1)
                        {
                            PointF[] path = (PointF[])points.ToArray(typeof(PointF));
                            shape.AddLines(path);
                            points.Clear();
                        }
                        else if (points.Count == 1 && shape.PointCount > 0)
                        {
                            PointF start = shape.PathPoints[shape.PointCount - 1];
                            shape.AddLine(start, (PointF)points[0]);
                            points.Clear();
                        }
                    }
                    break;

                case 'C':
                case 'c':
                    {
                        if (points.Count > 0)
                        {
                            // GDI+ expects one start point plus three points per curve; after a
                            // move the move's point is the start, else the current end point.
                            if (points.Count % 3 == 0 && shape.PointCount > 0)
                                points.Insert(0, shape.PathPoints[shape.PointCount - 1]);
                            // For example, after "L" has left the path at (5,0), "C 6 1 7 1 8 0"
                            // yields three points, so (5,0) is prepended to give the four that
                            // AddBeziers needs.
                            PointF[] path = (PointF[])points.ToArray(typeof(PointF));
                            shape.AddBeziers(path);
                            points.Clear();
                        }
                    }
                    break;

                case 'S':
                case 's':
                    {
                        if (points.Count > 0)
                        {
                            // The smooth curve is built as start, first control, then the parsed
                            // second control and end point. After a non-curve segment, the first
                            // control coincides with the start point.
                            int count = shape.PathPoints.Length;
                            if (count > 0)
                            {
                                PointF last = shape.PathPoints[count - 1];
                                points.Insert(0, last);
                                PathPointType type = (PathPointType)shape.PathTypes[count - 1];
                                if ((type & PathPointType.Bezier) == PathPointType.Bezier)
                                {
                                    // reflect the previous control point about the current point
                                    PointF control = shape.PathPoints[count - 2];
                                    // The first control mirrors the previous curve's last control
                                    // through the current point. With last (10,10) and previous
                                    // control (8,6), it is (12,14).
                                    float dx = control.X - last.X;
                                    float dy = control.Y - last.Y;
                                    control.X = last.X - dx;
                                    control.Y = last.Y - dy;
                                    points.Insert(1, control);
                                }
                                else
                                    points.Insert(1, last);
                            }
                            else
                            {
                                // With an empty path, the first parsed point stands in for both
                                // the start and the first control: [c2, end] becomes [c2, c2, c2,
                                // end].
                                points.Insert(0, points[0]);
                                points.Insert(0, points[0]);
                            }
                            PointF[] path = (PointF[])points.ToArray(typeof(PointF));
                            shape.AddBeziers(path);
                            points.Clear();
                        }
                    }
                    break;

                case 'A':
                case 'a':
                    break;

                case 'B':
                case 'b':
                    break;
            }
        }

        /// <summary>
        /// Writes one point per entry in the path's type array, emitting M, L or C only when the
        /// segment type changes, and z after a point flagged CloseSubpath. A closed rectangle with
        /// types Start, Line, Line and Line plus CloseSubpath becomes "M p0 L p1 p2 p3 z".
        /// </summary>
        public string GetPathData()
        {
            PathData pd = path.PathData;
            StringBuilder sb = new StringBuilder();
            int point_count = 0;
            int cur_point = 0;
            bool append_first = false;
            char last_cmd = '\0';
            foreach (byte b in pd.Types)
            {
                PathPointType type = (PathPointType)b;

                // Test for simple commands first
                if (type == PathPointType.Start)
                {
                    if (sb.Length > 0)
                        sb.Append(' ');

                    // The letter is written only when it differs from the previous one, so
                    // consecutive points of the same kind share a single command letter.
                    if (last_cmd != 'M')
                        sb.Append("M ");
                    last_cmd = 'M';
                    append_first = true;
                }
                else if ((type & PathPointType.PathTypeMask) == PathPointType.Line)
                {
                    if (sb.Length > 0)
                        sb.Append(' ');
                    if (last_cmd != 'L')
                        sb.Append("L ");
                    last_cmd = 'L';
                    append_first = true;
                }
                else if ((type & PathPointType.PathTypeMask) == PathPointType.Bezier)
                {
                    if (sb.Length > 0)
                        sb.Append(' ');
                    if (last_cmd != 'C')
                        sb.Append("C ");
                    last_cmd = 'C';
                    append_first = true;
                }

                if (append_first)
                {
                    append_first = false;
                    // point_count rises by one per type entry and cur_point catches up to it, so
                    // this loop appends exactly the current point.
                    while (cur_point <= point_count)
                    {
                        sb.Append(SvgConvert.PointToString(pd.Points[cur_point++]));
                        if (cur_point <= point_count)
                            sb.Append(' ');
                    }
                    point_count++;
                }

                // The close flag is tested apart from the segment type, so z follows the point
                // that carries it.
                if ((type & PathPointType.CloseSubpath) == PathPointType.CloseSubpath)
                {
                    if (sb.Length > 0)
                        sb.Append(' ');
                    sb.Append('z');
                }
            }
            return sb.ToString();
        }


    }

    /// <summary>Definition of the &lt;DfdConnectorCurve&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.microsoft.com/NONE/DfdStuff", ElementName = "DfdConnectorCurve")]
    public class DfdConnectorCurve : Path
    {
        /// <summary>
        /// Written as the Arrow attribute; when the attribute is absent on read, the field keeps
        /// "End".
        /// </summary>
        [XmlAttribute("Arrow")]
        public string Arrow = "End";

        public DfdConnectorCurve()
        {
        }

        public DfdConnectorCurve(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>Definition of the &lt;DfdPrivilegeBoundaryCurve&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.microsoft.com/NONE/DfdStuff", ElementName = "DfdPrivilegeBoundaryCurve")]
    public class DfdPrivilegeBoundaryCurve : Path
    {
        public DfdPrivilegeBoundaryCurve()
        {
        }

        public DfdPrivilegeBoundaryCurve(Container parent)
            : base(parent)
        {
        }
    }

    /// <summary>
    /// Shape that holds child shapes and an optional style sheet. Children are serialized as SVG
    /// elements chosen by their runtime type, and styles supplies the rules that GetProperty
    /// searches through FindClass.
    /// </summary>
    public abstract class Container : Shape
    {
        [XmlElement("desc")]
        public string Description;

        [XmlElement("title")]
        public string Title;

        [XmlElement("style")]
        public Styles styles;

        /// <summary>
        /// Each child is written under the element name matching its runtime type and read back
        /// into that type. The list stays null until the first AddChild or deserialized child.
        /// </summary>
        [XmlElement("ellipse", typeof(Ellipse))]
        [XmlElement("text", typeof(Text))]
        [XmlElement("circle", typeof(Circle))]
        [XmlElement("g", typeof(Group))]
        [XmlElement("path", typeof(Path))]
        [XmlElement("svg", typeof(Svg))]
        [XmlElement("polygon", typeof(Polygon))]
        [XmlElement("a", typeof(Anchor))]
        [XmlElement("image", typeof(Image))]
        [XmlElement("tspan", typeof(TSpan))]
        [XmlElement("line", typeof(Line))]
        [XmlElement("rect", typeof(Rect))]
        [XmlElement("polyline", typeof(PolyLine))]
        public ArrayList children;

        public Container()
        {
        }

        public Container(Container parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Recursive, so one call on the root restores Parent for the whole tree after
        /// deserialization.
        /// </summary>
        public void FixParents()
        {
            // After deserialization, fix up the parents
            // (which arent saved/serialized on Shape objects)
            if (children == null)
                return;
            foreach (Shape s in children)
            {
                s.Parent = this;
                if (s is Container)
                    ((Container)s).FixParents();
            }
        }

        /// <summary>
        /// Called by the Shape(Container) constructor as well. It does not detach the shape from an
        /// earlier container, and adding the same shape twice lists it twice.
        /// </summary>
        public void AddChild(Shape c)
        {
            if (children == null)
                children = new ArrayList();
            children.Add(c);
            c.Parent = this;
        }

        public void RemoveChild(Shape c)
        {
            // Compares references and removes only the first match; a shape not in the list is
            // left alone.
            for (int i = 0; i < children.Count; i++)
            {
                if (children[i] == c)
                {
                    children.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Moves every child of from into this container, re-parenting each, then empties from's
        /// list; from keeps its own styles and attributes.
        /// </summary>
        public void AppendChildren(Container from)
        {
            if (from.children != null)
            {
                foreach (Shape c in from.children)
                    AddChild(c);
                from.children.Clear();
            }
        }

        /// <summary>
        /// Looks only at this container's own styles; GetProperty walks the ancestors itself.
        /// Returns null when there is no style sheet.
        /// </summary>
        public PresentationAttributes FindClass(string name)
        {
            if (styles != null)
                return styles.GetStyles(name);
            return null;
        }
    }

    /// <summary>Definition of the &lt;text&gt; element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.w3.org/2000/svg", ElementName = "text")]
    public class Text : Container
    {
        /// <summary>
        /// Character content of the element rather than an attribute.
        /// </summary>
        [XmlTextAttribute]
        public string Value;

        /// <summary>
        /// Unlike Rect, the coordinates here are plain fields, so these string attributes read and
        /// write them with no override point.
        /// </summary>
        [XmlAttribute]
        public string x
        {
            get { return UnitOfMeasure.ToString(X); }
            set { X = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string y
        {
            get { return UnitOfMeasure.ToString(Y); }
            set { Y = UnitOfMeasure.Parse(value); }
        }

        /// <summary>
        /// dx and dy are parsed like x and y into their own fields.
        /// </summary>
        [XmlAttribute]
        public string dx
        {
            get { return UnitOfMeasure.ToString(dX); }
            set { dX = UnitOfMeasure.Parse(value); }
        }

        [XmlAttribute]
        public string dy
        {
            get { return UnitOfMeasure.ToString(dY); }
            set { dY = UnitOfMeasure.Parse(value); }
        }

        [XmlIgnore]
        public UnitOfMeasure X;
        [XmlIgnore]
        public UnitOfMeasure Y;
        [XmlIgnore]
        public UnitOfMeasure dX;
        [XmlIgnore]
        public UnitOfMeasure dY;

        /// <summary>
        /// Used by XmlSerializer; coordinates and text are filled in from the element afterwards.
        /// </summary>
        public Text()
        {
        }

        public Text(Container parent)
            : base(parent)
        {
        }
    }
}
