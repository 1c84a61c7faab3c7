/*
 * Property-grid converters that show an object's properties expanded and in a fixed order. The
 * abstract base sorts the property list by the names a subclass returns from Ordering. The threat
 * model summary converter lists Name, Description, Product and Owner first.
 */
using System;
using System.ComponentModel;

using ThreatModeling;
using ThreatModeling.Info;

namespace ThreatModeling
{
	namespace TypeConverters
	{
		// ************************************************************
		// ******************* OrderedExpandableTypeConverter *********
		// ************************************************************
		internal abstract class OrderedExpandableTypeConverter : ExpandableObjectConverter
		{
			public abstract string[] Ordering
			{
				get;
			}	

			public override System.ComponentModel.PropertyDescriptorCollection  GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attrs)
			{
				// PropertyDescriptorCollection.Sort puts the named properties first, in the given
				// order, followed by the remaining ones in alphabetical order.
				return base.GetProperties(context,value, attrs).Sort(Ordering);
			}					
		}

		// ************************************************************
		// ******************* ThreatModelTypeConverter ***************
		// ************************************************************
		internal class ThreatModelSummaryTypeConverter : OrderedExpandableTypeConverter
		{
			public override string[] Ordering
			{
				get
				{
					return new string[] {
										  "Name",
										  "Description",
										  "Product",
										  "Owner"
									    };
				}
			}

			public ThreatModelSummaryTypeConverter()
			{
			}
		}
	} // End namespace TypeConverters
}
