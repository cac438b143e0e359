using System;

/// <summary>
/// Values start at Char.MaxValue + 1 (65536). A single character can then stand for its own token
/// as its char code, and no named token can equal any char.
/// </summary>
internal enum ParserToken {
    // Lexical tokens
    None       = System.Char.MaxValue + 1,
    /// <summary>
    /// From here the values keep counting up from None, so named tokens all stay above the char
    /// range.
    /// </summary>
    Number,
    True,
    False,
    Null,
    CharSeq,
    // Single char
    Char,
    // Parser Rules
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
    // End of input
    End,
    // The empty rule
    Epsilon
}
