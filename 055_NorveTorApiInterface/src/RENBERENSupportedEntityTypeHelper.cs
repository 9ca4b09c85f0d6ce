/*
 * Converts a supported entity type to text: the DescriptionAttribute on the enum member when
 * present, otherwise the member's own name.
 */
using System;
using System.ComponentModel;

namespace NorveTor.ApiInterface
{
   public class RENBERENSupportedEntityTypeHelper
   {
      public static string GetEntityTypeString(RENBERENSupportedEntityType value)
      {
         System.Reflection.FieldInfo info = value.GetType().GetField(value.ToString());
         DescriptionAttribute attribute = Attribute.GetCustomAttribute(info, typeof(DescriptionAttribute)) as DescriptionAttribute;
         if (attribute != null)
            return attribute.Description;
         else
            return value.ToString();
      }
   }
}
