/*
 * Non-generic callback that writes any object to a JsonWriter.
 */
namespace LitJson
{
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
}
