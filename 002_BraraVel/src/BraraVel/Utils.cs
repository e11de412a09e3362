/*
 * Shared helpers: a US-culture format provider, one shared random generator with a range helper,
 * backslash-to-slash path normalising, and stream copying in fixed chunks.
 */
using System;

namespace BraraVel {
  //Класс предназначен для хранения различных процедур и функций, не принадлежащих другим модулям
  public static class Utils {
    public static System.IFormatProvider UsCultureFormatter = new System.Globalization.CultureInfo("en-US");
    public static Random RandomGen = new Random();

    public static double RandomFromRange(double Start, double End) {
      // The result lies in [Start, End), because NextDouble returns values in [0, 1). For example,
      // Start 2, End 4 and a draw of 0.25 give 2.5.
      return Start + (End - Start) * RandomGen.NextDouble();
    }

    public static string FixPath(string Path) {
      // "img\a.jpg" becomes "img/a.jpg", so the path can be used as a relative URI.
      return Path.Replace('\\', '/');
    }
  }
}

namespace SilverShow {
  internal static class Utils {
    public static string FixPath(string Path) {
      return Path.Replace('\\', '/');
    }

    public static void CopyStream(System.IO.Stream source, System.IO.Stream target) {
      const int BufSize = 0x1000; // (4Kb)
      byte[] buf = new byte[BufSize];
      int bytesRead = 0;
      // The loop stops when Read returns 0. Only bytesRead bytes are written, because the last
      // chunk may be shorter. Neither stream is rewound or closed.
      while ((bytesRead = source.Read(buf, 0, BufSize)) > 0) {
        target.Write(buf, 0, bytesRead);
      }
    }
  }
}
