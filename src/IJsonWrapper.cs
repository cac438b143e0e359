/*
 * Contract for a LitJson value node that acts as a list, a dictionary and an ordered dictionary at
 * once. It offers Is* kind tests, typed getters and setters, a JsonType get and set, and JSON
 * output either as a string or through a JsonWriter.
 */
using System.Collections;
using System.Collections.Specialized;
using LitJson;


public interface IJsonWrapper : IList, ICollection, 
                                IDictionary, IEnumerable, IOrderedDictionary
{
	bool IsArray      { get; }
	bool IsBoolean    { get; }
	bool IsDouble     { get; }
	bool IsInt        { get; }
	bool IsLong       { get; }
	bool IsObject     { get; }
	bool IsString     { get; }

	bool   GetBoolean  ();
	double GetDouble   ();
	int    GetInt      ();
	JsonType GetJsonType ();
	long   GetLong     ();
	string GetString   ();

	void SetBoolean  (bool val);
	void SetDouble   (double val);
	void SetInt      (int val);
	void SetJsonType (JsonType type);
	void SetLong     (long val);
	void SetString   (string val);

	string ToJson ();
	void   ToJson (JsonWriter writer);
}
