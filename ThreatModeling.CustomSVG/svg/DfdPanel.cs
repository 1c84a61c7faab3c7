using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ThreatModeling.CustomSVG.svg
{
	/// <summary>The data flow diagram canvas: an SvgPanel that reads and writes the diagram's XML.</summary>
	public class DfdPanel : SvgPanel
	{
		public DfdPanel()
		{
		}

		/// <summary>Shows the &lt;svg&gt; diagram in xml.</summary>
		public void LoadXml(string xml)
		{
			XmlSerializer xs=new XmlSerializer(typeof(Svg));
			Svg s=(Svg)xs.Deserialize(new StringReader(xml));
			s.FixParents();
			this.Document=s;
		}

		/// <summary>The diagram as &lt;svg&gt; XML, as LoadXml reads it.</summary>
		public string GetXml()
		{
			XmlSerializer xs=new XmlSerializer(typeof(Svg));
			StringWriter sw=new StringWriter();
			xs.Serialize(sw,this.Document);
			return sw.ToString();
		}

		/// <summary>The diagram painted at the panel's size.</summary>
		public Bitmap GetAsBitmap()
		{
			Bitmap bitmap=new Bitmap(this.Size.Width,this.Size.Height);
			using(Graphics g=Graphics.FromImage(bitmap))
				OnPaint(new PaintEventArgs(g,new Rectangle(0,0,bitmap.Width,bitmap.Height)));
			return bitmap;
		}
	}
}
