/*
 * Builds sheet-number strings from coordinates. The first GetTFH cuts trailing digits from each
 * integer coordinate, snaps the result down to a multiple of nextValue and splits off its last
 * digits with dashes. The V3d overload forwards X and Y to it. The second GetTFH snaps both
 * coordinates with AlignToSheet, scales them by powers of ten, formats them with fixed decimals,
 * drops leading characters and joins them in the chosen order.
 */
using System;

namespace ValneBex
{
	public class TFHOp
	{

		/// <summary>
		/// 获得图幅号
		/// </summary>
		/// <param name="纵坐标"></param>
		/// <param name="横坐标"></param>
		/// <param name="要去掉后边几位"></param>
		/// <param name="下一级的值"></param>
		/// <returns></returns>
		public static string GetTFH(double x, double y, int backBit, int nextValue)
		{
			string sx = (int)x + "", sy = (int)y + "";
			int intX = (int)x, intY = (int)y;
			int trueX, trueY;
			// Example: x = 3456789.2 with backBit 3 gives "3456789", then "3456". With nextValue
			// 10 this snaps to 3450.
			sx = sx.Substring(0, sx.Length - backBit);
			sy = sy.Substring(0, sy.Length - backBit);
			intX = int.Parse(sx);
			intY = int.Parse(sy);
			// A nextValue of 0 throws DivideByZeroException here.
			trueX = (intX / nextValue) * nextValue;
			trueY = (intY / nextValue) * nextValue;
			string title = trueX + "", tail = trueY + "";

			int outBit = nextValue .ToString().Length;

			// netX is built from the Y part and netY from the X part.
			string netX = tail.ToString(), netY = title.ToString();


			try
			{
				// With nextValue 10, outBit is 2, so "3450" becomes "345-0". A string too short
				// for these Substring calls falls into the catch and returns "".
				netY = netY.Substring(0, netY.Length - outBit + 1) + '-' + netY.Substring(netY.Length - outBit + 1, outBit - 1);
				netX = netX.Substring(0, netX.Length - outBit + 1) + '-' + netX.Substring(netX.Length - outBit + 1, outBit - 1);
			}
			catch (Exception) { return ""; }
			return netX + "-" + netY;
		}
		public static string GetTFH(GisBase.V3d v,int backBit,int nextValue)
		{
			return GetTFH(v.X, v.Y, backBit, nextValue);
		}
		
		/// <summary>
		/// 获得图幅号
		/// </summary>
		/// <param name="是否颠倒">当移动是纵坐标x的时候，横坐标靠前</param>
		/// <param name="x">横坐标</param>
		/// <param name="y">纵坐标</param>
		/// <param name="分幅大小"></param>
		/// <param name="小数点位"></param>
		/// <param name="保留小数点"></param>
		/// <param name="分幅大小Y"></param>
		/// <param name="小数点位Y"></param>
		/// <param name="保留小数点Y"></param>
		/// <param name="横向删字"></param>
		/// <param name="纵向删字"></param>
		/// <returns></returns>
		public static string GetTFH(bool 是否颠倒, double x, double y, int 分幅大小, int 小数点位, int 保留小数点, int 分幅大小Y, int 小数点位Y, int 保留小数点Y,int 横向删字,int 纵向删字)
		{
			double a, b;

			AlignToSheet(ref x, ref y, 分幅大小, 分幅大小Y);

			a = 1; b = 1;
			// a becomes 0.1 raised to 小数点位, so 3 gives about 0.001.
			for (int i = 0; i < 小数点位; i++) a *= 0.1;
			for (int i = 0; i < 小数点位Y; i++) b *= 0.1;
			x = x * a; y = y * b;

			// Example: x = 3456789 with sheet size 500 snaps to 3456500. Scaling by 0.001 and
			// keeping 1 decimal gives "3456.5", and 横向删字 = 2 leaves "56.5".
			string sl = string.Format("{0:F" + 保留小数点 + "}", x);
			if (sl.Length > 横向删字) sl = sl.Substring(横向删字, sl.Length - 横向删字);

			string hl = string.Format("{0:F" + 保留小数点Y + "}", y);
			if (hl.Length > 纵向删字) hl = hl.Substring(纵向删字, hl.Length - 纵向删字);

			// When true, the Y part comes first.
			if (是否颠倒)
			{
				return string.Format("{0}-{1}", hl, sl);
			}
			return string.Format("{0}-{1}", sl, hl);
		}

		static void AlignToSheet(ref double x, ref double y, int 分幅大小, int 分ang分幅大小Y)
		{
			int x1, y1;
			string ssx = (int)x +"", ssy = (int)y + "";
			int nowX = int.Parse(ssx);
			int nowY = int.Parse(ssy);
			// Integer division truncates toward zero, so negative coordinates snap upward. A sheet
			// size of 0 throws.
			x1 = (nowX / 分幅大小) * 分幅大小;
			y1 = (nowY / 分ang分幅大小Y) * 分ang分幅大小Y;
			x = x1;
			y = y1;
		}
	}
}
