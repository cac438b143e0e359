/*
 * Kinds of token a JSON reader reports, from structure markers to scalars.
 */
using System;

public enum JsonToken {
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
