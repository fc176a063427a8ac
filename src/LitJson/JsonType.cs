/*
 * Kinds a JSON value can have, with None as the first and default member.
 */
using System;


namespace LitJson
{
    public enum JsonType
    {
        None,

        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }
}
