// Stand-in for the VPKSoft.ScintillaLexers package (not served here): picks the language from a
// file's extension and applies that language's styles and keywords from a style-model file.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using ScintillaNET;

namespace VPKSoft.ScintillaLexers
{
    public static class ScintillaLexers
    {
        /// <summary>
        /// .nsi and .nsh take the NSIS styles, .iss the Inno Setup ones; any other extension
        /// returns false and leaves the editor plain.
        /// </summary>
        public static bool CreateLexerFromFile(Scintilla scintilla, string fileName, string configFile)
        {
            string lexerType;
            Lexer lexer;
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".nsi":
                case ".nsh":
                    lexerType = "nsis";
                    lexer = Lexer.Nsis;
                    break;
                case ".iss":
                    lexerType = "inno";
                    lexer = Lexer.Pascal;
                    break;
                default:
                    return false;
            }

            XmlDocument document = new XmlDocument();
            document.Load(configFile);
            XmlNode lexerNode = document.SelectSingleNode(string.Format("//LexerType[@name='{0}']", lexerType));
            if (lexerNode == null)
                return false;

            foreach (XmlNode node in lexerNode.SelectNodes("WordsStyle"))
            {
                int id = int.Parse(node.Attributes["styleID"].Value, CultureInfo.InvariantCulture);
                Style style = scintilla.Styles[id == 0 ? Style.Default : id];
                style.ForeColor = ParseColor(node.Attributes["fgColor"], style.ForeColor);
                style.BackColor = ParseColor(node.Attributes["bgColor"], style.BackColor);
                int fontStyle = node.Attributes["fontStyle"] == null ? 0 : int.Parse(node.Attributes["fontStyle"].Value, CultureInfo.InvariantCulture);
                style.Bold = (fontStyle & 1) != 0;
                style.Italic = (fontStyle & 2) != 0;
                if (id == 0)
                    scintilla.StyleClearAll();
                if (!string.IsNullOrWhiteSpace(node.InnerText))
                    scintilla.SetKeywords(0, node.InnerText);
            }

            scintilla.Lexer = lexer;
            return true;
        }

        static Color ParseColor(XmlAttribute attribute, Color fallback)
        {
            if (attribute == null)
                return fallback;
            return Color.FromArgb(int.Parse(attribute.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture) | unchecked((int)0xFF000000));
        }
    }
}
