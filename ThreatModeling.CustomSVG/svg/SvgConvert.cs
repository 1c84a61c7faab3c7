using System;
using System.Drawing;
using System.Globalization;

namespace ThreatModeling.CustomSVG.svg
{
	///<summary>Number and point conversions for SVG attribute text.</summary>
	public class SvgConvert
	{
		public static bool IsStartNumberChar(char c)
		{
			return Char.IsDigit(c) || c=='-' || c=='+' || c=='.';
		}

		/// <summary>
		/// Reads the number at i and moves i past it and past the separators (blanks and commas)
		/// around it. Gives def when no number stands there.
		/// </summary>
		public static float ParseNumber(string s,ref int i,float def)
		{
			SkipSeparators(s,ref i);
			int start=i;
			if(i<s.Length && (s[i]=='-' || s[i]=='+'))
				i++;
			while(i<s.Length && (Char.IsDigit(s[i]) || s[i]=='.'))
				i++;
			if(i<s.Length && (s[i]=='e' || s[i]=='E'))
			{
				i++;
				if(i<s.Length && (s[i]=='-' || s[i]=='+'))
					i++;
				while(i<s.Length && Char.IsDigit(s[i]))
					i++;
			}
			float result=def;
			if(i>start)
				result=float.Parse(s.Substring(start,i-start),NumberStyles.Float,CultureInfo.InvariantCulture);
			SkipSeparators(s,ref i);
			return result;
		}

		private static void SkipSeparators(string s,ref int i)
		{
			while(i<s.Length && (Char.IsWhiteSpace(s[i]) || s[i]==','))
				i++;
		}

		public static string PointToString(PointF p)
		{
			return p.X.ToString(CultureInfo.InvariantCulture)+","+p.Y.ToString(CultureInfo.InvariantCulture);
		}
	}
}
