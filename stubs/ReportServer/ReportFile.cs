// Stand-in for the report server that renders reports: the parser of its plain-text report files.
//
// REPORT FILE FORMAT (*.rpt, UTF-8, one item per line, read top to bottom)
//   # text                 a comment line (ignored)
//   (empty line)           an empty row: it takes a row's height and draws nothing
//   @title <text>          the report title (page header, token 5 title, group tree root)
//   @comment <text>        the report comment (token 5 comment)
//   @export <ext> <ext> ...    the export formats the report allows (token 5 items); without
//                          this row every format is allowed
//   @paper letter|a4       paper size, default letter (12240 x 15840 twips)
//   @orientation portrait|landscape   default portrait (landscape swaps width and height)
//   @margin <twips>        the same margin on all four sides, default 720 (half an inch)
//   @prompt <name> | <type> [range] [multi] | <label> | <default>; <default>; ...
//                          a prompt the viewer must answer before the report shows. <type> is
//                          string (11), number (6), currency (7), boolean (8), date (9), time (10)
//                          or datetime (15); "range" makes a range prompt, "multi" a multi-value
//                          prompt. Defaults are in the viewer's prompt syntax (e.g. 'North',
//                          42, true, DATE(2024,1,31), 1 to 10). Label and defaults may be empty.
//   @page                  a page break (the first page needs none; a page that is full also
//                          breaks by itself)
//   @group <level> <title> a group heading row, also a node of the group tree; levels start at 1
//                          and may rise by at most one from the heading before. "<level>*" marks
//                          the node as a drill-down (subreport) node, style 3.
//   @link <target> <text>  a hyperlink row. A target without "scheme:" names a file in the
//                          server's folder and becomes http://127.0.0.1:<port>/<target>.
//   @subreport <file> <text>   an on-demand subreport link row, drawn like a @link row. <file>
//                          names another .rpt file in the server's folder; a click opens it in a
//                          new tab titled <text>. Requests carrying subreport_ondemand=<file> are
//                          answered from that file instead of the report= one.
//   @line                  a horizontal rule row
//   \<text>                a text row that starts with '@', '#' or '\' (the '\' is dropped)
//   <text>                 any other line is a text row
// In text, group and link rows "{?name}" is replaced by the value the request gives for prompt
// <name> (the property prompt<name>, its "formula:" prefix dropped), and "{report}" by the file name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ReportServer
{
	public enum RowKind
	{
		Text,
		Group,
		Link,
		Line,
		Empty,
		PageBreak,
	}

	public sealed class ReportRow
	{
		public RowKind Kind;
		public string Text;
		public int Level;
		public bool DrillDown;
		public string Target;
		public bool OnDemand;
		public int LineNumber;
	}

	public sealed class PromptDefinition
	{
		public string Name;
		public int Type;
		public bool Range;
		public bool Multi;
		public string Label;
		public List<string> Defaults = new List<string>();
	}

	public sealed class ReportDefinition
	{
		public string FileName;
		public string Title;
		public string Comment;
		public int PaperWidth = 12240;
		public int PaperHeight = 15840;
		public bool Landscape;
		public int Margin = 720;
		public List<PromptDefinition> Prompts = new List<PromptDefinition>();
		public List<string> ExportFormats = new List<string>();
		public List<ReportRow> Rows = new List<ReportRow>();

		public int PageWidth => Landscape ? PaperHeight : PaperWidth;
		public int PageHeight => Landscape ? PaperWidth : PaperHeight;
		public int ContentWidth => PageWidth - 2 * Margin;
		public int ContentHeight => PageHeight - 2 * Margin;
	}

	public sealed class ReportFormatException : Exception
	{
		public ReportFormatException(string fileName, int line, string message)
			: base(fileName + ":" + line + ": " + message)
		{
		}
	}

	public static class ReportFile
	{
		public static ReportDefinition Load(string path)
		{
			return Parse(Path.GetFileName(path), File.ReadAllLines(path, Encoding.UTF8));
		}

		public static ReportDefinition Parse(string fileName, string[] lines)
		{
			ReportDefinition report = new ReportDefinition { FileName = fileName, Title = Path.GetFileNameWithoutExtension(fileName) };
			int previousLevel = 0;
			for (int index = 0; index < lines.Length; index++)
			{
				int lineNumber = index + 1;
				string line = lines[index].TrimEnd('\r', '\n');
				if (line.StartsWith("#", StringComparison.Ordinal))
				{
					continue;
				}
				if (line.Trim().Length == 0)
				{
					report.Rows.Add(new ReportRow { Kind = RowKind.Empty, Text = "", LineNumber = lineNumber });
					continue;
				}
				if (line.StartsWith("\\", StringComparison.Ordinal))
				{
					report.Rows.Add(new ReportRow { Kind = RowKind.Text, Text = line.Substring(1), LineNumber = lineNumber });
					continue;
				}
				if (!line.StartsWith("@", StringComparison.Ordinal))
				{
					report.Rows.Add(new ReportRow { Kind = RowKind.Text, Text = line, LineNumber = lineNumber });
					continue;
				}
				string keyword = FirstWord(line.Substring(1), out string rest);
				switch (keyword.ToLowerInvariant())
				{
					case "title":
						report.Title = rest;
						break;
					case "comment":
						report.Comment = rest;
						break;
					case "export":
						report.ExportFormats.AddRange(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
						break;
					case "paper":
						switch (rest.ToLowerInvariant())
						{
							case "letter":
								report.PaperWidth = 12240;
								report.PaperHeight = 15840;
								break;
							case "a4":
								report.PaperWidth = 11906;
								report.PaperHeight = 16838;
								break;
							default:
								throw new ReportFormatException(fileName, lineNumber, "unknown paper '" + rest + "' (letter or a4)");
						}
						break;
					case "orientation":
						if (rest.Equals("landscape", StringComparison.OrdinalIgnoreCase))
						{
							report.Landscape = true;
						}
						else if (rest.Equals("portrait", StringComparison.OrdinalIgnoreCase))
						{
							report.Landscape = false;
						}
						else
						{
							throw new ReportFormatException(fileName, lineNumber, "orientation must be portrait or landscape");
						}
						break;
					case "margin":
						if (!int.TryParse(rest, out report.Margin) || report.Margin < 0 || report.Margin > 3000)
						{
							throw new ReportFormatException(fileName, lineNumber, "margin must be a number of twips from 0 to 3000");
						}
						break;
					case "prompt":
						report.Prompts.Add(ParsePrompt(fileName, lineNumber, rest));
						break;
					case "page":
						report.Rows.Add(new ReportRow { Kind = RowKind.PageBreak, LineNumber = lineNumber });
						break;
					case "line":
						report.Rows.Add(new ReportRow { Kind = RowKind.Line, Text = "", LineNumber = lineNumber });
						break;
					case "group":
					{
						string levelText = FirstWord(rest, out string title);
						bool drill = levelText.EndsWith("*", StringComparison.Ordinal);
						if (drill)
						{
							levelText = levelText.Substring(0, levelText.Length - 1);
						}
						if (!int.TryParse(levelText, out int level) || level < 1 || level > previousLevel + 1)
						{
							throw new ReportFormatException(fileName, lineNumber, "group level must be from 1 to " + (previousLevel + 1));
						}
						previousLevel = level;
						report.Rows.Add(new ReportRow { Kind = RowKind.Group, Level = level, DrillDown = drill, Text = title, LineNumber = lineNumber });
						break;
					}
					case "link":
					case "subreport":
					{
						string target = FirstWord(rest, out string text);
						if (target.Length == 0)
						{
							throw new ReportFormatException(fileName, lineNumber, "@" + keyword + " needs a target");
						}
						report.Rows.Add(new ReportRow { Kind = RowKind.Link, Target = target, OnDemand = keyword == "subreport", Text = text.Length > 0 ? text : target, LineNumber = lineNumber });
						break;
					}
					default:
						throw new ReportFormatException(fileName, lineNumber, "unknown directive @" + keyword);
				}
			}
			return report;
		}

		private static PromptDefinition ParsePrompt(string fileName, int lineNumber, string text)
		{
			string[] fields = text.Split('|');
			if (fields.Length < 2)
			{
				throw new ReportFormatException(fileName, lineNumber, "@prompt needs at least <name> | <type>");
			}
			PromptDefinition prompt = new PromptDefinition { Name = fields[0].Trim() };
			if (prompt.Name.Length == 0)
			{
				throw new ReportFormatException(fileName, lineNumber, "@prompt needs a name");
			}
			string[] typeWords = fields[1].Trim().ToLowerInvariant().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (typeWords.Length == 0)
			{
				throw new ReportFormatException(fileName, lineNumber, "@prompt needs a type");
			}
			switch (typeWords[0])
			{
				case "number": prompt.Type = 6; break;
				case "currency": prompt.Type = 7; break;
				case "boolean": prompt.Type = 8; break;
				case "date": prompt.Type = 9; break;
				case "time": prompt.Type = 10; break;
				case "string": prompt.Type = 11; break;
				case "datetime": prompt.Type = 15; break;
				default:
					throw new ReportFormatException(fileName, lineNumber, "unknown prompt type '" + typeWords[0] + "'");
			}
			for (int i = 1; i < typeWords.Length; i++)
			{
				if (typeWords[i] == "range")
				{
					prompt.Range = true;
				}
				else if (typeWords[i] == "multi")
				{
					prompt.Multi = true;
				}
				else
				{
					throw new ReportFormatException(fileName, lineNumber, "unknown prompt modifier '" + typeWords[i] + "' (range or multi)");
				}
			}
			prompt.Label = fields.Length > 2 && fields[2].Trim().Length > 0 ? fields[2].Trim() : prompt.Name;
			if (fields.Length > 3)
			{
				foreach (string value in fields[3].Split(';'))
				{
					if (value.Trim().Length > 0)
					{
						prompt.Defaults.Add(value.Trim());
					}
				}
			}
			return prompt;
		}

		private static string FirstWord(string text, out string rest)
		{
			text = text.TrimStart();
			int space = text.IndexOfAny(new[] { ' ', '\t' });
			if (space < 0)
			{
				rest = "";
				return text;
			}
			rest = text.Substring(space + 1).Trim();
			return text.Substring(0, space);
		}
	}
}
