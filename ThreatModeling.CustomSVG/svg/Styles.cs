/*
 * Keeps a style element's CSS text and rebuilds a table of PresentationAttributes by selector each
 * time Text is set. GetStyles looks rules up by the exact selector string.
 */
using System.Collections;
using System.Xml.Serialization;

namespace ThreatModeling.CustomSVG.svg
{
	///<summary>The &lt;style&gt; element: CSS rules by selector ("rect", ".class", "rect.class").</summary>
	public class Styles
	{
		[XmlAttribute("type")]
		public string Type;

		private string _text;
		/// <summary>
		/// Keyed by the trimmed selector text.
		/// </summary>
		private Hashtable rules=new Hashtable();

		[XmlText]
		public string Text
		{
			get { return _text; }
			set
			{
				_text=value;
				// Clearing first makes a new Text replace the old rules instead of adding to them.
				rules.Clear();
				if(value==null)
					return;
				// Each piece is "selectors{declarations". The piece after the last brace has no
				// '{' and is skipped.
				foreach(string rule in value.Split('}'))
				{
					int i=rule.IndexOf('{');
					if(i<0)
						continue;
					// "rect, .a {fill:red}" gives entries "rect" and ".a", and both get fill:red.
					foreach(string sel in rule.Substring(0,i).Split(','))
					{
						string name=sel.Trim();
						PresentationAttributes pa=(PresentationAttributes)rules[name];
						// A selector that appears again reuses its entry, so later declarations of
						// the same property overwrite earlier ones.
						if(pa==null)
							rules[name]=pa=new PresentationAttributes();
						pa.FromCssAttr(name,rule.Substring(i+1));
					}
				}
			}
		}

		/// <summary>Null when no rule has this selector.</summary>
		public PresentationAttributes GetStyles(string name)
		{
			// There is no matching beyond the exact key: "rect.a" does not combine the "rect" and
			// ".a" rules.
			return (PresentationAttributes)rules[name];
		}
	}
}
