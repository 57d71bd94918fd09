using System;

/// <summary>
/// Members have no explicit values, so each value follows declaration order. Inserting a member
/// shifts the values of every member after it.
/// </summary>
[Serializable]
[SmartAssembly.Attributes.DoNotPruneType]
public enum EntityParameterType
{
	/// <summary>
	/// Integer
	/// </summary>
	Int,
	/// <summary>
	/// Double
	/// </summary>
	Double,
	/// <summary>
	/// Text or string
	/// </summary>
	Text,
	/// <summary>
	/// Boolean
	/// </summary>
	Boolean,
	/// <summary>
	/// List of doubles
	/// </summary>
	DoubleList,
	/// <summary>
	/// List of strings
	/// </summary>
	TextList
}
