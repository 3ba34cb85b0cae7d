namespace ixmedex.Language
{
	/// <summary>
	/// 语种提供器
	/// </summary>
	public interface ILanguageProvider
	{
		/// <summary>
		/// 查找语种值
		/// </summary>
		/// <param name="type">语种类型</param>
		/// <param name="languageISID">语种ISID</param>
		/// <returns>返回语种所描述内容</returns>
		string GetLanguage(LanguageType type,string languageISID);
	}
}
