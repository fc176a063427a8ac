/*
 * Grammar symbols for the JSON parser. Numbering starts just above Char.MaxValue, so no symbol
 * collides with a character code used as a token.
 */
using System;


namespace LitJson
{
    internal enum ParserToken
    {
        None           = System.Char.MaxValue + 1,
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,
        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,
        End,
        Epsilon
    }
}
