// Stand-in for the report server that renders reports: answers the viewer's commands
// (get_pg, rfsh, get_pg_count, get_pg_limit, ping, get_grouptree, search, export, fonts) from a
// report file and the request, as com/URLRenderData.cs and Loader.cs read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace ReportServer
{
	public sealed class Reply
	{
		public int Status = 200;
		public string ContentType;
		public byte[] Body;

		public static Reply Packet(byte[] body)
		{
			return new Reply { ContentType = "application/crystalclear", Body = body };
		}
	}

	public sealed class ReportService
	{
		public const string ServerInfo = "Report server stand-in 1.0";
		public const string ProtocolVersion = "2.1";
		public const long PageTimestamp = 1;

		// Token ids (widgets/CR-Viewer.cs).
		private const int TokenVersion = 0, TokenError = 1, TokenReportInfo = 5, TokenPageInfo = 6, TokenFonts = 10;
		private const int TokenSetFont = 16, TokenSetDrawColor = 17, TokenHyperlink = 29, TokenDrawString = 31;
		private const int TokenDrawLine = 32, TokenDrawRect = 33, TokenSearchHit = 50, TokenSearchEnd = 51;
		private const int TokenFontId = 52, TokenFontOrdinal = 53, TokenPrompts = 80, TokenGroupTree = 90, TokenGroupNode = 91;
		private const int TokenPing = 120, TokenPageLimit = 121;

		// Search flags (RenderData.cs).
		private const int WholeWord = 1, CaseSensitive = 2, RegularExpression = 4;

		private const int Black = unchecked((int)0xFF000000);
		private const int LinkBlue = unchecked((int)0xFF0000CC);

		private readonly string folder;
		private readonly int port;

		public ReportService(string folder, int port)
		{
			this.folder = folder;
			this.port = port;
		}

		public Reply Handle(string path, IDictionary<string, string> p)
		{
			p.TryGetValue("cmd", out string cmd);
			if (cmd == null)
			{
				if (path != "/" && path.Length > 1)
				{
					return ServeFile(path);
				}
				return Error(18, "no command given (cmd=get_pg, get_pg_count, get_grouptree, search, export, ping, ...)");
			}
			cmd = cmd.ToLowerInvariant();
			try
			{
				switch (cmd)
				{
					case "ping":
						return Reply.Packet(Start().Token(TokenPing, new TokenBuilder().Bool(true)).ToArray());
					case "get_pg_limit":
						return Reply.Packet(Start().Token(TokenPageLimit, new TokenBuilder().Bool(false)).ToArray());
				}
				ReportDefinition report = LoadReport(p, out Reply failure);
				if (report == null)
				{
					return failure;
				}
				bool isFont = cmd == "get_pg" && p.TryGetValue("export_fmt", out string fmt) && fmt.Equals("font", StringComparison.OrdinalIgnoreCase);
				if (isFont)
				{
					return Font(p);
				}
				Dictionary<string, string> values = PromptValues(report, p, out bool missing);
				bool askAgain = cmd == "rfsh" && p.TryGetValue("promptonrefresh", out string again) && again == "1";
				if (report.Prompts.Count > 0 && (missing || askAgain))
				{
					return Reply.Packet(Start().Token(TokenPrompts, PromptsToken(report, values)).ToArray());
				}
				ReportView view = ReportView.Build(report, values, port);
				if (p.TryGetValue("subreport", out string subreport) && subreport.Length > 0)
				{
					view = Subreport(view, subreport, out failure);
					if (view == null)
					{
						return failure;
					}
				}
				switch (cmd)
				{
					case "get_pg":
					case "rfsh":
						return Page(view, p);
					case "get_pg_count":
						byte[] count = new byte[4];
						PacketWriter.PutInt32(count, 0, view.Pages.Count);
						return Reply.Packet(count);
					case "get_grouptree":
						return GroupTree(view);
					case "search":
						return Search(view, p);
					case "export":
						return Export(view, p);
					default:
						return Error(20, "unknown command '" + cmd + "'");
				}
			}
			catch (ReportFormatException ex)
			{
				return Error(30, "the report file is not valid: " + ex.Message);
			}
		}

		private static PacketWriter Start()
		{
			return new PacketWriter().Token(TokenVersion, new TokenBuilder().String(ServerInfo).String(ProtocolVersion));
		}

		private static Reply Error(int code, string message)
		{
			TokenBuilder error = new TokenBuilder().Int32(code).String(message).String("report server stand-in").String(null).String(null).String(null).Int(0).String(ProtocolVersion);
			return Reply.Packet(Start().Token(TokenError, error).ToArray());
		}

		private static Reply TextReply(int status, string type, string text)
		{
			return new Reply { Status = status, ContentType = type + "; charset=utf-8", Body = Encoding.UTF8.GetBytes(text) };
		}

		private ReportDefinition LoadReport(IDictionary<string, string> p, out Reply failure)
		{
			failure = null;
			if (!p.TryGetValue("report", out string name) || name.Trim().Length == 0)
			{
				failure = Error(10, "no report given (report=file:<path>/<name>.rpt)");
				return null;
			}
			// An on-demand subreport link's request names the subreport's file beside the report.
			if (p.TryGetValue("subreport_ondemand", out string onDemand) && onDemand.Trim().Length > 0)
			{
				name = onDemand;
			}
			string fileName = ReportFileName(name);
			string path = Path.Combine(folder, fileName);
			if (fileName.Length == 0 || !fileName.EndsWith(".rpt", StringComparison.OrdinalIgnoreCase) || !File.Exists(path))
			{
				failure = Error(11, "report '" + name + "' was not found on the server");
				return null;
			}
			return ReportFile.Load(path);
		}

		/// <summary>"file:d:/2/1/report1.rpt" gives "report1.rpt": only the last path part counts.</summary>
		public static string ReportFileName(string name)
		{
			name = name.Trim();
			if (name.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				name = name.Substring(5);
			}
			int cut = name.LastIndexOfAny(new[] { '/', '\\', ':' });
			return cut >= 0 ? name.Substring(cut + 1) : name;
		}

		/// <summary>
		/// The value of each declared prompt from the property prompt&lt;name&gt; (keys are lower
		/// case), without its "formula:" prefix. missing is true if any prompt has no property.
		/// </summary>
		private static Dictionary<string, string> PromptValues(ReportDefinition report, IDictionary<string, string> p, out bool missing)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			missing = false;
			foreach (PromptDefinition prompt in report.Prompts)
			{
				string key = "prompt" + prompt.Name.ToLowerInvariant();
				if (p.TryGetValue(key, out string value))
				{
					if (value.StartsWith("formula:", StringComparison.OrdinalIgnoreCase))
					{
						value = value.Substring(8);
					}
					values[prompt.Name.ToLowerInvariant()] = value;
				}
				else
				{
					missing = true;
				}
			}
			return values;
		}

		/// <summary>
		/// Token 80 as Loader.ReadPrompts reads it: count, then per prompt a present flag, name,
		/// label, subreport suffix, description, defaults, default descriptions, type, six flags
		/// (discrete, range, multiple, changeable, description only, informix), edit mask ("" for
		/// none: PromptPanel compares it without a null check), min,
		/// max, cascading parent and display name.
		/// </summary>
		private static TokenBuilder PromptsToken(ReportDefinition report, Dictionary<string, string> current)
		{
			TokenBuilder token = new TokenBuilder().Int(report.Prompts.Count);
			foreach (PromptDefinition prompt in report.Prompts)
			{
				List<string> descs = new List<string>();
				foreach (string unused in prompt.Defaults)
				{
					descs.Add("");
				}
				token.Int(1)
					.String(prompt.Name)
					.String(prompt.Label)
					.String(null)
					.String(prompt.Label)
					.Strings(prompt.Defaults)
					.Strings(descs)
					.Int(prompt.Type)
					.Bool(!prompt.Range)
					.Bool(prompt.Range)
					.Bool(prompt.Multi)
					.Bool(true)
					.Bool(false)
					.Bool(false)
					.String("")
					.String(null)
					.String(null)
					.String(null)
					.String(prompt.Label);
			}
			return token;
		}

		private static ReportView Subreport(ReportView view, string subreport, out Reply failure)
		{
			failure = null;
			Match match = Regex.Match(subreport, @"(?:^|&)instance=(-?\d+)");
			if (!Regex.IsMatch(subreport, @"(?:^|&)type=3(?:&|$)") || !match.Success)
			{
				failure = Error(12, "unsupported subreport '" + subreport + "' (type=3&instance=<group id> expected)");
				return null;
			}
			ReportView part = view.ForGroup(int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture));
			if (part == null)
			{
				failure = Error(13, "no group with instance " + match.Groups[1].Value + " in " + view.Report.FileName);
			}
			return part;
		}

		private static int PageNumber(IDictionary<string, string> p)
		{
			if (p.TryGetValue("page", out string text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int page))
			{
				return page;
			}
			return -1;
		}

		private static Reply Page(ReportView view, IDictionary<string, string> p)
		{
			int number = PageNumber(p);
			if (number < 1 || number > view.Pages.Count)
			{
				return Error(14, "page " + (p.TryGetValue("page", out string raw) ? raw : "(none)") + " is out of range: " + view.Report.FileName + " has " + view.Pages.Count + " page(s)");
			}
			ReportDefinition report = view.Report;
			int margin = report.Margin;
			PacketWriter packet = Start();
			packet.Token(TokenReportInfo, new TokenBuilder().Int(1 | 2 | 8).Strings(report.ExportFormats).String(view.Title).String(report.Comment));
			packet.Token(TokenPageInfo, new TokenBuilder().Int(number).Int(report.ContentWidth).Int(report.ContentHeight)
				.Int(margin).Int(margin).Int(margin).Int(margin).Int(report.Landscape ? 2 : 1).Int64(PageTimestamp));
			// One font record: ignored field, record length, family, style, size, embedded index, revision.
			TokenBuilder font = new TokenBuilder().String("SansSerif").Int(0).Int(200).Int(0).Int(0);
			byte[] record = font.ToArray();
			packet.Token(TokenFonts, new TokenBuilder().Int(0).Int(record.Length).Bytes(record));
			packet.Token(TokenSetFont, new TokenBuilder().Int(0));
			packet.Token(TokenSetDrawColor, new TokenBuilder().Int32(Black));
			int right = margin + report.ContentWidth;
			// Box around the content area, the title and a rule under the header.
			packet.Token(TokenDrawRect, new TokenBuilder().Int(margin).Int(margin).Int(report.ContentWidth).Int(report.ContentHeight));
			DrawString(packet, margin + ReportView.Padding, margin + 330, report.ContentWidth - 2 * ReportView.Padding, view.Title);
			packet.Token(TokenDrawLine, new TokenBuilder().Int(margin).Int(margin + ReportView.HeaderHeight).Int(right).Int(margin + ReportView.HeaderHeight));
			foreach (PlacedRow row in view.Pages[number - 1].Rows)
			{
				switch (row.Kind)
				{
					case RowKind.Text:
					case RowKind.Group:
						DrawString(packet, row.X, row.Y, row.Width, row.Text);
						if (row.Kind == RowKind.Group && row.Level == 1)
						{
							packet.Token(TokenDrawLine, new TokenBuilder().Int(row.X).Int(row.Y + 40).Int(row.X + row.Width).Int(row.Y + 40));
						}
						break;
					case RowKind.Link:
						packet.Token(TokenSetDrawColor, new TokenBuilder().Int32(LinkBlue));
						DrawString(packet, row.X, row.Y, row.Width, row.Text);
						int underline = Math.Min(row.Width, Math.Max(200, row.Text.Length * 110));
						packet.Token(TokenDrawLine, new TokenBuilder().Int(row.X).Int(row.Y + 30).Int(row.X + underline).Int(row.Y + 30));
						packet.Token(TokenSetDrawColor, new TokenBuilder().Int32(Black));
						// Type 1 = URL link with its URL as tooltip, type 0 = on-demand subreport link with its
						// text as tooltip; the viewer URL-decodes the target, so it goes out URL-encoded.
						packet.Token(TokenHyperlink, new TokenBuilder().Int(row.X).Int(row.Top).Int(row.Width).Int(ReportView.RowHeight).Int(row.OnDemand ? 0 : 1)
							.String(System.Net.WebUtility.UrlEncode(row.Target)).String(row.OnDemand ? row.Text : row.Target));
						break;
					case RowKind.Line:
						packet.Token(TokenDrawLine, new TokenBuilder().Int(row.X).Int(row.Top + ReportView.RowHeight / 2).Int(row.X + row.Width).Int(row.Top + ReportView.RowHeight / 2));
						break;
				}
			}
			string footer = "Page " + number + " of " + view.Pages.Count;
			DrawString(packet, margin + ReportView.Padding, margin + report.ContentHeight - 120, report.ContentWidth - 2 * ReportView.Padding, footer);
			return Reply.Packet(packet.ToArray());
		}

		private static void DrawString(PacketWriter packet, int x, int y, int width, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			// x, baseline y, alignment, direction*512+angle, box width, fit mode, text.
			packet.Token(TokenDrawString, new TokenBuilder().Int(x).Int(y).Int(0).Int(0).Int(width).Int(0).String(text));
		}

		/// <summary>
		/// Token 90: a count, then one token-91 record per node: kind (level), style, instance id,
		/// parameter, title, left, top, width, height. Node 0 is the root (the report title). Left
		/// and width are the heading row's; top is measured from the top of page 1, where page n
		/// begins at (n - 1) x the page height, so top / page height + 1 gives the page.
		/// </summary>
		private static Reply GroupTree(ReportView view)
		{
			TokenBuilder tree = new TokenBuilder().Int(view.Groups.Count + 1);
			AddNode(tree, 0, 0, 0, "", view.Title, 0, 0, view.Report.PageWidth, view.Report.PageHeight);
			foreach (GroupNode node in view.Groups)
			{
				int top = node.PageIndex * view.Report.PageHeight + node.Row.Top;
				AddNode(tree, node.Level, node.DrillDown ? 3 : 0, node.Id, "", node.Title, node.Row.X, top, node.Row.Width, ReportView.RowHeight);
			}
			return Reply.Packet(Start().Token(TokenGroupTree, tree).ToArray());
		}

		private static void AddNode(TokenBuilder tree, int kind, int style, int id, string parameter, string title, int left, int top, int width, int height)
		{
			byte[] node = new TokenBuilder().Int(kind).Int(style).Int(id).String(parameter).String(title).Int(left).Int(top).Int(width).Int(height).ToArray();
			tree.Int(TokenGroupNode).Int(node.Length).Bytes(node);
		}

		/// <summary>
		/// One token 50 per matching row from the start page on (page, text before the first
		/// match, the first match, text after it, then every match as start, end, x, y), and a
		/// final token 51 (-1 = finished, the page timestamp).
		/// </summary>
		private static Reply Search(ReportView view, IDictionary<string, string> p)
		{
			p.TryGetValue("phrase", out string phrase);
			int flags = p.TryGetValue("flags", out string flagText) && int.TryParse(flagText, out int f) ? f : 0;
			int start = Math.Max(1, PageNumber(p));
			PacketWriter packet = Start();
			if (string.IsNullOrEmpty(phrase))
			{
				return Error(15, "search needs a phrase");
			}
			string pattern = (flags & RegularExpression) != 0 ? phrase : Regex.Escape(phrase);
			if ((flags & WholeWord) != 0)
			{
				pattern = @"(?<![\p{L}\p{N}_])(?:" + pattern + @")(?![\p{L}\p{N}_])";
			}
			Regex regex;
			try
			{
				regex = new Regex(pattern, (flags & CaseSensitive) != 0 ? RegexOptions.CultureInvariant : RegexOptions.IgnoreCase | RegexOptions.CultureInvariant, TimeSpan.FromSeconds(2));
			}
			catch (ArgumentException ex)
			{
				return Error(16, "not a valid regular expression: " + ex.Message);
			}
			for (int index = start - 1; index < view.Pages.Count; index++)
			{
				foreach (PlacedRow row in view.Pages[index].Rows)
				{
					if (string.IsNullOrEmpty(row.Text) || row.Kind == RowKind.Line)
					{
						continue;
					}
					List<Match> hits = new List<Match>();
					foreach (Match match in regex.Matches(row.Text))
					{
						if (match.Length > 0)
						{
							hits.Add(match);
						}
					}
					if (hits.Count == 0)
					{
						continue;
					}
					Match first = hits[0];
					TokenBuilder hit = new TokenBuilder().Int(index + 1)
						.String(row.Text.Substring(0, first.Index))
						.String(first.Value)
						.String(row.Text.Substring(first.Index + first.Length))
						.Int(hits.Count);
					foreach (Match match in hits)
					{
						hit.Int(match.Index).Int(match.Index + match.Length).Int(row.X).Int(row.Y);
					}
					packet.Token(TokenSearchHit, hit);
				}
			}
			packet.Token(TokenSearchEnd, new TokenBuilder().Int(-1).Int64(PageTimestamp));
			return Reply.Packet(packet.ToArray());
		}

		/// <summary>The font request (cmd=get_pg&amp;export_fmt=font): id and ordinal, no font data.</summary>
		private static Reply Font(IDictionary<string, string> p)
		{
			int id = Math.Max(0, PageNumber(p));
			return Reply.Packet(Start().Token(TokenFontId, new TokenBuilder().Int(id)).Token(TokenFontOrdinal, new TokenBuilder().Int(1)).ToArray());
		}

		private Reply Export(ReportView view, IDictionary<string, string> p)
		{
			p.TryGetValue("export_fmt", out string format);
			format = (format ?? "").Trim().ToLowerInvariant();
			if (format.StartsWith("txt", StringComparison.Ordinal))
			{
				return new Reply { ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes(ExportText(view)) };
			}
			if (format.StartsWith("csv", StringComparison.Ordinal) || format == "data")
			{
				return new Reply { ContentType = "text/x-comma-separated-values; charset=utf-8", Body = Encoding.UTF8.GetBytes(ExportCsv(view, p)) };
			}
			if (format.StartsWith("xml", StringComparison.Ordinal))
			{
				return new Reply { ContentType = "text/xml; charset=utf-8", Body = ExportXml(view) };
			}
			if (format.StartsWith("htm", StringComparison.Ordinal))
			{
				return new Reply { ContentType = "text/html", Body = ExportHtml(view) };
			}
			return Error(17, "export format '" + format + "' is not supported by the report server stand-in (txt, csv, xml, htm)");
		}

		private static string Indented(PlacedRow row)
		{
			return new string(' ', 2 * Math.Max(0, row.Level - (row.Kind == RowKind.Group ? 1 : 0))) + row.Text;
		}

		private static string ExportText(ReportView view)
		{
			StringBuilder text = new StringBuilder();
			text.Append(view.Title).Append('\n');
			for (int i = 0; i < view.Pages.Count; i++)
			{
				text.Append('\n').Append("--- Page ").Append(i + 1).Append(" of ").Append(view.Pages.Count).Append(" ---\n");
				foreach (PlacedRow row in view.Pages[i].Rows)
				{
					switch (row.Kind)
					{
						case RowKind.Line:
							text.Append(new string('-', 40)).Append('\n');
							break;
						case RowKind.Link:
							text.Append(Indented(row)).Append(" <").Append(row.Target).Append(">\n");
							break;
						default:
							text.Append(Indented(row)).Append('\n');
							break;
					}
				}
			}
			return text.ToString();
		}

		/// <summary>Columns Page, Kind, Level, Text, Link; honours the delimiter and quotechar properties.</summary>
		private static string ExportCsv(ReportView view, IDictionary<string, string> p)
		{
			string delimiter = p.TryGetValue("delimiter", out string d) && d.Length > 0 ? d : ",";
			string quote = p.TryGetValue("quotechar", out string q) && q.Length > 0 ? q : "\"";
			string Field(string value)
			{
				return quote + (value ?? "").Replace(quote, quote + quote) + quote;
			}
			StringBuilder csv = new StringBuilder();
			csv.Append(string.Join(delimiter, Field("Page"), Field("Kind"), Field("Level"), Field("Text"), Field("Link"))).Append("\r\n");
			for (int i = 0; i < view.Pages.Count; i++)
			{
				foreach (PlacedRow row in view.Pages[i].Rows)
				{
					if (row.Kind == RowKind.Empty || row.Kind == RowKind.Line)
					{
						continue;
					}
					csv.Append(string.Join(delimiter, (i + 1).ToString(CultureInfo.InvariantCulture), Field(row.Kind.ToString().ToLowerInvariant()),
						row.Level.ToString(CultureInfo.InvariantCulture), Field(row.Text), Field(row.Target))).Append("\r\n");
				}
			}
			return csv.ToString();
		}

		private static byte[] ExportXml(ReportView view)
		{
			MemoryStream output = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
			using (XmlWriter xml = XmlWriter.Create(output, settings))
			{
				xml.WriteStartElement("report");
				xml.WriteAttributeString("file", view.Report.FileName);
				xml.WriteAttributeString("title", view.Title);
				for (int i = 0; i < view.Pages.Count; i++)
				{
					xml.WriteStartElement("page");
					xml.WriteAttributeString("number", (i + 1).ToString(CultureInfo.InvariantCulture));
					foreach (PlacedRow row in view.Pages[i].Rows)
					{
						switch (row.Kind)
						{
							case RowKind.Group:
								xml.WriteStartElement("group");
								xml.WriteAttributeString("level", row.Level.ToString(CultureInfo.InvariantCulture));
								xml.WriteAttributeString("id", row.GroupId.ToString(CultureInfo.InvariantCulture));
								xml.WriteString(row.Text);
								xml.WriteEndElement();
								break;
							case RowKind.Link:
								xml.WriteStartElement("link");
								xml.WriteAttributeString("href", row.Target);
								xml.WriteString(row.Text);
								xml.WriteEndElement();
								break;
							case RowKind.Text:
								xml.WriteElementString("text", row.Text);
								break;
							case RowKind.Line:
								xml.WriteElementString("rule", "");
								break;
						}
					}
					xml.WriteEndElement();
				}
				xml.WriteEndElement();
			}
			return output.ToArray();
		}

		/// <summary>
		/// The viewer's record stream for htm: per file an int32 little-endian name length, the
		/// UTF-8 name, an int32 little-endian data length and the data; then int32 -1. The first
		/// file is the page, the second its style sheet (written into the folder named after it).
		/// </summary>
		private static byte[] ExportHtml(ReportView view)
		{
			string baseName = Path.GetFileNameWithoutExtension(view.Report.FileName);
			StringBuilder html = new StringBuilder();
			html.Append("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>").Append(Html(view.Title)).Append("</title>\n");
			html.Append("<link rel=\"stylesheet\" href=\"").Append(Html(baseName)).Append("/report.css\">\n</head>\n<body>\n");
			html.Append("<h1>").Append(Html(view.Title)).Append("</h1>\n");
			for (int i = 0; i < view.Pages.Count; i++)
			{
				html.Append("<div class=\"page\" id=\"page").Append(i + 1).Append("\">\n");
				foreach (PlacedRow row in view.Pages[i].Rows)
				{
					switch (row.Kind)
					{
						case RowKind.Group:
							int level = Math.Min(6, row.Level + 1);
							html.Append("<h").Append(level).Append('>').Append(Html(row.Text)).Append("</h").Append(level).Append(">\n");
							break;
						case RowKind.Link:
							html.Append("<p><a href=\"").Append(Html(row.Target)).Append("\">").Append(Html(row.Text)).Append("</a></p>\n");
							break;
						case RowKind.Text:
							html.Append("<p>").Append(Html(row.Text)).Append("</p>\n");
							break;
						case RowKind.Line:
							html.Append("<hr>\n");
							break;
					}
				}
				html.Append("<p class=\"footer\">Page ").Append(i + 1).Append(" of ").Append(view.Pages.Count).Append("</p>\n</div>\n");
			}
			html.Append("</body>\n</html>\n");
			string css = "body { font-family: sans-serif; font-size: 10pt; }\n.page { border: 1px solid #000; margin: 1em 0; padding: 0.5em; }\n.footer { color: #555; }\n";
			MemoryStream output = new MemoryStream();
			WriteRecord(output, baseName + ".html", Encoding.UTF8.GetBytes(html.ToString()));
			WriteRecord(output, "report.css", Encoding.UTF8.GetBytes(css));
			WriteLittleEndian(output, -1);
			return output.ToArray();
		}

		private static void WriteRecord(Stream output, string name, byte[] data)
		{
			byte[] nameBytes = Encoding.UTF8.GetBytes(name);
			WriteLittleEndian(output, nameBytes.Length);
			output.Write(nameBytes, 0, nameBytes.Length);
			WriteLittleEndian(output, data.Length);
			output.Write(data, 0, data.Length);
		}

		private static void WriteLittleEndian(Stream output, int value)
		{
			output.WriteByte((byte)value);
			output.WriteByte((byte)(value >> 8));
			output.WriteByte((byte)(value >> 16));
			output.WriteByte((byte)(value >> 24));
		}

		private static string Html(string text)
		{
			return System.Net.WebUtility.HtmlEncode(text ?? "");
		}

		private static readonly Dictionary<string, string> FileTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			[".html"] = "text/html; charset=utf-8",
			[".htm"] = "text/html; charset=utf-8",
			[".txt"] = "text/plain; charset=utf-8",
			[".css"] = "text/css; charset=utf-8",
			[".png"] = "image/png",
			[".gif"] = "image/gif",
			[".jpg"] = "image/jpeg",
			[".jpeg"] = "image/jpeg",
		};

		/// <summary>A plain GET of a file in the server's own folder (only that folder, only known types).</summary>
		private Reply ServeFile(string path)
		{
			string name = Uri.UnescapeDataString(path).TrimStart('/');
			if (name.Length == 0 || name.IndexOfAny(new[] { '/', '\\' }) >= 0 || name.Contains("..", StringComparison.Ordinal)
				|| !FileTypes.TryGetValue(Path.GetExtension(name), out string type) || !File.Exists(Path.Combine(folder, name)))
			{
				return TextReply(404, "text/plain", "Not found: " + path + "\n");
			}
			return new Reply { ContentType = type, Body = File.ReadAllBytes(Path.Combine(folder, name)) };
		}
	}
}
