/*
 * Non-generic conversion from an input value to an imported object.
 */
namespace LitJson
{
    internal delegate object ImporterFunc(object input);
}
