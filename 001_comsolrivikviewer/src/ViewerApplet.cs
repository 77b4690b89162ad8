/*
 * Hosts a Swing report viewer in an applet, along with a toolbar action that switches view modes,
 * the viewer's exception type and a wrapping flow layout. Each applet constructor checks the Java
 * version, which also applies the system look and feel, and then builds the viewer by reflection.
 * If the check fails, a label is shown instead. init then reads applet parameters to hide toolbar
 * buttons and disable the matching pool actions, opens one report view from the ReportName and
 * Cookie parameters, and applies auto-refresh and zoom. stop closes the views and stops the render
 * data, ignoring ViewerException from either.
 */
namespace com
{
	namespace solrivik
	{
		namespace viewer
		{
			[global::System.Serializable]
			internal sealed class ViewModeAction : global::com.solrivik.viewer.ViewerAction
			{
				internal ViewModeAction(global::com.solrivik.viewer.ReportViewer viewer, string name, string tooltip, int actionMode, int mnemonic, int modifiers, global::com.solrivik.viewer.ActionPool pool) : base(viewer, name, tooltip, actionMode, mnemonic, modifiers, pool) { }

				/// <summary>
				/// Does nothing without a view. Action modes 9 to 12 map to view modes 1, 4, 2 and
				/// 8, and any other mode leaves the view unchanged.
				/// </summary>
				public override void actionPerformed(java.awt.@event.ActionEvent e)
				{
					if (this.View == null)
					{
						return;
					}

					switch (this.GetActionMode())
					{
						case 9:
							this.View.ViewMode = 1;
							break;
						case 10:
							this.View.ViewMode = 4;
							break;
						case 11:
							this.View.ViewMode = 2;
							break;
						case 12:
							this.View.ViewMode = 8;
							break;
					}
				}

				/// <summary>
				/// Leaves the state untouched when there is no view or the mode is outside 9 to 12.
				/// The cast requires the view to be a SwingReportView.
				/// </summary>
				internal override void UpdateActiveState()
				{
					if (this.View != null)
					{
						int totalPages = this.View.GetTotalPages();
						int loadingStatus = ((global::com.solrivik.viewer.SwingReportView)this.View).GetLoadingStatus();
						// A loading status of 0 disables every view-mode action, whatever the page
						// count.
						if (loadingStatus == 0)
						{
							this.SetActive(false);
						}
						else
						{
							switch (this.GetActionMode())
							{
								case 9:
									this.SetActive(true);
									break;
								case 10:
								case 11:
								case 12:
									// Enabled only for more than one page, with int.MaxValue
									// excluded. For example, 1 page or int.MaxValue pages disables
									// it and 3 pages enables it.
									this.SetActive(totalPages != int.MaxValue && totalPages > 1);
									break;
							}
						}
					}
				}
			}

			[global::System.Serializable]
			public class ViewerApplet : global::java.applet.Applet
			{
				/// <summary>
				/// Stays null when the version check fails, which is why init returns early in that
				/// case.
				/// </summary>
				private global::com.solrivik.viewer.ReportViewer reportViewer;
				private bool javaVersionSupported;
				/// <summary>
				/// Created in InitViewer and marked non-serialized, so a deserialized applet has
				/// none until init runs again.
				/// </summary>
				[global::System.NonSerialized]
				private global::com.solrivik.viewer.URLRenderData renderData;

				/// <summary>
				/// Loads SwingReportViewer by name and calls its no-argument constructor. A null
				/// context keeps the viewer's own default context.
				/// </summary>
				private global::com.solrivik.viewer.ReportViewer CreateReportViewer(global::com.solrivik.viewer.ViewerContext context)
				{
					try
					{
						java.lang.reflect.Constructor constructor = java.lang.Class.forName("com.solrivik.viewer.SwingReportViewer").getDeclaredConstructor(new java.lang.Class[0]);
						global::com.solrivik.viewer.ReportViewer viewer = (global::com.solrivik.viewer.ReportViewer)constructor.newInstance(new object[0]);
						if (context != null)
						{
							viewer.ViewerContext = context;
						}

						return viewer;
					}
					catch (java.lang.reflect.InvocationTargetException ex)
					{
						if (ex.getTargetException() != null)
						{
							java.lang.Throwable.instancehelper_printStackTrace(ex.getTargetException());
						}

						throw;
					}
				}

				private void ShowVersionError()
				{
					string message = "Java VM 1.4 or higher is required to run this report viewer.";
					java.lang.System.@out.println(message);
					this.add(new java.awt.Label(message));
				}

				/// <summary>
				/// Requires reportViewer to be a SwingReportViewer, because the pool actions are
				/// reached through that cast. Each Has* parameter hides its toolbar button group
				/// and disables the matching pool action only for a case-insensitive "false". A
				/// missing or other value leaves the feature on.
				/// </summary>
				private void InitViewer()
				{
					this.setLayout(new java.awt.BorderLayout());
					global::com.solrivik.viewer.ViewerAppletSetup.AddReportViewerToApplet(this, reportViewer);
					// Passing a null stream to SetLoggingStream is how logging is switched off
					// here.
					if (string.Equals("false", this.getParameter("HasLoggingEnabled"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						global::com.solrivik.viewer.SwingReportViewer.SetLoggingStream(null);
					}

					global::com.solrivik.viewer.SwingReportViewer swingViewer = (global::com.solrivik.viewer.SwingReportViewer)reportViewer;
					this.renderData = new global::com.solrivik.viewer.URLRenderData(this.getParameter("ReportName"));
					if (string.Equals("false", this.getParameter("HasToolBar"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						reportViewer.GetToolBar().setVisible(false);
					}

					if (string.Equals("false", this.getParameter("HasStatusBar"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						reportViewer.SetHasStatusBar(false);
					}

					if (string.Equals("false", this.getParameter("HasRefreshButton"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						reportViewer.GetToolBar().SetButtonsVisible(6, false);
						swingViewer.GetActionPool().GetViewerAction(16).setEnabled(false);
					}

					if (string.Equals("false", this.getParameter("HasPrintButton"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						reportViewer.GetToolBar().SetButtonsVisible(5, false);
						swingViewer.GetActionPool().GetViewerAction(13).setEnabled(false);
					}

					if (string.Equals("false", this.getParameter("HasTextSearchControls"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						reportViewer.GetToolBar().SetButtonsVisible(8, false);
						swingViewer.GetActionPool().GetViewerAction(15).setEnabled(false);
					}

					// The zoom control is backed by two pool actions, 7 and 8, so both are
					// disabled.
					if (string.Equals("false", this.getParameter("HasZoomControl"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						reportViewer.GetToolBar().SetButtonsVisible(3, false);
						swingViewer.GetActionPool().GetViewerAction(7).setEnabled(false);
						swingViewer.GetActionPool().GetViewerAction(8).setEnabled(false);
					}

					// "false" or "0" turns prompting off and "true" or "1" turns it on. The two
					// tests cannot both match, and any other value, or none, keeps the
					// URLRenderData default.
					if (string.Equals("false", this.getParameter("PromptOnRefresh"), global::System.StringComparison.OrdinalIgnoreCase) || "0".Equals(this.getParameter("PromptOnRefresh")))
					{
						renderData.PromptOnRefresh = false;
					}

					if (string.Equals("true", this.getParameter("PromptOnRefresh"), global::System.StringComparison.OrdinalIgnoreCase) || "1".Equals(this.getParameter("PromptOnRefresh")))
					{
						renderData.PromptOnRefresh = true;
					}

					if (string.Equals("false", this.getParameter("HasExportButton"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						reportViewer.GetToolBar().SetButtonsVisible(7, false);
						swingViewer.GetActionPool().GetViewerAction(14).setEnabled(false);
					}

					if (string.Equals("false", this.getParameter("HasGroupTree"), global::System.StringComparison.OrdinalIgnoreCase))
					{
						reportViewer.SetHasGroupTree(false);
					}

					// The cookie is set before AddNewReportView so the new view starts with it.
					renderData.Cookie = this.getParameter("Cookie");
					global::com.solrivik.viewer.ReportView view = reportViewer.AddNewReportView(renderData);
					string autoRefresh = this.getParameter("AutoRefresh");
					// A missing value or "0" leaves auto-refresh unset. For example, "30" calls
					// SetAutoRefresh(30), while "abc" is reported through ViewerUtils.Error and
					// ignored.
					if (autoRefresh != null && !"0".Equals(autoRefresh))
					{
						try
						{
							int seconds = java.lang.Integer.parseInt(autoRefresh);
							view.SetAutoRefresh(seconds);
						}
						catch (java.lang.NumberFormatException ex)
						{
							global::com.solrivik.viewer.ViewerUtils.Error("when parsing autorefresh value: " + ex.toString());
						}
					}

					string defaultZoom = this.getParameter("DefaultZoom");
					// A value such as "1.5" becomes the view's ZoomFactor. An unparsable value is
					// reported and the view keeps its own zoom.
					if (defaultZoom != null)
					{
						try
						{
							float zoom = java.lang.Float.parseFloat(defaultZoom);
							view.ZoomFactor = zoom;
						}
						catch (java.lang.NumberFormatException ex)
						{
							global::com.solrivik.viewer.ViewerUtils.Error("when parsing defaultzoom value: " + ex.toString());
						}
					}

					// Walks up every ancestor container and gives each Frame the viewer icon. Any
					// exception is swallowed so that an icon problem cannot abort init.
					try
					{
						java.awt.Container parent = this.getParent();
						while (parent != null)
						{
							if (parent is java.awt.Frame)
							{
								java.awt.Frame frame = (java.awt.Frame)parent;
								frame.setIconImage(global::com.solrivik.viewer.ViewerUtils.GetImageIcon("cc_16.gif").getImage());
							}

							parent = parent.getParent();
						}
					}
					catch (global::System.Exception)
					{
					}
				}

				/// <summary>
				/// Also applies the system look and feel as a side effect. The Java version is
				/// compared as a string, ordinally, against "1.4". A null property sorts before it
				/// and gives false, as does any exception.
				/// </summary>
				internal virtual bool IsJavaVersionSupported()
				{
					try
					{
						this.SetSystemLookAndFeel();
						return string.CompareOrdinal(java.lang.System.getProperty("java.version"), "1.4") >= 0;
					}
					catch (global::System.Exception)
					{
						return false;
					}
				}

				private void SetSystemLookAndFeel()
				{
					try
					{
						javax.swing.UIManager.setLookAndFeel(javax.swing.UIManager.getSystemLookAndFeelClassName());
					}
					catch (java.lang.Exception ex)
					{
						java.lang.System.@out.println("problem setting System L&F");
						ex.printStackTrace();
					}

					// Creates a panel and discards it straight after the look and feel is set.
					new javax.swing.JPanel();
				}

				/// <summary>
				/// Same as the public constructor except that the given context is applied to the
				/// new viewer.
				/// </summary>
				internal ViewerApplet(global::com.solrivik.viewer.ViewerContext context)
				{
					javaVersionSupported = this.IsJavaVersionSupported();
					if (javaVersionSupported)
					{
						reportViewer = this.CreateReportViewer(context);
					}
					else
					{
						this.ShowVersionError();
					}
				}

				public ViewerApplet()
				{
					javaVersionSupported = this.IsJavaVersionSupported();
					if (javaVersionSupported)
					{
						reportViewer = this.CreateReportViewer(null);
					}
					else
					{
						this.ShowVersionError();
					}
				}

				/// <summary>
				/// Repeats the version check rather than reading javaVersionSupported, so the look
				/// and feel is set again here.
				/// </summary>
				public override void init()
				{
					if (!this.IsJavaVersionSupported())
					{
						return;
					}

					this.InitViewer();
				}

				/// <summary>
				/// Report views are closed before the render data is stopped, and each step's
				/// ViewerException is ignored so the second step still runs.
				/// </summary>
				public override void stop()
				{
					base.stop();
					if (reportViewer != null)
					{
						try
						{
							reportViewer.CloseAllReportViews();
						}
						catch (global::com.solrivik.viewer.ViewerException)
						{
						}
					}

					if (renderData != null)
					{
						try
						{
							renderData.Stop();
						}
						catch (global::com.solrivik.viewer.ViewerException)
						{
						}
					}
				}
			}

			[global::System.Serializable]
			public class ViewerException : global::java.lang.RuntimeException, global::com.solrivik.viewer.HasErrorCode
			{
				internal string ErrorSource;
				internal string ErrorDetail;
				internal string ErrorContext;
				internal string ErrorLocation;
				internal int ErrorLine;
				internal string ErrorVersion;
				private int errorCode;
				/// <summary>
				/// Holds the prompt data for the "NeedsPrompts" form. Every constructor chain
				/// starts with it null and NeedPrompts false.
				/// </summary>
				private global::com.solrivik.viewer.PromptData[] prompts;
				private bool needPrompts;

				public ViewerException(string message) : base(message)
				{
					prompts = null;
					needPrompts = false;
				}

				/// <summary>
				/// Stores the version in ErrorVersion, unlike the version-and-cause constructor
				/// below.
				/// </summary>
				public ViewerException(int errorCode, string message, string source, string detail, string context, string location, int line, string version) : this(errorCode, message, source, detail, context, location, line)
				{
					ErrorVersion = version;
				}

				public ViewerException(string message, global::System.Exception cause) : base(message, cause)
				{
					prompts = null;
					needPrompts = false;
				}

				/// <summary>
				/// Marks an exception that signals missing prompts. It sets the message
				/// "NeedsPrompts", stores the prompt array and sets NeedPrompts.
				/// </summary>
				public ViewerException(global::com.solrivik.viewer.PromptData[] promptData) : base("NeedsPrompts")
				{
					prompts = null;
					needPrompts = false;
					this.Prompts = promptData;
					NeedPrompts = true;
					global::com.solrivik.viewer.ViewerUtils.Debug("Creating Viewer Exception - PROMPTS!");
				}

				/// <summary>
				/// When the cause is already a ViewerException, builds a new one that copies its
				/// code, source, detail, context, location, line and version. The new message is
				/// the given text, a newline and the old message. The cause and the prompt data are
				/// not carried over in that case. Any other cause is wrapped with the given
				/// message.
				/// </summary>
				public static global::com.solrivik.viewer.ViewerException CreateViewerExceptionWithMessage(string message, global::System.Exception cause)
				{
					if (cause is global::com.solrivik.viewer.ViewerException)
					{
						global::com.solrivik.viewer.ViewerException viewerException = (global::com.solrivik.viewer.ViewerException)cause;
						return new global::com.solrivik.viewer.ViewerException(viewerException.errorCode, new java.lang.StringBuffer().append(message).append("\n").append(viewerException.getMessage()).toString(), viewerException.ErrorSource, viewerException.ErrorDetail, viewerException.ErrorContext, viewerException.ErrorLocation, viewerException.ErrorLine, viewerException.ErrorVersion);
					}

					return new global::com.solrivik.viewer.ViewerException(message, cause);
				}

				/// <summary>
				/// A message is treated as too terse when it is null, shorter than 20 characters or
				/// has no space. For a terse message, ViewerException and any class named
				/// ReportException return it as is, with null turned into "". Other types prefix
				/// their simple class name, so an IOException with "foo" gives "IOException: foo"
				/// and one with null gives "IOException".
				/// </summary>
				internal static string GetDisplayMessage(global::System.Exception exception)
				{
					string message = java.lang.Throwable.instancehelper_getMessage(exception);
					if (message == null || message.Length < 20 || message.IndexOf(' ') < 0)
					{
						string className = java.lang.Object.instancehelper_getClass(exception).getName();
						// LastIndexOf returns -1 for a name without dots, so the whole name is
						// kept.
						className = className.Substring(className.LastIndexOf('.') + 1);
						if (exception is global::com.solrivik.viewer.ViewerException || className == "ReportException")
						{
							if (message == null)
							{
								message = "";
							}

							return message;
						}

						message = (message != null) ? className + ": " + message : className;
					}

					return message;
				}

				public virtual global::com.solrivik.viewer.PromptData[] Prompts
				{
					get
					{
						return prompts;
					}

					set
					{
						prompts = value;
					}
				}

				public virtual bool NeedPrompts
				{
					get
					{
						return needPrompts;
					}

					set
					{
						needPrompts = value;
					}
				}

				/// <summary>
				/// Returns an existing ViewerException itself rather than a copy. Any other cause
				/// is wrapped with its display message.
				/// </summary>
				public static global::com.solrivik.viewer.ViewerException CreateViewerException(global::System.Exception cause)
				{
					if (cause is global::com.solrivik.viewer.ViewerException)
					{
						return (global::com.solrivik.viewer.ViewerException)cause;
					}

					return new global::com.solrivik.viewer.ViewerException(global::com.solrivik.viewer.ViewerException.GetDisplayMessage(cause), cause);
				}

				private ViewerException(int errorCode, string message, string source, string detail, string context, string location, int line) : base(message)
				{
					prompts = null;
					needPrompts = false;
					this.errorCode = errorCode;
					this.ErrorSource = source;
					this.ErrorDetail = detail;
					this.ErrorContext = context;
					this.ErrorLocation = location;
					this.ErrorLine = line;
				}

				public ViewerException(int errorCode, string message, string source, string detail, string context, string location, int line, global::System.Exception cause) : this(errorCode, message, source, detail, context, location, line)
				{
					this.initCause(cause);
				}

				/// <summary>
				/// Hands the version and detail to ViewerUtils.SetVersionInfo, with the cause
				/// attached by the chained constructor.
				/// </summary>
				public ViewerException(int errorCode, string message, string source, string detail, string context, string location, int line, string version, global::System.Exception cause) : this(errorCode, message, source, detail, context, location, line, cause)
				{
					global::com.solrivik.viewer.ViewerUtils.SetVersionInfo(version, detail);
				}

				public virtual int GetErrorCode()
				{
					return errorCode;
				}
			}

			[global::System.Serializable]
			public class WrapLayout : global::java.awt.FlowLayout
			{
				/// <summary>
				/// Alignment 0 is FlowLayout.LEFT, with no gaps.
				/// </summary>
				public WrapLayout() : this(0, 0, 0)
				{
				}

				public WrapLayout(int align, int hgap, int vgap) : base(align, hgap, vgap)
				{
				}

				/// <summary>
				/// Computes the size needed when rows wrap at the container's current width.
				/// Holding the tree lock keeps the component list stable during the pass. Each
				/// visible component is resized to its preferred size as a side effect, and hidden
				/// ones are skipped.
				/// </summary>
				public override global::java.awt.Dimension minimumLayoutSize(global::java.awt.Container target)
				{
					lock (target.getTreeLock())
					{
						global::java.awt.Insets insets = target.getInsets();
						// Width available for rows inside the insets and one horizontal gap on
						// each side; once laid out the returned width is this value, not the
						// widest row. Before layout the width is zero, so rows are unbounded and
						// the widest row is returned.
						int maxWidth = target.getWidth() == 0 ? int.MaxValue : target.getWidth() - (insets.left + insets.right + getHgap() * 2);
						int count = target.getComponentCount();
						int rowWidth = 0;
						int widestRow = 0;
						// Height starts with the top inset and one vertical gap. Each wrap then
						// adds a gap plus the finished row's height.
						int height = insets.top + getVgap();
						int rowHeight = 0;
						for (int i = 0; i < count; i++)
						{
							global::java.awt.Component component = target.getComponent(i);
							if (!component.isVisible())
							{
								continue;
							}

							global::java.awt.Dimension size = component.getPreferredSize();
							component.setSize(size.width, size.height);
							// The first component of a row is always placed, even if it is wider
							// than maxWidth. The fit test leaves out the gap that is added next.
							// For example, with maxWidth 100 and a gap of 5, widths of 40, 40 and
							// 40 give rows of 85 and 40.
							if (rowWidth == 0 || rowWidth + size.width <= maxWidth)
							{
								if (rowWidth > 0)
								{
									rowWidth += getHgap();
								}

								rowWidth += size.width;
								rowHeight = global::java.lang.Math.max(rowHeight, size.height);
							}
							else
							{
								rowWidth = size.width;
								height += getVgap() + rowHeight;
								rowHeight = size.height;
							}

							widestRow = global::java.lang.Math.max(widestRow, rowWidth);
						}

						// The last row's height, a closing gap and the bottom inset are added
						// here. An empty container yields the insets plus two vertical gaps in
						// height.
						return new global::java.awt.Dimension(target.getWidth() == 0 ? widestRow + insets.left + insets.right + getHgap() * 2 : maxWidth, height + rowHeight + getVgap() + insets.bottom);
					}
				}

				/// <summary>
				/// Returning the minimum size makes the preferred height follow the wrapped row
				/// count at the current width.
				/// </summary>
				public override global::java.awt.Dimension preferredLayoutSize(global::java.awt.Container target)
				{
					return this.minimumLayoutSize(target);
				}
			}
		}
	}
}
