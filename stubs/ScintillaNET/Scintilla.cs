// Stand-in for the ScintillaNET editor control (the package is not served here): a RichTextBox
// with the members Install Designer calls. A lexer set on it colours line comments, strings,
// keywords, variables and directives with the matching entry of Styles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ScintillaNET
{
    public enum WrapMode { None, Word }

    public enum IndentView { None, Real, LookForward, LookBoth }

    public enum Lexer { Null, Nsis, Pascal }

    public class Style
    {
        public const int Default = 32;
        public Color ForeColor = Color.Black;
        public Color BackColor = Color.White;
        public bool Bold;
        public bool Italic;
    }

    public class Margin
    {
        public int Width { get; set; }
    }

    public class MarginCollection
    {
        readonly Margin[] _margins = { new Margin(), new Margin(), new Margin(), new Margin(), new Margin() };
        public Margin this[int index] { get { return _margins[index]; } }
    }

    public class LineCollection
    {
        readonly Scintilla _owner;
        public LineCollection(Scintilla owner) { _owner = owner; }
        public int Count { get { return _owner.GetLineCount(); } }
    }

    public class Scintilla : RichTextBox
    {
        /// <summary>Style numbers the lexer gives each kind of text.</summary>
        public const int StyleComment = 1, StyleString = 2, StyleKeyword = 3, StyleVariable = 4, StyleDirective = 5;

        readonly Style[] _styles = new Style[256];
        readonly HashSet<string> _keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        bool _colouring;

        public Scintilla()
        {
            for (int i = 0; i < _styles.Length; i++)
                _styles[i] = new Style();
            Font = new Font(FontFamily.GenericMonospace, 9f);
            DetectUrls = false;
            WordWrap = false;
            ScrollBars = RichTextBoxScrollBars.Both;
            Lines = new LineCollection(this);
            Margins = new MarginCollection();
        }

        /// <summary>
        /// Mono's RichTextBox fails when its text is replaced while it has the focus, a selection
        /// and a scrolled view, so the selection goes first.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set { Select(0, 0); base.Text = value; }
        }

        public new LineCollection Lines { get; private set; }

        public MarginCollection Margins { get; private set; }

        public Style[] Styles { get { return _styles; } }

        public IndentView IndentationGuides { get; set; }

        public WrapMode WrapMode
        {
            get { return WordWrap ? WrapMode.Word : WrapMode.None; }
            set { WordWrap = value != WrapMode.None; }
        }

        Lexer _lexer;
        public Lexer Lexer
        {
            get { return _lexer; }
            set { _lexer = value; Colourise(); }
        }

        public void SetKeywords(int set, string keywords)
        {
            _keywords.Clear();
            foreach (string word in (keywords ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                _keywords.Add(word);
            Colourise();
        }

        public void StyleClearAll()
        {
            for (int i = 0; i < _styles.Length; i++)
            {
                if (i == Style.Default) continue;
                _styles[i].ForeColor = _styles[Style.Default].ForeColor;
                _styles[i].BackColor = _styles[Style.Default].BackColor;
                _styles[i].Bold = _styles[Style.Default].Bold;
                _styles[i].Italic = _styles[Style.Default].Italic;
            }
        }

        public int TextWidth(int style, string text)
        {
            return TextRenderer.MeasureText(text, Font).Width;
        }

        internal int GetLineCount()
        {
            return base.Lines.Length == 0 ? 1 : base.Lines.Length;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Colourise();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (_colouring)
                return;
            Colourise();
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Gives every character the style of the kind of text it belongs to, by writing the text
        /// again as RTF with those colours (selecting each piece would scroll the control).
        /// </summary>
        public void Colourise()
        {
            if (_colouring)
                return;
            _colouring = true;
            bool readOnly = ReadOnly;
            try
            {
                string text = Text.Replace("\r\n", "\n");
                int[] styles = new int[text.Length];
                if (_lexer != Lexer.Null)
                {
                    int pos = 0;
                    foreach (string line in text.Split('\n'))
                    {
                        ColouriseLine(line, pos, styles);
                        pos += line.Length + 1;
                    }
                }
                ReadOnly = false;
                Rtf = ToRtf(text, styles);
            }
            finally
            {
                ReadOnly = readOnly;
                _colouring = false;
            }
        }

        void ColouriseLine(string line, int offset, int[] styles)
        {
            int i = 0;
            while (i < line.Length)
            {
                char c = line[i];
                if (c == ';' || (c == '#' && _lexer == Lexer.Nsis) || (c == '/' && i + 1 < line.Length && line[i + 1] == '/'))
                {
                    Apply(styles, offset + i, line.Length - i, StyleComment);
                    return;
                }
                if (c == '"' || c == '\'')
                {
                    int end = line.IndexOf(c, i + 1);
                    end = end < 0 ? line.Length : end + 1;
                    Apply(styles, offset + i, end - i, StyleString);
                    i = end;
                    continue;
                }
                if (c == '!' || (c == '#' && _lexer == Lexer.Pascal) || (c == '$' && _lexer == Lexer.Nsis) || (c == '[' && _lexer == Lexer.Pascal && line.TrimStart().StartsWith("[")))
                {
                    int end = i + 1;
                    while (end < line.Length && (char.IsLetterOrDigit(line[end]) || line[end] == '_' || line[end] == '{' || line[end] == '}' || line[end] == ']'))
                        end++;
                    Apply(styles, offset + i, end - i, c == '$' ? StyleVariable : StyleDirective);
                    i = end;
                    continue;
                }
                if (char.IsLetter(c) || c == '_')
                {
                    int end = i;
                    while (end < line.Length && (char.IsLetterOrDigit(line[end]) || line[end] == '_' || line[end] == ':' || line[end] == '.'))
                        end++;
                    if (_keywords.Contains(line.Substring(i, end - i).TrimEnd(':', '.')))
                        Apply(styles, offset + i, end - i, StyleKeyword);
                    i = end;
                    continue;
                }
                i++;
            }
        }

        static void Apply(int[] styles, int start, int length, int style)
        {
            for (int i = start; i < start + length && i < styles.Length; i++)
                styles[i] = style;
        }

        string ToRtf(string text, int[] styles)
        {
            StringBuilder rtf = new StringBuilder();
            rtf.Append("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fmodern ").Append(Font.Name).Append(";}}{\\colortbl ;");
            for (int i = 0; i <= StyleDirective; i++)
                rtf.AppendFormat("\\red{0}\\green{1}\\blue{2};", _styles[i].ForeColor.R, _styles[i].ForeColor.G, _styles[i].ForeColor.B);
            rtf.Append("}\\f0\\fs").Append((int)Math.Round(Font.SizeInPoints * 2)).Append(' ');

            int current = -1;
            for (int i = 0; i < text.Length; i++)
            {
                if (styles[i] != current)
                {
                    current = styles[i];
                    rtf.Append("\\cf").Append(current + 1).Append(_styles[current].Bold ? "\\b " : "\\b0 ");
                }
                char c = text[i];
                if (c == '\n')
                    rtf.Append("\\par\n");
                else if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c > 127)
                    rtf.Append("\\u").Append((int)c).Append('?');
                else
                    rtf.Append(c);
            }
            return rtf.Append('}').ToString();
        }
    }
}
