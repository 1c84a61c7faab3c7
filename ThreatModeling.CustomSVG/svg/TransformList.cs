using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace ThreatModeling.CustomSVG.svg
{
	///<summary>The 'transform' attribute: a list of transforms, the first one outermost.</summary>
	public class TransformList
	{
		// Each entry is a float[]: the TransformType, then its arguments.
		private ArrayList items=new ArrayList();

		public TransformList()
		{
		}

		/// <summary>
		/// Appends a transform, so it applies in the shape's own space before the ones already listed.
		/// Translate and Scale take (x,y), Rotate (angle,cx,cy), ShearX and ShearY (angle).
		/// </summary>
		public TransformList Add(TransformType type,float a,float b,float c)
		{
			items.Add(new float[] {(float)type,a,b,c});
			return this;
		}

		/// <summary>Null or blank text gives an empty list.</summary>
		public static TransformList Parse(string s)
		{
			TransformList list=new TransformList();
			if(s==null)
				return list;
			foreach(Match m in Regex.Matches(s,@"(\w+)\s*\(([^)]*)\)"))
			{
				string[] parts=m.Groups[2].Value.Split(new char[] {' ',',','\t','\r','\n'},StringSplitOptions.RemoveEmptyEntries);
				float[] v=new float[Math.Max(parts.Length,3)+1];
				for(int i=0;i<parts.Length;i++)
					v[i+1]=float.Parse(parts[i],NumberStyles.Float,CultureInfo.InvariantCulture);
				switch(m.Groups[1].Value)
				{
					case "translate": v[0]=(float)TransformType.Translate; break;
					case "scale": v[0]=(float)TransformType.Scale; if(parts.Length==1) v[2]=v[1]; break;
					case "rotate": v[0]=(float)TransformType.Rotate; break;
					case "skewX": v[0]=(float)TransformType.ShearX; break;
					case "skewY": v[0]=(float)TransformType.ShearY; break;
					case "matrix": v[0]=(float)TransformType.Matrix; break;
					default: continue;
				}
				list.items.Add(v);
			}
			return list;
		}

		/// <summary>Null for an empty list, so no attribute is written.</summary>
		public string ListToString()
		{
			if(items.Count==0)
				return null;
			StringBuilder sb=new StringBuilder();
			foreach(float[] v in items)
			{
				if(sb.Length>0)
					sb.Append(' ');
				TransformType t=(TransformType)(int)v[0];
				int n=3;
				switch(t)
				{
					case TransformType.Translate: sb.Append("translate("); n=2; break;
					case TransformType.Scale: sb.Append("scale("); n=2; break;
					case TransformType.Rotate: sb.Append("rotate("); break;
					case TransformType.ShearX: sb.Append("skewX("); n=1; break;
					case TransformType.ShearY: sb.Append("skewY("); n=1; break;
					case TransformType.Matrix: sb.Append("matrix("); n=6; break;
				}
				for(int i=1;i<=n;i++)
				{
					sb.Append(v[i].ToString(CultureInfo.InvariantCulture));
					if(i<n)
						sb.Append(',');
				}
				sb.Append(')');
			}
			return sb.ToString();
		}

		/// <summary>The matrix that maps the shape's own coordinates to its parent's.</summary>
		public Matrix ToMatrix()
		{
			Matrix m=new Matrix();
			foreach(float[] v in items)
			{
				Matrix e;
				switch((TransformType)(int)v[0])
				{
					case TransformType.Translate: e=new Matrix(1,0,0,1,v[1],v[2]); break;
					case TransformType.Scale: e=new Matrix(v[1],0,0,v[2],0,0); break;
					case TransformType.Rotate: e=new Matrix(); e.RotateAt(v[1],new PointF(v[2],v[3])); break;
					case TransformType.ShearX: e=new Matrix(1,0,(float)Math.Tan(v[1]*Math.PI/180),1,0,0); break;
					case TransformType.ShearY: e=new Matrix(1,(float)Math.Tan(v[1]*Math.PI/180),0,1,0,0); break;
					case TransformType.Matrix: e=new Matrix(v[1],v[2],v[3],v[4],v[5],v[6]); break;
					default: continue;
				}
				m.Multiply(e,MatrixOrder.Prepend);
			}
			return m;
		}
	}
}
