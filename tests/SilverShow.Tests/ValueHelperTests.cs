/*
 * Exercises the small helpers the reader builds on: string parsers, colour conversion,
 * key-to-value converters, attribute lookup by path, command flag checks, CopyStream and FixPath.
 * Each test pairs a good input with inputs that must fall back to the given default.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using BraraVel;
using SlideShowProject;
using Xunit;

namespace SilverShow.Tests {
  public class ValueHelperTests {
    [Fact]
    public void ParsersReadNumbersSizesColoursAndSets() {
      CultureInfo Culture = CultureInfo.CurrentCulture;
      try {
        // Under German formatting the comma is the decimal separator, yet "1.5" still parses as
        // 1.5, so parsing does not follow the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal(1.5, Parsers.ParseDouble("1.5", 0));
      } finally {
        CultureInfo.CurrentCulture = Culture;
      }
      Assert.Equal(7, Parsers.ParseDouble("seven", 7));
      // A third part makes the whole size fall back, but in "640;tall" only the bad height takes
      // the default.
      Assert.Equal(new Size(1, 2), Parsers.ParseSize("640;480;1", new Size(1, 2)));
      Assert.Equal(new Size(640, 2), Parsers.ParseSize("640;tall", new Size(1, 2)));
      Assert.Equal(Color.FromArgb(0x80, 0xFF, 0x10, 0x00), Parsers.ParseColor("#80FF1000", Colors.Black));
      Assert.Equal(Colors.Blue, Parsers.ParseColor("#80FF", Colors.Blue));
      // The brackets are stripped, and the empty entry between two commas is dropped.
      Assert.Equal(new[] { "fsBold", "fsItalic" }, Parsers.ParseSet("[fsBold,,fsItalic]"));
    }

    [Fact]
    public void ColourConversionRoundTrips() {
      Color Color = ColorUtils.Uint32ToWPFColor(0x80FF1020);
      Assert.Equal(Color.FromArgb(0x80, 0xFF, 0x10, 0x20), Color);
      Assert.Equal(0x80FF1020u, ColorUtils.WPFColorToUInt32(Color));
    }

    [Fact]
    public void ConvertersFallBackForUnknownKeys() {
      Assert.True(TypeConverters.BoolStringConverter.Convert("True", false));
      // Keys must match exactly, so "true" is not "True" and gets the fallback.
      Assert.False(TypeConverters.BoolStringConverter.Convert("true", false));
      Assert.Equal(3, new TypeConverter<string, int>() { { "one", 1 } }.Convert("two", 3));
    }

    [Fact]
    public void AttributePathsFallBackWhenAnythingIsMissing() {
      XElement Element = XElement.Parse("<Props><Font Name=\"Arial\"/></Props>");
      Assert.Equal("Arial", Element.GetAttrByPath("Font.Name", "x"));
      // The path is element names followed by an attribute. A missing element, a missing attribute
      // or a null element all yield the fallback.
      Assert.Equal("x", Element.GetAttrByPath("Shape.Name", "x"));
      Assert.Equal("x", Element.GetAttrByPath("Font.Height", "x"));
      Assert.Equal("x", ((XElement)null).GetAttrByPath("Font.Name", "x"));
    }

    [Fact]
    public void CommandFlagsNeedEveryQueriedBit() {
      var Commands = FullScreenCommands.fcNext | FullScreenCommands.fcPause;
      // Every queried bit must be set, and fcPrev is missing from the second query.
      Assert.True(FullScreenCommandsHelper.HasFlag(Commands, FullScreenCommands.fcNext | FullScreenCommands.fcPause));
      Assert.False(FullScreenCommandsHelper.HasFlag(Commands, FullScreenCommands.fcNext | FullScreenCommands.fcPrev));
    }

    [Fact]
    public void StreamsCopyAcrossBuffersAndPathsUseSlashes() {
      byte[] Bytes = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
      var Target = new MemoryStream();
      Utils.CopyStream(new MemoryStream(Bytes), Target);
      Assert.Equal(Bytes, Target.ToArray());
      Assert.Equal("a/b/c.jpg", Utils.FixPath("a\\b\\c.jpg"));
      Assert.Equal("a/b/c.jpg", BraraVel.Utils.FixPath("a\\b/c.jpg"));
    }
  }
}
