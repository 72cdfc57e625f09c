/*
 * Callbacks that write a value through a JsonWriter; the generic form receives it already typed.
 */
namespace LitJson
{
	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
