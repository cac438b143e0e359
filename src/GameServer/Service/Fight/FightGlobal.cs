/*
 * Does stat arithmetic for fight data and provides byte serialization helpers. AddAttribute,
 * AddAttributePercent and AddOddsAttribute each change the first Base_Attribute passed in.
 * StatisticsFC reads a finished block and weights it through Attribute2FC. ObjectToByte and
 * ByteToObject wrap BetterSerialize, so ObjectClone can copy an object by serializing and
 * deserializing it.
 */
using System;
using GameServer.BaseModel;
using GameLib.BetterSerialize;
using GameServer.ShareModel;

namespace GameServer.Service.Fight
{
    public static class FightGlobal
    {
        /// <summary>
        /// Adds a flat amount to the one stat picked by attributeType, and a negative value lowers
        /// it. A type outside the eight handled ones is written to the console and changes nothing.
        /// </summary>
        public static void AddAttribute(Base_Attribute base_attribute, AttributeType attributeType, int value)
        {
            switch (attributeType)
            {
                case AttributeType.HP:
                    base_attribute.ba_HP += value;
                    break;
                case AttributeType.ATC:
                    base_attribute.ba_ATC += value;
                    break;
                case AttributeType.INP:
                    base_attribute.ba_INP += value;
                    break;
                case AttributeType.DEF:
                    base_attribute.ba_DEF += value;
                    break;
                case AttributeType.HIT:
                    base_attribute.ba_HIT += value;
                    break;
                case AttributeType.AGL:
                    base_attribute.ba_AGL += value;
                    break;
                case AttributeType.CRI:
                    base_attribute.ba_CRI += value;
                    break;
                case AttributeType.TGN:
                    base_attribute.ba_TGN += value;
                    break;
                default:
                    Console.WriteLine("属性类型出错，be_id:" + attributeType);
                    break;
            }
        }

        /// <summary>
        /// value is a percent of the matching stat in source_base_attribute, computed in double and
        /// truncated toward zero. Source HP 1234 with value 15 gives 12.34*15=185.1, so 185 is
        /// added; with value -15 it gives -185.1, so -185 is added. Only the stat named by
        /// attributeType changes.
        /// </summary>
        public static void AddAttributePercent(Base_Attribute base_attribute, Base_Attribute  source_base_attribute, AttributeType attributeType, int value)
        {
            switch (attributeType)
            {
                case AttributeType.HP:
                    base_attribute.ba_HP +=(int)((source_base_attribute.ba_HP / 100d) * value);
                    break;
                case AttributeType.ATC:
                    base_attribute.ba_ATC += (int)((source_base_attribute.ba_ATC / 100d) * value); 
                    break;
                case AttributeType.INP:
                    base_attribute.ba_INP += (int)((source_base_attribute.ba_INP / 100d) * value); 
                    break;
                case AttributeType.DEF:
                    base_attribute.ba_DEF += (int)((source_base_attribute.ba_DEF / 100d) * value); 
                    break;
                case AttributeType.HIT:
                    base_attribute.ba_HIT += (int)((source_base_attribute.ba_HIT / 100d) * value); 
                    break;
                case AttributeType.AGL:
                    base_attribute.ba_AGL += (int)((source_base_attribute.ba_AGL / 100d) * value); 
                    break;
                case AttributeType.CRI:
                    base_attribute.ba_CRI += (int)((source_base_attribute.ba_CRI / 100d) * value); 
                    break;
                case AttributeType.TGN:
                    base_attribute.ba_TGN += (int)((source_base_attribute.ba_TGN / 100d) * value); 
                    break;
                default:
                    Console.WriteLine("属性类型出错，be_id:" + attributeType);
                    break;
            }
        }

        /// <summary>
        /// Combat power is the weighted sum of all eight stats. HP 1000, ATC 200, DEF 100, HIT 10,
        /// AGL 5 and the rest at 0 give 1000+200+100+20+10=1330.
        /// </summary>
        public static int StatisticsFC(Base_Attribute base_attribute)
        {
            int sub_FC = Attribute2FC(AttributeType.HP, base_attribute.ba_HP);
            sub_FC += Attribute2FC(AttributeType.ATC, base_attribute.ba_ATC);
            sub_FC += Attribute2FC(AttributeType.INP, base_attribute.ba_INP);
            sub_FC += Attribute2FC(AttributeType.DEF, base_attribute.ba_DEF);
            sub_FC += Attribute2FC(AttributeType.HIT, base_attribute.ba_HIT);
            sub_FC += Attribute2FC(AttributeType.AGL, base_attribute.ba_AGL);
            sub_FC += Attribute2FC(AttributeType.CRI, base_attribute.ba_CRI);
            sub_FC += Attribute2FC(AttributeType.TGN, base_attribute.ba_TGN);
            return sub_FC;
        }

        /// <summary>
        /// Adds source_base_attribute times odds into base_attribute for each stat, truncated. With
        /// odds 1 on a fresh Base_Attribute this makes a copy.
        /// </summary>
        public static void AddOddsAttribute(Base_Attribute base_attribute, Base_Attribute source_base_attribute,float odds)
        {
            // Each product is taken in float and then truncated, so odds 0.5 on ATC 155 adds 77.
            base_attribute.ba_HP += (int)(source_base_attribute.ba_HP * odds);
            base_attribute.ba_ATC += (int)(source_base_attribute.ba_ATC * odds);
            base_attribute.ba_DEF += (int)(source_base_attribute.ba_DEF * odds);
            base_attribute.ba_AGL += (int)(source_base_attribute.ba_AGL * odds);
            base_attribute.ba_CRI += (int)(source_base_attribute.ba_CRI * odds);
            base_attribute.ba_HIT += (int)(source_base_attribute.ba_HIT * odds);
            base_attribute.ba_INP += (int)(source_base_attribute.ba_INP * odds);
            base_attribute.ba_TGN += (int)(source_base_attribute.ba_TGN * odds);
        }

        /// <summary>
        /// HP, ATC, INP and DEF count once, and HIT, AGL, CRI and TGN count twice; an unknown type
        /// is worth 0.
        /// </summary>
        public static int Attribute2FC(AttributeType type, int value)
        {
            switch (type)
            {
                case AttributeType.HP: return value;
                case AttributeType.ATC: return value;
                case AttributeType.INP: return value;
                case AttributeType.DEF: return value;
                case AttributeType.HIT: return value * 2;
                case AttributeType.AGL: return value * 2;
                case AttributeType.CRI: return value * 2;
                case AttributeType.TGN: return value * 2;
                default: return 0;
            }
        }

        /// <summary>
        /// Reads a T starting at offset 0 of bytes and discards the byte count the reader reports.
        /// </summary>
        public static T ByteToObject<T>(byte[] bytes)
        {
            int size = 0;
            return Serialization.DeserializeFrom<T>(bytes, 0,out size);
        }

        /// <summary>
        /// SerializeTo starts from a null buffer passed by ref and returns the number of bytes
        /// written. Resizing to that count makes the returned array hold exactly those bytes.
        /// </summary>
        public static byte[] ObjectToByte(object obj)
        {
            byte[] bytes = null;
            int count = Serialization.SerializeTo(obj, ref bytes, 0);
            Array.Resize(ref bytes, count);
            return bytes;
        }

        /// <summary>
        /// The result is whatever ByteToObject rebuilds from ObjectToByte's output, so only what
        /// the serializer writes for T carries over, and T must be a type the serializer can
        /// handle.
        /// </summary>
        public static T ObjectClone<T>(T obj)
        {
            return FightGlobal.ByteToObject<T>(FightGlobal.ObjectToByte(obj));
        }
    }
}
