using System;

/// <summary>
/// Limits a float field to [min, max] in the inspector (Unity's PropertyAttribute is not needed here).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MyRangeAttribute : Attribute
{
	public readonly float min;
	public readonly float max;

	public MyRangeAttribute(float min, float max)
	{
		this.min = min;
		this.max = max;
	}
}
