// Stand-in for the Umeng game analytics plug-in (Umeng.GA), as mScript reports purchases,
// payments, bonuses, levels and the player's level. Nothing is sent: each report is recorded as a
// line, e.g. "Buy 驚奇碼表 1 1000" or "StartLevel 一般比賽".
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Umeng
{
	public static class GA
	{
		public enum PaySource
		{
			Friday
		}

		public enum BonusSource
		{
			玩家赠送
		}

		/// <summary>The reports made, in order.</summary>
		public static readonly List<string> Events = new List<string>();

		static GA()
		{
			Host.Resetting += () => { Events.Clear(); };
		}

		public static void Buy(string item, int amount, double price)
		{
			Record("Buy", item, amount, price);
		}

		public static void Pay(double cash, PaySource source, double coin)
		{
			Record("Pay", cash, source, coin);
		}

		public static void Pay(double cash, PaySource source, string item, int amount, double price)
		{
			Record("Pay", cash, source, item, amount, price);
		}

		public static void Bonus(double coin, BonusSource source)
		{
			Record("Bonus", coin, source);
		}

		public static void StartLevel(string level)
		{
			Record("StartLevel", level);
		}

		public static void FinishLevel(string level)
		{
			Record("FinishLevel", level);
		}

		public static void SetUserLevel(string level)
		{
			Record("SetUserLevel", level);
		}

		static void Record(string name, params object[] args)
		{
			var parts = new List<string> { name };
			foreach (object arg in args) parts.Add(System.Convert.ToString(arg, CultureInfo.InvariantCulture));
			Events.Add(string.Join(" ", parts));
		}
	}
}
