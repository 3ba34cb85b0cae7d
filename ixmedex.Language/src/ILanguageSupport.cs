namespace ixmedex.Language
{
	/// <summary>
	/// 对多语言支持的接口
	/// </summary>
	public interface ILanguageSupport
	{
		/// <summary>
		/// 语种标签
		/// </summary>
		string LanguageISID {get;set;}
		/// <summary>
		/// 向控件输出(重置语种)
		/// </summary>
		/// <param name="language">语言类型</param>
		void SetLanguage(string language);
		/// <summary>
		/// 向控件输出(重置语种)
		/// </summary>
		void SetLanguage();
		
		/// <summary>
		/// 设置语种标签
		/// </summary>
		void SetLanguageTag();
	}
}
