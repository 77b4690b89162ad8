namespace com.solrivik.viewer
{
	/// <summary>
	/// Orders dialog buttons for the platform. On Mac OS the OK button goes last, after Cancel and
	/// the others; elsewhere all buttons compare equal, and the sort, being stable, keeps the
	/// order the dialog gave them.
	/// </summary>
	internal sealed class ButtonComparer : java.lang.Object, java.util.Comparator
	{
		internal ButtonComparer()
		{
		}

		public int compare(object obj1, object obj2)
		{
			return Rank((javax.swing.JButton)obj1) - Rank((javax.swing.JButton)obj2);
		}

		private static int Rank(javax.swing.JButton button)
		{
			if (ViewerUtils.GetOperatingSystem() != ViewerUtils.MAC)
			{
				return 0;
			}
			string okText = com.solrivik.viewer.i18n.Localizer.GetString("ok");
			return okText.Equals(button.getText()) ? 1 : 0;
		}
	}
}
