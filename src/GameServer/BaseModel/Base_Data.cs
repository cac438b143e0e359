/*
 * Holds one generic data row keyed by id and type, with an optional integer and a string value,
 * registered with the serializer on first use.
 */
using System; 
using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    public class Base_Data
    {
		public Base_Data() 
		{
		}
		static Base_Data()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Data>(); 
		}

		public int bd_id { get; set; }

		public int bd_type { get; set; }

		/// <summary>
		/// Nullable, so a row can carry only the string value and no integer.
		/// </summary>
		public Nullable<int> bd_value { get; set; }

		public string bd_str_value { get; set; }

		public string bd_desc { get; set; }
	}
}
