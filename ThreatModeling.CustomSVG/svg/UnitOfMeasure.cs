using System;
using System.Globalization;

namespace ThreatModeling.CustomSVG.svg
{
	///<summary>A length with its unit, e.g. "10", "2.5cm" or "50%".</summary>
	public class UnitOfMeasure
	{
		private float _Measure;
		private UnitType _UnitType;

		public UnitOfMeasure(float measure,UnitType unitType)
		{
			_Measure=measure;
			_UnitType=unitType;
		}

		public float Measure
		{
			get { return _Measure; }
			set { _Measure=value; }
		}

		public UnitType UnitType
		{
			get { return _UnitType; }
		}

		/// <summary>Null or blank text gives null; a number without a unit is in pixels.</summary>
		public static UnitOfMeasure Parse(string s)
		{
			if(s==null || s.Trim().Length==0)
				return null;
			s=s.Trim();
			int i=s.Length;
			while(i>0 && (Char.IsLetter(s[i-1]) || s[i-1]=='%'))
				i--;
			string unit=s.Substring(i);
			UnitType t=UnitType.px;
			if(unit=="%")
				t=UnitType.percent;
			else if(unit.Length>0)
				t=(UnitType)Enum.Parse(typeof(UnitType),unit);
			return new UnitOfMeasure(float.Parse(s.Substring(0,i),CultureInfo.InvariantCulture),t);
		}

		/// <summary>Null gives null, so the attribute is left out; pixels are written without a unit.</summary>
		public static string ToString(UnitOfMeasure u)
		{
			if(u==null)
				return null;
			string m=u.Measure.ToString(CultureInfo.InvariantCulture);
			if(u.UnitType==UnitType.px)
				return m;
			if(u.UnitType==UnitType.percent)
				return m+"%";
			return m+u.UnitType.ToString();
		}
	}
}
