/*
 * Typed callback that writes a T to a JsonWriter.
 */
namespace LitJson
{
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

}
