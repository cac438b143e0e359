/*
 * Returns the text of a Getway member's DescriptionAttribute, found by reflection.
 */
using System;
using System.ComponentModel;

namespace GameServer.ServiceLog
{
    public static class Extension
    {
        /// <summary>
        /// 枚举扩展函数，获取Description 的值
        /// </summary>
        public static string ToDescription(this Getway getway)
        {
            System.Type t = typeof(Getway);
            System.Reflection.FieldInfo fi = t.GetField(getway.ToString());
            // Indexing [0] needs the member to carry at least one DescriptionAttribute. The
            // fallback returns the enum's type name, not the member name.
            DescriptionAttribute ea = fi.GetCustomAttributes(typeof(DescriptionAttribute), true)[0] as DescriptionAttribute;
            if (ea != null)
                return ea.Description;
            return t.ToString();
        }
    }
}
