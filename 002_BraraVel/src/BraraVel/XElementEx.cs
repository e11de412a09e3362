/*
 * Extension methods that read XML attribute values and fall back to a default when the attribute
 * is missing. The by-path variant first walks child elements named in a dot-separated path.
 */
using System.Xml.Linq;

namespace BraraVel {

  public static class XElementEx {
    public static string GetAttr(this XElement Element, string AttrName, string DefaultValue) {
      XAttribute Attr = Element.Attribute(AttrName);
      if (Attr != null) {
        return Attr.Value;
      } else {
        //По умолчанию 
        return DefaultValue;
      }
    }

    public static string GetAttr(this XElement Element, string AttrName) {
      // A missing attribute gives an empty string.
      return Element.GetAttr(AttrName, "");
    }

    public static string GetAttrByPath(this XElement Element, string AttrPath, string DefaultValue) {
      if (Element != null) {
        // For "a.b.c" the loop steps to the first child "a", then its first child "b", and finally
        // reads attribute "c" of "b". A path with no dot reads the attribute directly on Element.
        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\.");
        string[] PropPath = r.Split(AttrPath);
        XElement CurrentNode = Element;
        for (int i = 0; i < PropPath.Length - 1; i++) {
          CurrentNode = CurrentNode.Element(PropPath[i]);
          // Any missing step in the path ends the walk with the default.
          if (CurrentNode == null) return DefaultValue;
        }
        string PropName = PropPath[PropPath.Length - 1];
        XAttribute PropAttr = CurrentNode.Attribute(PropName);
        if (PropAttr != null) { 
          return PropAttr.Value;
        }
      }
      //Вернуть значение по умолчанию
      return DefaultValue;
    }

    public static string GetAttrByPath(this XElement Element, string AttrPath) {
      return Element.GetAttrByPath(AttrPath, "");
    }
  }
}
