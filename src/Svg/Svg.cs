/*
 * Builds an SVG document as text from an object tree: an Svg holds a size and an ordered list of
 * SvgLayer groups, each layer holds SvgElement objects, and each element carries an SvgAttributes
 * and an SvgStyles list of key/value pairs. Callers fill these lists through the exposed
 * properties and the Add helpers, then call ToString on the Svg, which calls ToString down the
 * tree in list order. Numbers written by the rectangle and path helpers use the invariant culture,
 * so decimals are written with a dot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Globalization;

namespace Svg
{
    public class Svg
    {
        private List<SvgLayer> layers;
        private Size size;

        public List<SvgLayer> Layers { get { return layers; } }

        public Svg(Size size)
        {
            this.size = size;
            layers = new List<SvgLayer>();
        }

        public override string ToString()
        {
            int width = size.Width;
            int height = size.Height;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>");
            sb.AppendLine("<svg");
            // Width and height appear both as pixel sizes and as the viewBox, so one user unit
            // maps to one pixel; the inkscape namespace is declared because SvgLayer writes
            // inkscape: attributes.
            sb.AppendLine(String.Format(
                "xmlns=\"http://www.w3.org/2000/svg\" xmlns:inkscape=\"http://www.inkscape.org/namespaces/inkscape\" width=\"{0}px\" height=\"{1}px\" viewBox=\"0 0 {0} {1}\" version=\"1.1\" id=\"SVGRoot\">",
                width.ToString(), height.ToString()));
            // Layers are written in list order, each followed by a line break, so later layers
            // render on top of earlier ones.
            foreach (SvgLayer layer in layers)
            {
                sb.AppendLine(layer.ToString());
            }
            sb.Append("</svg>");
            return sb.ToString();
        }

    }

    public class SvgLayer
    {
        private String name;
        private List<SvgElement> svgElements;
        public String Name { get { return name; } }
        public List<SvgElement> SvgElements { get { return svgElements; } }

        public SvgLayer(String name)
        {
            this.name = name;
            this.svgElements = new List<SvgElement>();
        }

        public override string ToString()
        {
            
            String s = "";
            // The id is the lowercased name and the label is the name as given, e.g. "Grid" gives
            // id="grid" and inkscape:label="Grid"; the name is inserted without escaping.
            s += String.Format("<g id=\"{0}\" inkscape:groupmode=\"layer\" inkscape:label=\"{1}\">\r\n", name.ToLower(), name);
            // Elements are concatenated with no separator between them.
            foreach (SvgElement se in svgElements)
            {
                s += se.ToString();
            }
            s += "</g>";
            return s;
        }
    }

    public class SvgElement
    {
        protected string name;
        protected SvgAttributes attributes;
        protected SvgStyles styles;

        public SvgElement(string name)
        {
            this.name = name;
            attributes = new SvgAttributes();
            styles = new SvgStyles();
        }

        public SvgAttributes Attributes
        {
            get { return attributes; }
        }
        public SvgStyles Styles
        {
            get { return styles; }
        }

        public override string ToString()
        {
            
            StringBuilder sb = new StringBuilder();
            // Writes a self-closing tag: the name, then attributes each led by a space, then a
            // style attribute that is written even when no styles were added, as style="".
            sb.Append(String.Format("<{0}", name));
            sb.Append(attributes.ToString());
            sb.Append(styles.ToString());
            sb.Append(" />");
            return sb.ToString();
        }

    }

    public abstract class SvgParams
    {
        /// <summary>
        /// Pairs keep insertion order and duplicate keys are not merged; each pair is written out
        /// as added.
        /// </summary>
        protected List<KeyValuePair<String, String>> parameters;

        public SvgParams()
        {
            parameters = new List<KeyValuePair<string, string>>();
        }

        public void Add(String key, String value)
        {
            parameters.Add(new KeyValuePair<String, String>(key, value));
        }

        /// <summary>
        /// Rectangle converts implicitly to RectangleF, so integer rectangles produce the same four
        /// x, y, width and height entries.
        /// </summary>
        public void AddRectangle(Rectangle rect)
        {
            AddRectangleF(rect);
        }
        public void AddRectangleF(RectangleF rect)
        {
            parameters.Add(new KeyValuePair<String, String>("x", rect.X.ToString(CultureInfo.InvariantCulture)));
            parameters.Add(new KeyValuePair<String, String>("y", rect.Y.ToString(CultureInfo.InvariantCulture)));
            parameters.Add(new KeyValuePair<String, String>("width", rect.Width.ToString(CultureInfo.InvariantCulture)));
            parameters.Add(new KeyValuePair<String, String>("height", rect.Height.ToString(CultureInfo.InvariantCulture)));
        }

        public abstract override string ToString();
    }

    public class SvgAttributes : SvgParams
    {
        public List<KeyValuePair<String, String>> Attributes
        {
            get { return parameters; }
        }

        public void AddLinePath(PointF begin, PointF end)
        {
            // Builds a path that moves to begin and draws one line to end, e.g. begin (1.5, 2) and
            // end (3, 4) give d="M 1.5,2 3,4".
            String[] strs = {begin.X.ToString(CultureInfo.InvariantCulture), begin.Y.ToString(CultureInfo.InvariantCulture), end.X.ToString(CultureInfo.InvariantCulture), end.Y.ToString(CultureInfo.InvariantCulture)};
            parameters.Add(new KeyValuePair<String, String>("d", String.Format("M {0},{1} {2},{3}", strs)));
        }

        public override string ToString()
        {
            String s = "";
            foreach (KeyValuePair<String, String> kvp in parameters)
            {
                // Keys and values are written verbatim, with no escaping.
                s += " " + kvp.Key + "=\"" + kvp.Value + "\"";
            }
            return s;
        }
    }
    public class SvgStyles : SvgParams
    {
        public List<KeyValuePair<String, String>> Styles
        {
            get { return parameters; }
        }

        public override string ToString()
        {
            
            String s = " style=\"";
            foreach (KeyValuePair<String, String> kvp in parameters)
            {
                // E.g. fill=none and stroke=#000 give ` style="fill:none;stroke:#000;"`; every
                // declaration, including the last, ends with a semicolon.
                s += kvp.Key + ":" + kvp.Value + ";";
            }
            s += "\"";
            return s;
        }
    }
}
