namespace Nongli
{
	public class BLDateHelper
	{
		/// <summary>
		/// The date in lunar-calendar words: year 5, month 12, day 30 gives 第5年 腊月三十.
		/// </summary>
		public static string GetNL(int year, int month, int day)
		{
			string dayName = day % 10 == 0 ? new string[] { "初十", "二十", "三十" }[day / 10 - 1] : "初十廿"[day / 10].ToString() + "〇一二三四五六七八九"[day % 10];
			return "第" + year + "年 " + "正二三四五六七八九十冬腊"[month - 1] + "月" + dayName;
		}

		public static string Truncate(string text, int length)
		{
			return text.Length > length ? text.Substring(0, length) : text;
		}
	}
}
