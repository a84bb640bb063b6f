/*
 * Converts between Base64 strings and raw bytes; the text variants pass strings through the
 * platform default encoding in both directions, so decoding text only matches what was encoded
 * under the same encoding.
 */
using System;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace CoreSYS.Base64
{
  public static class Base64Op
  {
    public static byte[] 解码(string Base64Text)
    {
      return Convert.FromBase64String(Base64Text);
    }

    public static string 解码Text(string Base64Text)
    {
      // Convert.FromBase64String throws FormatException when the input is not valid Base64.
      byte[] bytes = Convert.FromBase64String(Base64Text);
      return System.Text.Encoding.Default.GetString(bytes);
    }

    public static string 编码(byte[] bytes)
    {
      return Convert.ToBase64String(bytes);
    }

    public static string 编码Text(string text)
    {
      byte[] bytes = System.Text.Encoding.Default.GetBytes(text);
      return Convert.ToBase64String(bytes);
    }

  }
}
