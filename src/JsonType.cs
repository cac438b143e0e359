/*
 * Kinds of value a JSON node holds: containers, strings, numbers and booleans.
 */
using System;

public enum JsonType {
    None,

    Object,
    Array,

    String,

    Int,
    Long,
    Double,

    Boolean
}
