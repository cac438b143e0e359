/// <summary>
/// Delegate that produces an IJsonWrapper and takes no arguments.
/// </summary>
public delegate IJsonWrapper WrapperFactory ();
