// Stand-in for NodeCanvas v1: the editor attributes tasks carry, written for this project.
using System;

namespace NodeCanvas
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CategoryAttribute : Attribute { public string category; public CategoryAttribute( string category ) { this.category = category; } }

	[AttributeUsage(AttributeTargets.Class)]
	public class NameAttribute : Attribute { public string name; public NameAttribute( string name ) { this.name = name; } }

	[AttributeUsage(AttributeTargets.Class)]
	public class DescriptionAttribute : Attribute { public string description; public DescriptionAttribute( string description ) { this.description = description; } }

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SliderFieldAttribute : Attribute
	{
		public float left, right;
		public SliderFieldAttribute( float left, float right ) { this.left = left; this.right = right; }
	}
}
