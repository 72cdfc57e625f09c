/*
 * Kinds of position inside JSON: within an array or object, at a property, or a value.
 */
namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
