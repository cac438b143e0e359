using System;

/// <summary>
/// None is 0, so a freshly created value reports no type until one is set.
/// </summary>
public enum JsonType {
    None,

    Object,//is'Object'
    Array,

    String,

    Int,//is'Int'
    Long,
    Double,

    Boolean
}
