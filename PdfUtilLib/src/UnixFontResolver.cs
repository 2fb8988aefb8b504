using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace PdfUtilLib;

/// <summary>
/// Off Windows PDFsharp finds no fonts by itself: this resolver serves the TrueType files installed
/// under /usr/share/fonts, the one whose file name matches the family, else DejaVu Sans, which holds
/// Cyrillic.
/// </summary>
internal class UnixFontResolver : IFontResolver
{
    private static readonly string[] Files = Directory.Exists("/usr/share/fonts")
        ? Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories)
        : Array.Empty<string>();

    public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
    {
        var style = (bold ? "Bold" : "") + (italic ? "Oblique" : "");
        string Find(string family) => Files.FirstOrDefault(f =>
            Path.GetFileNameWithoutExtension(f).Equals(style == "" ? family : family + "-" + style, StringComparison.OrdinalIgnoreCase));
        var file = Find(familyName.Replace(" ", "")) ?? Find("DejaVuSans") ?? Files.First();
        return new FontResolverInfo(file);
    }

    public byte[] GetFont(string faceName) => File.ReadAllBytes(faceName);
}
