/*
 * Kinds of token a JSON reader yields, plus a typed delegate converting a TJson input into a
 * TValue.
 */
using System;


namespace LitJson
{
    public enum JsonToken
    {
        None,

        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
}
