/// <summary>
/// Converters from a parsed JSON input to a value, untyped or typed.
/// </summary>
internal delegate object ImporterFunc (object input);
public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
