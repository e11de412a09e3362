/*
 * Maps values of one type to another through a dictionary and returns a given default for unknown
 * keys. A shared instance maps the strings "True" and "False" to booleans.
 */
using System.Collections.Generic;

namespace BraraVel {
  public class TypeConverter<T1, T2>: Dictionary<T1, T2> {
    public T2 Convert(T1 Type1Value, T2 DefaultValue) {
      T2 Result;
      if (!TryGetValue(Type1Value, out Result)) {
        Result = DefaultValue;
      }
      return Result;
    }
  }

  public static class TypeConverters {
    public static TypeConverter<string, bool> BoolStringConverter = new TypeConverter<string, bool>();

    static TypeConverters() {
      // Keys are matched case-sensitively, so "true" is not found and gives the default.
      BoolStringConverter.Add("False", false);
      BoolStringConverter.Add("True", true);
    }
  }
}
