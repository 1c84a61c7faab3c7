using System;
using System.Collections;
using System.Globalization;

namespace ThreatModeling.CustomSVG.svg
{
	///<summary>Presentation properties (fill, stroke, opacity, font ...) of a shape or a style rule.</summary>
	public class PresentationAttributes
	{
		private Hashtable props=new Hashtable();

		public PresentationAttributes()
		{
		}

		/// <summary>Reads CSS declarations such as "fill:red; stroke:black" for the selector sel.</summary>
		public void FromCssAttr(string sel,string css)
		{
			if(css==null)
				return;
			foreach(string decl in css.Split(';'))
			{
				int i=decl.IndexOf(':');
				if(i>0)
					SetPropertyString(decl.Substring(0,i).Trim(),decl.Substring(i+1).Trim());
			}
		}

		/// <summary>Opacities come back as a float, "inherit" and everything else as set.</summary>
		public object GetProperty(string name)
		{
			object o=props[name];
			if(o is string && (string)o!="inherit" && name.EndsWith("opacity"))
				return float.Parse((string)o,NumberStyles.Float,CultureInfo.InvariantCulture);
			return o;
		}

		public string GetPropertyString(string name)
		{
			object o=props[name];
			if(o is float)
				return ((float)o).ToString(CultureInfo.InvariantCulture);
			return o==null ? null : o.ToString();
		}

		/// <summary>A null value removes the property.</summary>
		public void SetPropertyString(string name,string value)
		{
			if(value==null)
				props.Remove(name);
			else
				props[name]=value;
		}

		public void SetProperty(string name,object o)
		{
			props[name]=o;
		}

		public bool RemoveProperty(string name)
		{
			if(!props.ContainsKey(name))
				return false;
			props.Remove(name);
			return true;
		}
	}
}
