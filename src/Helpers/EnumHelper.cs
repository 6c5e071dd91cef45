/*
 * Reads attributes off enum members through reflection: a ResourceKeyAttribute key and a
 * DescriptionAttribute text. Both can be looked up from an enum value or from an int plus the enum
 * type. GetEnums walks every value of an enum type and combines the description, the numeric
 * value, the resource key and its localized string from MultiLangGloble into one EnumModel per
 * value.
 */
using System;
using System.Collections.Generic;
using IXVEVAN.Models;
using System.Reflection;
using System.ComponentModel;
using IXVEVAN.Exceptions;
using IXVEVAN.Attributes;
using IXVEVAN.MultiLang;

namespace IXVEVAN.Helpers
{
    /// <summary>
    /// 枚举辅助类
    /// </summary>
    public class EnumHelper
    {
        /// <summary>
        /// 获取枚举资源键
        /// </summary>
        public static string GetEnumResourceKey(System.Enum enumValue)
        {
            string value = enumValue.ToString();
            // GetField finds nothing when ToString is not a single member name. That happens with
            // an undefined value such as "5" or a combined flags value such as "A, B", and in that
            // case "" is returned.
            FieldInfo field = enumValue.GetType().GetField(value);

            if (field == null)
                return "";
            // The second argument is true, so the attribute is also searched for through
            // inheritance.
            object[] objs = field.GetCustomAttributes(typeof(ResourceKeyAttribute), true);   //获取资源键属性

            if (objs == null || objs.Length == 0)    //当资源键属性没有时，返回空字符串
                return "";
            ResourceKeyAttribute resourceKeyAttribute = (ResourceKeyAttribute)objs[0];
            return resourceKeyAttribute.ResourceKey;
        }

        /// <summary>
        /// 获取枚举资源键
        /// </summary>
        public static string GetEnumResourceKeyByValue(int value, System.Type enumType)
        {
            if (!enumType.IsEnum)
                throw new CustomException(MultiLangGloble.GetString("Exception_Message_NotEnum"));
            // Enum.Parse accepts any numeric string, even one that matches no member. Such a value
            // then reaches GetEnumResourceKey and yields "" there.
            Enum enumValue = Enum.Parse(enumType, value.ToString()) as Enum;
            return GetEnumResourceKey(enumValue);
        }

        /// <summary>
        /// 获取枚举描述
        /// </summary>
        public static string GetEnumDescription(System.Enum enumValue)
        {
            string value = enumValue.ToString();
            System.Reflection.FieldInfo field = enumValue.GetType().GetField(value);

            if (field == null)
                return "";
            // The second argument is false, so only attributes declared directly on the field
            // count.
            object[] objs = field.GetCustomAttributes(typeof(DescriptionAttribute), false);   //获取描述属性

            // Falls back to the member name, so a member without a Description still shows
            // readable text. An undefined numeric value does not get here; it returns "" earlier.
            if (objs == null || objs.Length == 0)    //当描述属性没有时，直接返回名称
                return value;
            DescriptionAttribute descriptionAttribute = (DescriptionAttribute)objs[0];
            return descriptionAttribute.Description;
        }

        /// <summary>
        /// 获取枚举描述
        /// </summary>
        public static string GetEnumDescriptionByValue(int value, System.Type enumType)
        {
            if (!enumType.IsEnum)
                throw new CustomException(MultiLangGloble.GetString("Exception_Message_NotEnum"));
            Enum enumValue = Enum.Parse(enumType, value.ToString()) as Enum;
            return GetEnumDescription(enumValue);
        }

        /// <summary>
        /// 获取枚举
        /// </summary>
        public static List<EnumModel> GetEnums(Type enumType)
        {
            if (!enumType.IsEnum)
                throw new CustomException(MultiLangGloble.GetString("Exception_Message_NotEnum"));

            Array e = enumType.GetEnumValues();
            List<EnumModel> lst = new List<EnumModel>();
            foreach (var i in e)
            {
                // Convert.ToInt32 throws OverflowException for enums whose underlying type holds
                // values beyond the int range.
                int val = Convert.ToInt32(i);
                string desc = GetEnumDescriptionByValue(val, enumType);
                string resx = GetEnumResourceKeyByValue(val, enumType);
                EnumModel model = new EnumModel()
                {
                    Text = desc,
                    Value = val,
                    ResourceKey = resx,
                    ResourceValue = string.IsNullOrEmpty(resx) ? "" : MultiLangGloble.GetString(resx)
                };
                lst.Add(model);
            }
            return lst;
        }
    }
}
