/*
 * Implements a Swing action whose enablement and behaviour are both chosen by an integer mode.
 * ReportViewChanged stores the current ReportView and calls UpdateActiveState, which enables or
 * disables the action from the view's loading status, zoom factor, current page, report data and
 * options. actionPerformed dispatches on the same mode to change the mouse action mode, toggle a
 * core flag, export, print, open a search tab or refresh. Errors raised while dispatching go to
 * the viewer context's ShowError.
 */
using System;
using java.awt.@event;
using java.lang;
using java.lang.reflect;
using javax.swing;
using com.solrivik.viewer.i18n;
namespace com.solrivik.viewer
{
	[Serializable]
	public class ViewerAction : AbstractAction
	{
		internal ReportView View;
		/// <summary>
		/// Caller-controlled flag; the Swing enabled state is this flag AND the computed activity,
		/// so while it is false no mode can enable the action.
		/// </summary>
		private bool enabled;
		/// <summary>
		/// Set to -1 by the plain constructors; no case matches -1, so such actions are never
		/// enabled or disabled by UpdateActiveState and do nothing when performed.
		/// </summary>
		private int actionMode;
		private int type;
		internal const int MouseModeOne = 0;
		internal const int MouseModeTwo = 1;
		internal const int MouseModeThree = 2;
		internal const int ActionKindFour = 3;
		internal const int ActionKindFive = 4;
		internal const int ActionKindSix = 5;
		internal virtual void UpdateActiveState()
		{
			// Without a view, only the listed view-dependent modes are switched off; actions in
			// other modes keep their current state.
			if (this.View == null)
			{
				switch (this.actionMode)
				{
				case 0:
				case 1:
				case 2:
				case 7:
				case 8:
				case 13:
				case 14:
				case 15:
				case 16:
					this.SetActive(false);
					break;
				}
			}
			else
			{
				int loadingStatus = ((SwingReportView)this.View).GetLoadingStatus();
				float zoomFactor = this.View.ZoomFactor;
				ViewerOptions options = ((SwingReportView)this.View).GetCore().GetOptions();
				// A loading status of 0 disables the same modes as having no view.
				if (loadingStatus == 0)
				{
					switch (this.actionMode)
					{
					case 0:
					case 1:
					case 2:
					case 7:
					case 8:
					case 13:
					case 14:
					case 15:
					case 16:
						this.SetActive(false);
						break;
					}
				}
				else
				{
					switch (this.actionMode)
					{
					case 0:
					case 1:
					case 2:
						this.SetActive(true);
						break;
					case 7:
						// Mode 7 needs a zoom below 128 and a current page above 0, e.g. zoom 128
						// disables it.
						this.SetActive(zoomFactor < 128f && this.View.GetCurrentPage() > 0);
						break;
					case 8:
						this.SetActive(zoomFactor > 0.01f && this.View.GetCurrentPage() > 0);
						break;
					case 14:
						// Report data of type ArchiveRenderData disables export regardless of
						// IsExportEnabled.
						if (this.View.GetReportData() is com.solrivik.viewer.archive.ArchiveRenderData)
						{
							this.SetActive(false);
						}
						else
						{
							this.SetActive(this.View.IsExportEnabled());
						}
						break;
					case 13:
					{
						// With null options, mode 13 stays disabled.
						bool actionEnabled = options != null && options.Option2;
						this.SetActive(actionEnabled);
						break;
					}
					case 15:
						this.SetActive(loadingStatus != -1);
						break;
					case 16:
						if (this.View.GetReportData() is com.solrivik.viewer.archive.ArchiveRenderData)
						{
							this.SetActive(false);
						}
						else
						{
							// Refresh is disabled while the loading status is 1 and for archive
							// data.
							this.SetActive(loadingStatus != 1);
						}
						break;
					}
				}
			}
		}
		/// <summary>
		/// A keyCode of 0 means no accelerator; otherwise the key is combined with the menu
		/// shortcut mask.
		/// </summary>
		internal ViewerAction(ReportViewer viewer, string textKey, string iconName, int keyCode, int type, int mode, ActionPool pool) : this(viewer, textKey, iconName, (keyCode == 0) ? null : KeyStroke.getKeyStroke(keyCode, ViewerUtils.GetMenuShortcutMask()), type, mode, pool)
		{
		}
		internal ViewerAction(ReportViewer viewer, string textKey, string iconName, KeyStroke keyStroke, int type, int mode, ActionPool pool) : this(textKey, iconName)
		{
			if (keyStroke != null)
			{
				this.putValue("AcceleratorKey", keyStroke);
				string s = ViewerUtils.KeyStrokeToString(keyStroke);
				// Appends the shortcut to the tooltip as "Name (shortcut)".
				this.putValue("ShortDescription", this.getValue("Name") + " (" + s + ")");
			}
			// Starts disabled until ReportViewChanged supplies a view.
			this.SetActive(false);
			this.type = type;
			this.actionMode = mode;
		}
		/// <summary>
		/// Returns the type passed to the constructor, not the runtime type.
		/// </summary>
		internal virtual int GetType()
		{
			return this.type;
		}
		public virtual void ReportViewChanged(ReportView rv)
		{
			this.View = rv;
			this.UpdateActiveState();
		}
		internal ViewerAction(string textKey, string iconName) : base(Localizer.GetString(textKey), ViewerUtils.GetImageIcon(iconName))
		{
			this.enabled = true;
			this.actionMode = -1;
			this.putValue("ShortDescription", Localizer.GetString(textKey));
			this.putValue("ActionCommandKey", textKey);
		}
		internal virtual void SetActive(bool active)
		{
			base.setEnabled((active && this.enabled));
		}
		public ViewerAction()
		{
			this.enabled = true;
			this.actionMode = -1;
		}
		public ViewerAction(string str, Icon i) : base(str, i)
		{
			this.enabled = true;
			this.actionMode = -1;
		}
		public ViewerAction(string str) : base(str)
		{
			this.enabled = true;
			this.actionMode = -1;
		}
		public override void actionPerformed(ActionEvent ae)
		{
			// With no view, performing the action does nothing.
			if (this.View == null)
			{
				return;
			}
			try
			{
				switch (this.actionMode)
				{
				case 0:
					this.View.MouseActionMode = 1;
					break;
				case 1:
					this.View.MouseActionMode = 2;
					break;
				case 2:
					this.View.MouseActionMode = 3;
					break;
				case 7:
					((SwingReportView)this.View).SetCoreFlag(true);
					break;
				case 8:
					((SwingReportView)this.View).SetCoreFlag(false);
					break;
				case 14:
					this.View.GetReportViewer().ViewerContext.Export(this.View);
					break;
				case 13:
					// Printing runs on a new thread, so this returns before it finishes and its
					// exceptions are not caught below.
					new Thread(new PrintRunner(this)).start();
					break;
				case 15:
				{
					NavigationView navigationView = this.View.GetNavigationView();
					int num = navigationView.GetNavigationTabIndex(ActionPool.SearchText);
					// The search tab is created on first use; its index is looked up again after
					// adding it.
					if (num == -1)
					{
						SwingSearchView.InitializeStatics();
						SwingSearchView swingSearchView = new SwingSearchView((SwingNavigationView)this.View.GetNavigationView());
						navigationView.AddNavigationTab(ActionPool.SearchText, swingSearchView);
						num = navigationView.GetNavigationTabIndex(ActionPool.SearchText);
						swingSearchView.Init(((SwingReportView)this.View).GetCore().GetReportData());
						navigationView.setVisible(true);
					}
					navigationView.ShowNavigationTab(num);
					break;
				}
				case 16:
					this.View.Refresh();
					break;
				}
			}
			catch (global::System.Exception ex)
			{
				// Any exception from the dispatch is reported through the viewer context instead
				// of propagating.
				this.View.GetReportViewer().ViewerContext.ShowError(ex, this.View);
			}
		}
		public override void setEnabled(bool b)
		{
			this.enabled = b;
			// Passing b as the activity means setEnabled(true) enables the action even if
			// UpdateActiveState would not.
			this.SetActive(b);
		}
		internal virtual int GetActionMode()
		{
			return this.actionMode;
		}
		/// <summary>
		/// Serialization constructor that only forwards its arguments to the base class.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected ViewerAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
