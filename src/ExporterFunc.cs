/*
 * Callbacks that write one value through a JsonWriter, untyped or typed.
 */
using LitJson;
internal delegate void ExporterFunc (object obj, JsonWriter writer);
public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
