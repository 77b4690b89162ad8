// Stand-in for the report server that renders reports: lays a parsed report file out on pages.
//
// Units are twips (1440 per inch); coordinates are absolute page coordinates including the
// margins. Every page has a box around the content area, a header with the title and a rule
// under it, body rows 300 twips apart, and a footer "Page n of N". Group headings are indented
// 360 twips per level below 1; the rows after a heading are indented one step further.
// The same layout feeds pages, search hits, the group tree and exports, so a search hit's x/y
// is always the DRAW_STRING position of its row.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ReportServer
{
	public sealed class PlacedRow
	{
		public RowKind Kind;
		public string Text;
		public int X;
		public int Y;
		public int Width;
		public int Top;
		public int Level;
		public int GroupId;
		public bool DrillDown;
		public string Target;
		public bool OnDemand;
		public List<int> GroupPath = new List<int>();
	}

	public sealed class LaidOutPage
	{
		public int SourcePage;
		public List<PlacedRow> Rows = new List<PlacedRow>();
	}

	public sealed class GroupNode
	{
		public int Id;
		public int Level;
		public string Title;
		public bool DrillDown;
		public int PageIndex;
		public PlacedRow Row;
	}

	/// <summary>The pages one request sees: the whole report, or only one group's pages.</summary>
	public sealed class ReportView
	{
		public ReportDefinition Report;
		public string Title;
		public List<LaidOutPage> Pages = new List<LaidOutPage>();
		public List<GroupNode> Groups = new List<GroupNode>();

		public const int HeaderHeight = 480;
		public const int BodyGap = 60;
		public const int RowHeight = 300;
		public const int Baseline = 240;
		public const int FooterHeight = 420;
		public const int Indent = 360;
		public const int Padding = 120;

		public int RowsPerPage => Math.Max(1, (Report.ContentHeight - HeaderHeight - BodyGap - FooterHeight) / RowHeight);

		public static ReportView Build(ReportDefinition report, IDictionary<string, string> promptValues, int serverPort)
		{
			ReportView view = new ReportView { Report = report, Title = report.Title };
			int margin = report.Margin;
			int right = margin + report.ContentWidth - Padding;
			int bodyTop = margin + HeaderHeight + BodyGap;
			LaidOutPage page = new LaidOutPage { SourcePage = 1 };
			view.Pages.Add(page);
			int slot = 0;
			int groupCount = 0;
			List<GroupNode> stack = new List<GroupNode>();
			foreach (ReportRow row in report.Rows)
			{
				if (row.Kind == RowKind.PageBreak)
				{
					page = new LaidOutPage { SourcePage = view.Pages.Count + 1 };
					view.Pages.Add(page);
					slot = 0;
					continue;
				}
				if (slot >= view.RowsPerPage)
				{
					page = new LaidOutPage { SourcePage = view.Pages.Count + 1 };
					view.Pages.Add(page);
					slot = 0;
				}
				PlacedRow placed = new PlacedRow { Kind = row.Kind, Text = Substitute(row.Text, report, promptValues) };
				if (row.Kind == RowKind.Group)
				{
					while (stack.Count > 0 && stack[stack.Count - 1].Level >= row.Level)
					{
						stack.RemoveAt(stack.Count - 1);
					}
					GroupNode node = new GroupNode { Id = ++groupCount, Level = row.Level, Title = placed.Text, DrillDown = row.DrillDown, PageIndex = view.Pages.Count - 1, Row = placed };
					stack.Add(node);
					view.Groups.Add(node);
					placed.Level = row.Level;
					placed.GroupId = node.Id;
					placed.DrillDown = row.DrillDown;
					placed.X = margin + Padding + (row.Level - 1) * Indent;
				}
				else
				{
					placed.Level = stack.Count;
					placed.X = margin + Padding + stack.Count * Indent;
				}
				foreach (GroupNode open in stack)
				{
					placed.GroupPath.Add(open.Id);
				}
				placed.Top = bodyTop + slot * RowHeight;
				placed.Y = placed.Top + Baseline;
				placed.Width = right - placed.X;
				if (row.Kind == RowKind.Link)
				{
					placed.OnDemand = row.OnDemand;
					placed.Target = row.OnDemand ? row.Target : ResolveTarget(row.Target, serverPort);
				}
				page.Rows.Add(placed);
				slot++;
			}
			return view;
		}

		/// <summary>
		/// Keeps only the pages holding rows of one group, numbered from 1 again, and only that
		/// group and the groups inside it (levels counted from 1 again). Null if no such group.
		/// </summary>
		public ReportView ForGroup(int groupId)
		{
			GroupNode target = Groups.Find(g => g.Id == groupId);
			if (target == null)
			{
				return null;
			}
			ReportView view = new ReportView { Report = Report, Title = target.Title };
			Dictionary<int, int> pageMap = new Dictionary<int, int>();
			for (int i = 0; i < Pages.Count; i++)
			{
				if (Pages[i].Rows.Exists(r => r.GroupPath.Contains(groupId)))
				{
					pageMap[i] = view.Pages.Count;
					view.Pages.Add(Pages[i]);
				}
			}
			foreach (GroupNode node in Groups)
			{
				if (node.Row.GroupPath.Contains(groupId))
				{
					view.Groups.Add(new GroupNode { Id = node.Id, Level = node.Level - target.Level + 1, Title = node.Title, DrillDown = node.DrillDown, PageIndex = pageMap[node.PageIndex], Row = node.Row });
				}
			}
			return view;
		}

		private static string ResolveTarget(string target, int serverPort)
		{
			if (Regex.IsMatch(target, "^[A-Za-z][A-Za-z0-9+.-]*:"))
			{
				return target;
			}
			return "http://127.0.0.1:" + serverPort + "/" + target.TrimStart('/');
		}

		private static string Substitute(string text, ReportDefinition report, IDictionary<string, string> promptValues)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text ?? "";
			}
			text = text.Replace("{report}", report.FileName);
			return Regex.Replace(text, @"\{\?([^}]+)\}", match =>
			{
				string name = match.Groups[1].Value.ToLowerInvariant();
				return promptValues != null && promptValues.TryGetValue(name, out string value) ? value : "";
			});
		}
	}
}
