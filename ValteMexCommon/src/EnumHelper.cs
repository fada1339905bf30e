using System;

namespace ValteMex.Common
{
    public static class EnumHelper
    {
        /// <summary>
        /// Parses a member name (any letter case) or a number into the enum.
        /// </summary>
        public static T ParseEnum<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
