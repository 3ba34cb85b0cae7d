namespace ixmedex.Language
{
	/// <summary>
	/// 语种实现
	/// </summary>
	public class LanTag : ILanguageSupport
	{
		/// <summary>
		/// Only holds the ISID for the LanguageProvider routines that read a control's Tag; the
		/// SetLanguage members do nothing.
		/// </summary>
		private string _LanguageISID = string.Empty;

		/// <summary>
		/// 构造
		/// </summary>
		/// <param name="lanID"></param>
		public LanTag(string lanID)
		{
			// Stored as given; a null or empty ID makes GetLanguage return an empty string.
			_LanguageISID = lanID;
		}

		#region ILanguageSupport 成员

		/// <summary>
		/// 语种标签
		/// </summary>
		public string LanguageISID
		{
			get
			{
				return _LanguageISID;
			}
			set
			{
				_LanguageISID = value;
			}
		}

		/// <summary>
		/// 向控件输出(重置语种)
		/// </summary>
		/// <param name="language">语言类型</param>
		public void SetLanguage(string language)
		{
		}

		/// <summary>
		/// 设置语种
		/// </summary>
		public void SetLanguage(){}

		/// <summary>
		/// 设置语种标签
		/// </summary>
		public void SetLanguageTag(){}

		#endregion
	}
}
