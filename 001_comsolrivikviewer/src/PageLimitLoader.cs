namespace com.solrivik.viewer
{
	/// <summary>
	/// Reads the reply to cmd=get_pg_limit: token 121 carries a boolean that tells whether the
	/// report hit the server's page limit. Every other token goes to the base loader.
	/// </summary>
	public class PageLimitLoader : com.solrivik.viewer.Loader
	{
		private bool pageLimitExceeded;

		protected internal override bool Load(int i)
		{
			if (i == ViewerTokenConstants.TOKEN_PAGE_LIMIT)
			{
				pageLimitExceeded = ReadBoolean();
			}
			return base.Load(i);
		}

		public virtual bool IsPageLimitExceeded()
		{
			return pageLimitExceeded;
		}
	}
}
